/*
 * Presents one cell of the hero's gem pack as a storage slot that cannot be dragged, never shows a
 * color mask and is never locked. Both item properties read the pack afresh by slot index on each
 * access. Clicks matter only while the gem conversion frame is active: a single click opens a
 * tooltip offering a PutIn action, and a double click on a gem runs that action directly, placing
 * the gem into the conversion through SocketGemManager.
 */
using UnityEngine;

public class UIGemBagSlot : UIStorageSlot
{
   
    protected override InvGameItem observedItem
    {
        get
        {
            return SocketGemManager.MySocketGemManager.m_HeroGemPack.GetItemByIndex(slot);
        }
    }
    public override InvGameItem ObservedItem
    {
        get
        {
            return SocketGemManager.MySocketGemManager.m_HeroGemPack.GetItemByIndex(slot);
        }
    }

    /// <summary>
    /// 是否能显示rgb mask
    /// </summary>
    protected override bool IsColorMask()
    {
        return false;
    }

    /// <summary>
    /// 是否能拖动
    /// </summary>
    protected override bool CanDrag
    {
        get
        {
            return false;
        }
    }

    void OnOkSale(object[] args) {
        Hero.MyHero.SellItem(mItem, true);
    }

    public override bool IsLock() { 
        return false;
    }
   
    protected override void OnSingleClick() { 
        if (ObservedItem != null){

            IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_GEM_CONVERSION_FRAME);
            if (null != frame&&frame.bActive){

            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem,new Callback[]{OnInherit}, new string[]{"PutIn"}, false,false,false);
            }
          
        }
    }

    protected override void OnDoublecClick() {
		if (observedItem != null) {
            IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_GEM_CONVERSION_FRAME);
            if (null != frame && frame.bActive && observedItem.baseItem.type == ITEM_TYPE.IT_GEM)
            {
				OnInherit();
			}
        }
    }

    /// <summary>
    /// The unequip and equip callbacks run before Replace and equip runs again after it; the gem's
    /// whole stack count becomes the convertible number, while the frame's selected amount resets
    /// to 1.
    /// </summary>
    private void OnInherit() {
        if (SocketGemManager.MySocketGemManager.onUnEquipItem != null) {
            SocketGemManager.MySocketGemManager.onUnEquipItem();
        }
        if (SocketGemManager.MySocketGemManager.onEquipItem != null) {
            SocketGemManager.MySocketGemManager.onEquipItem();
        }
        //设置转化宝石

        SocketGemManager.MySocketGemManager.needConvertItemNum = observedItem.m_ItemNum;
        SocketGemManager.MySocketGemManager.Replace(observedItem, slot);
        
        if (SocketGemManager.MySocketGemManager.onEquipItem != null) {
            SocketGemManager.MySocketGemManager.onEquipItem();
        }
        GemConversionFrame.MyGemConversionFrame.ItemNum = 1;
    }
	
	
	



}

/*
 * Shows the material needed to upgrade FashionIntensifyFrame.itemToIntensify, with an owned/needed
 * count label. The work is done inside the observedItem getter that UIItemSlot reads, so every
 * read also refreshes that label. Drops, locks and colour masks are switched off, and a click only
 * shows a tooltip.
 */
using UnityEngine;

public class UIFashionIntensifyComsumeSlot : UIItemSlot {

    public int slot;
    public UILabel lb_materialNum;
    protected override void Start()
    {
        base.Start();
    }
    void OnEnable()
    {
        
    }
    public override int GetSlotType()
    {
        return (int)eBagslotType.Bst_FashionMaterial;
    }
    public override bool IsLock()
    {
        return false;
    }
    /// <summary>
    /// Returns a material only while the target item is equipped and has a non-null next-level
    /// attribute list. For example, 3 in the pack against a cost of 5 shows "3/5". With no next
    /// level, the label is hidden and null is returned. When there is no target or it is not
    /// equipped, the label is left as it was.
    /// </summary>
    protected override InvGameItem observedItem
    {
        get
        {
            if (FashionIntensifyFrame.itemToIntensify != null && FashionIntensifyFrame.itemToIntensify.m_bEquipped == true)
            {
                int itemNum = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeNeedNumInPack(FashionIntensifyFrame.itemToIntensify);
                int costNum = ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeCost(FashionIntensifyFrame.itemToIntensify);
                if (FashionIntensifyFrame.itemToIntensify.GetBaseAttrDataForRoleList(true) != null)
                {
                    lb_materialNum.gameObject.SetActive(true);
                    lb_materialNum.text = itemNum + "/" + costNum;
                    return ItemUpgradeManager.MyItemUpgradeManager.GetUpgradeNeedItem(FashionIntensifyFrame.itemToIntensify);
                    
                }
                else
                {
                    lb_materialNum.gameObject.SetActive(false);
                }
            }
            return null;
            
         }
    }
    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        return null;
    }
    public override bool IsCanDrop()
    {
        return true;
    }
    protected override bool IsColorMask()
    {
        return false;
    }
    protected override bool IsUpdate()
    {
        return true;
    }
    /// <summary>
    /// The tooltip opens only for an item that has a baseItem.
    /// </summary>
    protected override void OnSingleClick()
    {
        if (observedItem != null && observedItem.baseItem != null)
        {
            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, null, null, false, false, false);
        }
    }
    protected override void OnDoublecClick()
    {

    }
}

/*
 * Shows the one gem waiting to be converted, read from SocketGemManager.needConvertGem, and lights
 * its effect only while that item has a baseItem. Clicking it opens a tooltip offering UnEquip,
 * which runs the manager's unequip callback and then its equip callback, each only when it is set.
 */
using UnityEngine;

public class GemNeedConvertSlot : UIStorageSlot
{
    public GameObject effect;
    public UILabel num;

    protected override InvGameItem observedItem
    {
        get
        {
            return SocketGemManager.MySocketGemManager.needConvertGem;
        }
    }

    public override InvGameItem ObservedItem
    {
        get
        {
            return SocketGemManager.MySocketGemManager.needConvertGem;
        }
    }

    protected override void OnSingleClick()
    {
        if (observedItem != null)
        {
            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, new Callback[] { new Callback(UnEquip) }, new string[] { "UnEquip" }, false, false, false);
        }
    }

    void UnEquip()
    {
        if (SocketGemManager.MySocketGemManager.onUnEquipItem != null)
        {
            SocketGemManager.MySocketGemManager.onUnEquipItem();
        }
        // The equip callback runs right after unequip on the same tap, always in that order.
        if (SocketGemManager.MySocketGemManager.onEquipItem != null)
        {
            SocketGemManager.MySocketGemManager.onEquipItem();
        }
    }

    protected override void UpdateItem()
    {
        base.UpdateItem();
        // A null item leaves the effect as it was; only a present item switches it on or off.
        if (observedItem != null)
        {
            if (observedItem.baseItem != null)
            {
                effect.SetActive(true);                
            }
            else
            {
                effect.SetActive(false);       
            }            
        }        
    }
}

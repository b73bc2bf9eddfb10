/*
 * Slot at index slot in the refresh pack. Replace with null picks up the item there; otherwise it
 * inserts the given item at that index, adds it anywhere in the pack if the insert fails, and
 * returns the item seen before. Drops are accepted only while the slot is empty. A double click
 * swaps this item with the equipment being refreshed.
 */
using UnityEngine;

public class UIRefreshEQBagSlot : UIStorageSlot
{
    public override int GetSlotType()
    {
        return TYP_REFRESH_EQ_BAG_SLOT;
    }

    public override bool IsLock()
    {
        return false;
    }

    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {

        if (item == null)
        {
            return RefreshManager.MyRefreshManager.m_HeroRefreshPack.PickupItemByIndex(slot);
        }

        // Captured before the insert so the previous item can be returned.
        InvGameItem obs = observedItem;

        //没有就直接插入
        if (!RefreshManager.MyRefreshManager.m_HeroRefreshPack.InsertItemByIndex(item, slot))
        {
            RefreshManager.MyRefreshManager.m_HeroRefreshPack.AddItem(item);
        }
        return obs;
    }

    public override bool IsCanDrop()
    {
        return null == observedItem;
    }

    protected override bool IsColorMask()
    {
        return false;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            return RefreshManager.MyRefreshManager.m_HeroRefreshPack.GetItemByIndex(slot);
        }
    }

    protected override bool IsUpdate()
    {
        return true;
    }

    protected override void OnSingleClick()
    {
        if (null == mItem)return;
        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, null);
    }

    protected override void OnDoublecClick()
    {
        //交换两个物品
        InvGameItem Temp = RefreshManager.MyRefreshManager.m_HeroRefreshPack.PickupItemByIndex(slot);
        InvGameItem Old = RefreshManager.MyRefreshManager.EquipToRefresh;

        RefreshManager.MyRefreshManager.EquipToRefresh = Temp;
        // The old equipment goes into this slot, or anywhere in the pack if that insert fails.
        if (Old != null && !RefreshManager.MyRefreshManager.m_HeroRefreshPack.InsertItemByIndex(Old, slot))
        {
            RefreshManager.MyRefreshManager.m_HeroRefreshPack.AddItem(Old);
        }

    }
}

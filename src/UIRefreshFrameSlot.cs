using UnityEngine;

public class UIRefreshFrameSlot : UIItemSlot
{
    public override int GetSlotType()
    {
        return TYP_REFRESH_EQ__SLOT;
    }

    public override bool IsLock()
    {
        return false;
    }

    /// <summary>
    /// 替换物品
    /// </summary>
    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        InvGameItem obs = observedItem;
        RefreshManager.MyRefreshManager.EquipToRefresh = item;
        return obs;
    }

    /// <summary>
    /// 可以放下去么
    /// </summary>
    public override bool IsCanDrop()
    {
        return true;
    }

    /// <summary>
    /// 拖拽之后松手时候的回掉
    /// </summary>
    public override void OnDrop(GameObject go)
    {
        // Skips the base lock and drop checks: a drop of an item from a refresh bag slot replaces
        // the equipment being refined, and an item dragged from here comes back.
        UIRefreshEQBagSlot obs = mDraggedItemOldPosition as UIRefreshEQBagSlot;
        if (mDraggedItem == null)
        {
            return;
        }
        // An item from anywhere else goes back to the slot it came from.
        if (null == obs && mDraggedItemOldPosition != this)
        {
            ReturnBackDraggedItem();
            return;
        }
        InvGameItem item = Replace(mDraggedItem, false);

        //交换物品
        // The item that was displaced goes back to the bag slot the drag began from, but only when
        // the drag came from a refresh bag slot.
        if (item != null && null != obs)
        {
            RefreshManager.MyRefreshManager.m_HeroRefreshPack.InsertItemByIndex(item, obs.slot);
        }
        // Once accepted, the drag ends here, even when no item was displaced.
        mDraggedItem = null;
        mDraggedItemOldPosition = null;
        UpdateCursor();
    }

    /// <summary>
    /// 鼠标左键单击的回调
    /// </summary>
    protected override void OnSingleClick()
    {
        if (null == observedItem)
        {
            return;
        }
        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, null);
    }

    /// <summary>
    /// 鼠标双击的回调
    /// </summary>
    protected override void OnDoublecClick()
    {
        if (null != observedItem)
        {
            // The equipment is cleared only after the refresh pack has accepted it, so it is never
            // dropped when the pack is full.
            if (RefreshManager.MyRefreshManager.m_HeroRefreshPack.AddItem(mItem))
            {
                Replace(null, false);
            }
        }
    }

    /// <summary>
    /// 我要观察的对象，此处是装备
    /// </summary>
    protected override InvGameItem observedItem
    {
        get
        {
            return RefreshManager.MyRefreshManager.EquipToRefresh;
        }
    }
}

/*
 * A storage slot that shows the item in contentItem; it cannot be dragged, does nothing on a
 * double-click, and on a single click shows a tooltip at m_pos if an item with a base item is
 * present.
 */
using UnityEngine;

public class CopyGiftSlot : UIStorageSlot
{
    [System.NonSerialized]
    public InvGameItem contentItem;

    protected override InvGameItem observedItem
    {
        get { return contentItem; }
    }

    public override InvGameItem ObservedItem
    {
        get { return contentItem; }
    }

    protected override void OnDoublecClick()
    {
    }

    protected override void OnSingleClick()
    {
        if (observedItem != null && observedItem.baseItem != null)
        {
            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
        }
    }

    protected override bool CanDrag
    {
        get
        {
            return false;
        }
    }
}

/*
 * Display-only item slot. Both observed-item properties return whatever is assigned through RItem.
 * The slot never locks, so it accepts drops, but it swaps nothing in and ignores double clicks. A
 * single click shows the item's tooltip at the slot position.
 */
using UnityEngine;

public class UICommonSlot : UIItemSlot {

    public InvGameItem item;
    public override InvGameItem ObservedItem
    {
        get { return RItem; }
    }
    public InvGameItem RItem
    {
        get
        {
            return item;
        }
        set
        {
            item = value;
        }
    }
    protected override InvGameItem observedItem
    {
        get { return RItem; }
    }

    public override bool IsCanDrop()
    {
        return !IsLock();
    }

    public override int GetSlotType()
    {
        return (int)ENUM_ITEMSLOT.ENUM_ITEM_SLOT_COMMON;
    }

    public override bool IsLock()
    {
        return false;
    }

    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        // A null result means nothing is exchanged with this slot.
        return null;
    }

    protected override void OnDoublecClick()
    {
        
    }

    protected override void OnSingleClick()
    {
        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
    }
}

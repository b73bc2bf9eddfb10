using UnityEngine;

/// <summary>
/// An item of the wishing score store: a click selects it by its index.
/// </summary>
public class UIWishingStoreItemSlot : UIItemSlot
{
    public UISprite sp_h;

    [System.NonSerialized]
    public InvGameItem Item;

    public delegate void IntDelegate(int i);
    public IntDelegate OnClickItem = null;

    [System.NonSerialized]
    public WishingScoreStoreFrame m_wf;

    protected override void OnSingleClick()
    {
        // The frame hands out no index: the slot's place in the frame's slots is its index.
        if (OnClickItem != null && null != m_wf)
        {
            OnClickItem(System.Array.IndexOf(m_wf.m_Slot, this));
        }
    }

    public override int GetSlotType()
    {
        return TYPE_STORE_SLOT;
    }

    public override bool IsLock()
    {
        return false;
    }

    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        return null;
    }

    public override bool IsCanDrop()
    {
        return false;
    }

    protected override InvGameItem observedItem
    {
        get { return Item; }
    }
}

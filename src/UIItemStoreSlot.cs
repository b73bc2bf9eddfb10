/*
 * Display-only slot over a public item field. It never locks, refuses every drop and gives nothing
 * from Replace, so nothing can be taken out. A single click shows the item's tooltip.
 */
using UnityEngine;

public class UIItemStoreSlot : UIItemSlot
{
    public int m_nItemID;
    public int m_nItemCost;
    public int m_nItemCostType;
	
	protected override InvGameItem observedItem
	{
		get
		{
            return item;
        }
    }


	public InvGameItem item;


	public override bool IsLock()
	{
		return false;
	}

	protected override InvGameItem Replace(InvGameItem item,bool drag)
	{
        // Returning null means a pickup never starts from this slot.
        return null;
    }
    public override bool IsCanDrop()
    {
        return false;
    }

	public override int GetSlotType()
	{
		return TYPE_STORE_SLOT;
	}

    protected override void OnSingleClick()
    {
        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, null);
    }

    protected override void OnDoublecClick()
    {
    }
}

using UnityEngine;

/// <summary>
/// A gift of the archangel frame: shows the item it is given; a click opens its tooltip.
/// </summary>
public class UIArchangeGiftSlot : UIStorageSlot
{
    [System.NonSerialized]
    public InvGameItem Item;

    protected override InvGameItem observedItem
    {
        get { return Item; }
    }

    public override InvGameItem ObservedItem
    {
        get { return Item; }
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
        get { return false; }
    }
}

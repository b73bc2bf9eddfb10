using UnityEngine;

/// <summary>
/// Slot of a bag's content list: shows the item it is given; a click opens its tooltip, it cannot be dragged.
/// </summary>
public class UIBagContentSlot : UIStorageSlot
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
        get { return false; }
    }
}

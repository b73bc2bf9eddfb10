using UnityEngine;

/// <summary>
/// A recharge or exchange item: shows the item it is given; a click opens its tooltip.
/// </summary>
public class UIRechargerSlot : UIStorageSlot
{
    [System.NonSerialized]
    public InvGameItem RItem;

    protected override InvGameItem observedItem
    {
        get { return RItem; }
    }

    public override InvGameItem ObservedItem
    {
        get { return RItem; }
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

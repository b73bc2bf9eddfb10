using UnityEngine;

/// <summary>
/// The upgrade frame's slot for the upgraded equipment.
/// </summary>
public class UIOrangeLUResult : UIStorageSlot
{
    /// <summary>
    /// What the chosen equipment becomes.
    /// </summary>
    public static InvGameItem Item;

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

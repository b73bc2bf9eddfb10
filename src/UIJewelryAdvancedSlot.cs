using UnityEngine;

/// <summary>
/// The jewelry advance frame's slot for the jewelry being advanced.
/// </summary>
public class UIJewelryAdvancedSlot : UIStorageSlot
{
    /// <summary>
    /// The jewelry chosen for advancing.
    /// </summary>
    public static InvGameItem m_item;

    protected override InvGameItem observedItem
    {
        get { return m_item; }
    }

    public override InvGameItem ObservedItem
    {
        get { return m_item; }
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

using UnityEngine;

/// <summary>
/// The jewelry strengthen frame's slot for the jewelry being strengthened.
/// </summary>
public class UIjewelryStrengthSlot : UIStorageSlot
{
    /// <summary>
    /// The jewelry chosen for strengthening.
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

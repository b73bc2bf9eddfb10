using UnityEngine;

/// <summary>
/// The jewelry strengthen frame's slot for the jewelry being strengthened.
/// </summary>
public class UIjewelryStrengthSlot : CopyGiftSlot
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
}

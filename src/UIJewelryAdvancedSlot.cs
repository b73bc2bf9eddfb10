using UnityEngine;

/// <summary>
/// The jewelry advance frame's slot for the jewelry being advanced.
/// </summary>
public class UIJewelryAdvancedSlot : CopyGiftSlot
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
}

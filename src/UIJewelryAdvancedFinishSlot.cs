using UnityEngine;

/// <summary>
/// The jewelry advance frame's slot for the result.
/// </summary>
public class UIJewelryAdvancedFinishSlot : CopyGiftSlot
{
    /// <summary>
    /// The advanced jewelry.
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

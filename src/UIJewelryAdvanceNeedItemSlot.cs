using UnityEngine;

/// <summary>
/// The jewelry advance frame's slot for the item the advance needs.
/// </summary>
public class UIJewelryAdvanceNeedItemSlot : CopyGiftSlot
{
    /// <summary>
    /// The item the advance consumes.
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

using UnityEngine;

/// <summary>
/// The jewelry strengthen frame's slot for the jewelry merged in.
/// </summary>
public class UIJewelryMergeSlot : CopyGiftSlot
{
    /// <summary>
    /// The jewelry merged into the strengthened one.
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

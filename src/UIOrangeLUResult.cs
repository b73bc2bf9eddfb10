using UnityEngine;

/// <summary>
/// The upgrade frame's slot for the upgraded equipment.
/// </summary>
public class UIOrangeLUResult : CopyGiftSlot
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
}

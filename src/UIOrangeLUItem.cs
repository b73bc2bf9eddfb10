using UnityEngine;

/// <summary>
/// The upgrade frame's slot for the equipment being upgraded (chosen from the bag).
/// </summary>
public class UIOrangeLUItem : CopyGiftSlot
{
    /// <summary>
    /// The orange equipment chosen for the upgrade.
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

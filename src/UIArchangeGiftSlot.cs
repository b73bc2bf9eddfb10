using UnityEngine;

/// <summary>
/// A gift of the archangel frame: shows the item it is given; a click opens its tooltip.
/// </summary>
public class UIArchangeGiftSlot : CopyGiftSlot
{
    [System.NonSerialized]
    public InvGameItem Item;

    protected override InvGameItem observedItem
    {
        get { return Item; }
    }

    public override InvGameItem ObservedItem
    {
        get { return Item; }
    }
}

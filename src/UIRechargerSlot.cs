using UnityEngine;

/// <summary>
/// A recharge or exchange item: shows the item it is given; a click opens its tooltip.
/// </summary>
public class UIRechargerSlot : CopyGiftSlot
{
    [System.NonSerialized]
    public InvGameItem RItem;

    protected override InvGameItem observedItem
    {
        get { return RItem; }
    }

    public override InvGameItem ObservedItem
    {
        get { return RItem; }
    }
}

using UnityEngine;

/// <summary>
/// The material an upgrade or inherit needs, with its count.
/// </summary>
public class UILvUpMaterial : CopyGiftSlot
{
    public UILabel lb_Num;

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

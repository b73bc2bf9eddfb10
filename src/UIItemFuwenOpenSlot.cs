using UnityEngine;

/// <summary>
/// The seal frame's slot for the equipment whose seal slots are refreshed.
/// </summary>
public class UIItemFuwenOpenSlot : CopyGiftSlot
{
    protected override InvGameItem observedItem
    {
        get { return RefreshManager.MyRefreshManager.sealToRefresh; }
    }

    public override InvGameItem ObservedItem
    {
        get { return RefreshManager.MyRefreshManager.sealToRefresh; }
    }
}

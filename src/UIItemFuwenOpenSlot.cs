using UnityEngine;

/// <summary>
/// The seal frame's slot for the equipment whose seal slots are refreshed.
/// </summary>
public class UIItemFuwenOpenSlot : UIStorageSlot
{


    protected override InvGameItem observedItem
    {
        get { return RefreshManager.MyRefreshManager.sealToRefresh; }
    }

    public override InvGameItem ObservedItem
    {
        get { return RefreshManager.MyRefreshManager.sealToRefresh; }
    }

    protected override void OnDoublecClick()
    {
    }

    protected override void OnSingleClick()
    {
        if (observedItem != null && observedItem.baseItem != null)
        {
            ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
        }
    }

    protected override bool CanDrag
    {
        get { return false; }
    }
}

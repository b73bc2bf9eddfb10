/*
 * Storage slot that shows whatever item its owner assigns through the write-only Item property.
 * Both observed-item accessors return it, and a click shows its tooltip without buttons.
 */
using UnityEngine;

public class UIPlatformPrivilegesSlot : UIStorageSlot
{
    private InvGameItem platformItem;
    public InvGameItem Item
    {
        set { platformItem = value; }
    }
    public override InvGameItem ObservedItem
    {
        get { return platformItem; }
    }


    protected override InvGameItem observedItem { get { return platformItem; } }





    protected override void OnSingleClick()
    {
        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, null, null, false, false, true);
    }

    protected override void OnDoublecClick()
    {

    }

}

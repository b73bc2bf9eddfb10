/*
 * Shows a gift item assigned through Item; a single click opens its tooltip with an extra set of
 * flags.
 */
using UnityEngine;

public class UIVIPGiftSlot : UIStorageSlot {

    private InvGameItem vipItem;

    public InvGameItem Item
    {
        set {
            vipItem = value;
        }
    }

    public override InvGameItem ObservedItem
    {
        get { return vipItem; }
    }

    protected override InvGameItem observedItem
    {
        get { return vipItem; }
    }

    protected override void OnSingleClick()
    {
        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, null, null, false, false, true);
    }

    /// <summary>
    /// Left empty, so a double click does nothing.
    /// </summary>
    protected override void OnDoublecClick()
    {
    }
}

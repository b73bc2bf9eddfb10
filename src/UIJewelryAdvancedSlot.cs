using UnityEngine;

/// <summary>
/// The jewelry advance frame's slot for the jewelry being advanced.
/// </summary>
public class UIJewelryAdvancedSlot : CopyGiftSlot
{
    static InvGameItem s_Item;

    /// <summary>
    /// The jewelry chosen for advancing; choosing one shows its chance in the advance frame.
    /// </summary>
    public static InvGameItem m_item
    {
        get { return s_Item; }
        set
        {
            s_Item = value;
            JewelryAdcancedFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_JEWELRY_ADVANCED_FRAME) as JewelryAdcancedFrame;
            if (null != value && null != frame && frame.bActive)
            {
                frame.UpdateInfo();
            }
        }
    }

    protected override InvGameItem observedItem
    {
        get { return m_item; }
    }

    public override InvGameItem ObservedItem
    {
        get { return m_item; }
    }
}

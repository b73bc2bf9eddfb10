using UnityEngine;

/// <summary>
/// The jewelry strengthen frame's slot for the jewelry being strengthened.
/// </summary>
public class UIjewelryStrengthSlot : CopyGiftSlot
{
    static InvGameItem s_Item;

    /// <summary>
    /// The jewelry chosen for strengthening; choosing one shows its costs and chance in the frame.
    /// </summary>
    public static InvGameItem m_item
    {
        get { return s_Item; }
        set
        {
            s_Item = value;
            if (null != value && null != JewelryStrengthFrame.instance)
            {
                JewelryStrengthFrame.instance.RefreshUI();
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

using UnityEngine;

/// <summary>
/// The jewelry strengthen frame's slot for the jewelry merged in.
/// </summary>
public class UIJewelryMergeSlot : CopyGiftSlot
{
    static InvGameItem s_Item;

    /// <summary>
    /// The jewelry merged into the strengthened one; choosing one shows the merge in the frame.
    /// </summary>
    public static InvGameItem m_item
    {
        get { return s_Item; }
        set
        {
            s_Item = value;
            if (null != value && null != JewelryStrengthFrame.instance)
            {
                JewelryStrengthFrame.instance.UpdateMergeItem();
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

using UnityEngine;

/// <summary>
/// The jewelry advance frame's slot for the jewelry being advanced.
/// </summary>
public class UIJewelryAdvancedSlot : CopyGiftSlot
{
    static InvGameItem s_Item;

    /// <summary>
    /// The jewelry chosen for advancing; choosing one shows its chance in the advance frame, and
    /// beside it the stones its advance needs (its itemStrengthen row's stone, as many as its level
    /// asks) and the jewelry it becomes.
    /// </summary>
    public static InvGameItem m_item
    {
        get { return s_Item; }
        set
        {
            s_Item = value;
            if (null != value)
            {
                itemStrengthen row = itemStrengthen.dic[(int)value.baseItem.uid];
                UIJewelryAdvanceNeedItemSlot.m_item = InvGameItem.createNewItem(row.nItemID[0], row.upItemNum[value.m_nItemUpgradeLevel]);
                UIJewelryAdvancedFinishSlot.m_item = InvGameItem.createNewItem(row.upProduecID);
            }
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

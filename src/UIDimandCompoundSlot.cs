/*
 * Source slot of the gem compound screen, holding the chosen gem in a static field. Assigning
 * m_item computes the combined gem into the result slot and calls the compound frame's UpdateNum,
 * so that frame must exist at the time. A stack of one or fewer is hidden, and drops are accepted
 * without action.
 */
using UnityEngine;

public class UIDimandCompoundSlot : UIDiamandBagSlot {
    public UILabel lb_BaseNum;
    static InvGameItem item = null;
    public static InvGameItem m_item 
    {
        get { return item; }
        set
        {
            item = value;

            UIDimandCompoundResultSlot.m_Item = SocketGemManager.MySocketGemManager.GemAfterCombine(value);
            CompoundFrame cf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME) as CompoundFrame;
            cf.UpdateNum();
        }
    }
    protected override void OnSingleClick()
    {
        if (observedItem != null)
        {
            ToolTipManager.instance.ShowToolTip(m_pos, true, true, observedItem, null, null, true);
        }
    }
    protected override InvGameItem observedItem
    {
        get
        {
            if (m_item == null) return null;
            if (m_item.m_ItemNum <= 1) return null;
            return m_item;
        }
    }
    public override bool IsCanDrop()
    {
        return true;
    }
    public override void OnDrop(GameObject go)
    {
    }
}

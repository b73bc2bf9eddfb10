/*
 * Gem bag slot for the gem screens. It takes a drop only while something is dragged from a
 * non-storage slot. Clicks act on observedItem, which is null here and is overridden by
 * subclasses. A double click inserts the gem into the insert frame's selected item if the socket
 * manager allows it. When the compound frame is open, it instead selects the gem for combining or
 * explains the refusal.
 */
using UnityEngine;

public class UIDiamandBagSlot : UIStorageSlot {

    protected override InvGameItem observedItem
    {
        get { return null; }
    }

    public override bool IsCanDrop()
    {
        if (UIItemSlot.mDraggedItem == null)
        {
            return false;
        }
        // Gems dragged from a storage slot are refused.
        if (UIItemSlot.mDraggedItemOldPosition.GetSlotType() == (int)ENUM_ITEMSLOT.ENUM_ITEMSTORAGE_SLOT)
        {
            return false;
        }
        return true;
    }

    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        return null;
    }

    public override bool IsLock()
    {
        return false;
    }

    public override int GetSlotType()
    {
        return (int)ENUM_ITEMSLOT.ENUM_ITEMSLOT_DIAMANT_BAG;
    }

    protected override void OnSingleClick()
    {
        if (observedItem == null)
        {
            return;
        }
        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem);
    }

    protected override void OnDoublecClick()
    {
        //assemble diamond
        InsertFrame insertFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INSERT_FRAME) as InsertFrame;
        InvGameItem selectedGem = observedItem;
        if (null != insertFrame && insertFrame.bActive)
        {
            InvGameItem item = insertFrame.selectSlot.ObservedItem;
            if (item != null && selectedGem != null)
            {
                // item is passed by ref, so the manager can reassign it.
                if (SocketGemManager.MySocketGemManager.IsCanDrop(ref item))
                {
                    SocketGemManager.MySocketGemManager.InsertGem(ref item, selectedGem);
                }
            }
        }

        CompoundFrame compoundFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COMPOUND_FRAME) as CompoundFrame;
        // The two frames are checked separately, so one double click acts on both when both are
        // open.
        if (null != compoundFrame && compoundFrame.bActive && selectedGem != null)
        {
            // A stack of 1 or fewer gets one tip, and a gem with no combine result gets another.
            if (selectedGem.m_ItemNum <= 1)
            {
                MessageBox.Show("tip", "DimandCompoundLackTip", null, null);
            }
            else
            if (SocketGemManager.MySocketGemManager.GemAfterCombine(selectedGem) == null)
            {
                MessageBox.Show("tip", "DimandCompoundDiableTip", null, null);
            }
            else
            {
                // The m_item setter also fills the result slot and updates the frame's numbers;
                // the label then shows how many gems the combine needs.
                UIDimandCompoundSlot.m_item = selectedGem;
                compoundFrame.cSlot.lb_BaseNum.text = SocketGemManager.MySocketGemManager.GetCombineNeedNum(selectedGem).ToString();
            }
        }
    }
}

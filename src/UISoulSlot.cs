/*
 * Base soul stone slot in the item-slot drag system. Dragging out needs an item,
 * SoulManager.bNeedBreak, an unlocked slot and CanDrag, which is false here, so only a subclass
 * that overrides it can start a drag. A drop on an empty slot swaps items through Replace. On a
 * filled slot, SoulManager.PrepareCombine decides: on success the dragged stone waits in
 * mPrepareItem while a confirm box combines it or returns it; otherwise it goes back and a notice
 * names both stones and the energy needed.
 */
using UnityEngine;

public abstract class UISoulSlot : UIItemSlot
{
	protected InvGameItem mPrepareItem;

	protected override bool CanDrag
	{
		get
		{
			return false;
		}
	}

	protected override void OnDrag(Vector2 delta)
	{
		if (observedItem == null)
		{
			return;
		}
		if (!SoulManager.MySoulManager.bNeedBreak)
		{
			return;
		}
		if (IsLock())
		{
			return;
		}

		if (!CanDrag)
		{
			return;
		}

		// Replace(null, true) takes the item out of the slot. It becomes the cursor item, with
		// this slot recorded as its origin.
		mDraggedItem = Replace(null, true);
		mDraggedItemOldPosition = mDraggedItem != null ? this : null;
		
		UpdateCursor();
	}

	void OnOKStartCombine(object[] args)
	{
		InvGameItem item = SoulManager.MySoulManager.StartCombine(mPrepareItem, observedItem);

		// The slot is emptied first, so the combined item from StartCombine goes into an empty
		// slot.
		Replace(null, false);
		Replace(item, false);
	}

	void OnCancelCombine(object[] args)
	{
		mDraggedItem = mPrepareItem;
		UpdateCursor();
		ReturnBackDraggedItem();
	}

	public override void OnDrop(GameObject go)
	{
		if (IsLock())
		{
			return;
		}
		if (!IsCanDrop())
		{
			return;
		}

		if (mDraggedItem == null)
		{
			return;
		}

		if (observedItem == null)
		{
			// 如果槽位为空的话应该直接替换
			
			InvGameItem newItem = Replace(mDraggedItem, false);
			mDraggedItem = newItem;
			mDraggedItemOldPosition = mDraggedItem != null ? this : null;
			UpdateCursor();
		}
		else
		{
			InvGameItem lowItem;
			InvGameItem highItem;
			int needEnergy;

			if (SoulManager.MySoulManager.PrepareCombine(mDraggedItem, observedItem, out lowItem, out highItem, out needEnergy))
			{
				mPrepareItem = mDraggedItem;
				mDraggedItem = null;
				UpdateCursor();

				string[] strs = new string[3];

				strs[0] = "[" + lowItem.mSoulStone.szdColor + "]" + Localization.Localize(lowItem.name) + "[-]";
				strs[1] = "[" + highItem.mSoulStone.szdColor + "]" + Localization.Localize(highItem.name) + "[-]";
				strs[2] = needEnergy.ToString();

				MessageBox.Show("tip", "ManulSoulStoneCombineTip", strs, null, OnOKStartCombine, OnCancelCombine);
			}
			else
			{
				ReturnBackDraggedItem();

				string[] strs = new string[3];

				strs[0] = "[" + lowItem.mSoulStone.szdColor + "]" + Localization.Localize(lowItem.name) + "[-]";
				strs[1] = "[" + highItem.mSoulStone.szdColor + "]" + Localization.Localize(highItem.name) + "[-]";
				strs[2] = needEnergy.ToString();

				MessageBox.Show("tip", "ManulSoulStoneCombineFailTip", strs, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
			}
		}

	}

    protected virtual int OpenLevel
    {
        get 
        {
            return 0;
        }
    }

	protected override void OnSingleClick()
	{
		if (!IsLock())
		{
			if (observedItem == null)
			{
				return;
			}

			ToolTipManager.instance.ShowToolTip(m_pos, false, false, 
				observedItem, null);
		}
	}
}

/*
 * Dropping a dragged item here makes the hero throw it, then clears the drag state and cursor.
 * With nothing dragged it does nothing.
 */
using UnityEngine;

public class UIDropItemSlot : MonoBehaviour {
	
	void OnDrop(GameObject go)
	{
        if (UIItemSlot.mDraggedItem == null)
        {
            return;
        }

        Hero.MyHero.ThrowItem(UIItemSlot.mDraggedItem);
        UIItemSlot.mDraggedItem = null;
        UIItemSlot.mDraggedItemOldPosition = null;
        UICursor.Clear();
	}
}

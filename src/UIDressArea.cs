/*
 * When a dragged item is dropped on this area and the equipment accepts it, forwards the drop to
 * the equipment slot in the open role frame, then calls ReturnBackDraggedItem.
 */
using UnityEngine;

public class UIDressArea : MonoBehaviour {
	
	/// <summary>
	/// 角色装备包
	/// </summary>
	public InvEquipment equipment;
	
	void OnDrop(GameObject go)
	{
		if (null == equipment){
			return;
		}
		
		if (equipment.TestTargetToWear(UIItemSlot.mDraggedItem))
		{
			RoleFrame roomUI = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME) as RoleFrame;
			// Nothing happens unless the role frame exists and is active, and the first
			// UIEquipmentSlot under it receives the drop.
			if (null != roomUI && roomUI.bActive)
			{
				UIEquipmentSlot s = roomUI.gameObject.GetComponentInChildren<UIEquipmentSlot>();
				
				if (null != s)
				{
					s.gameObject.SendMessage ("OnDrop", gameObject, SendMessageOptions.DontRequireReceiver);
					  UIItemSlot.ReturnBackDraggedItem();
				}
			}
		}	
	}
}

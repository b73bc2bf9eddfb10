/*
 * Resets the draggable panel's position whenever this frame becomes active.
 */
using UnityEngine;

public class FightAttrBuffFrame : IFrame {
	public UIDraggablePanel curDragPannel;
	
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active)
		{
			curDragPannel.ResetPosition();
		}
	}
}

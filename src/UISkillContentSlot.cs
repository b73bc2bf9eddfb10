/*
 * On click, shows a tooltip for the assigned PSkill at the touch position, if one is set.
 */
using UnityEngine;

public class UISkillContentSlot : MonoBehaviour
{
    
    public  PSkill PSkill;
	void OnClick()
	{
		if(PSkill != null)
		{
			ToolTipManager.instance.ShowSkillAndFocus(UICamera.currentTouch.pos,PSkill,0);
		}
	}
}

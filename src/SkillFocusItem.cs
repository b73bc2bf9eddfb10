/*
 * Holds one skill in the focus list. InitializeItemInfo shows the skill's name and loads its icon
 * through a callback, and OnSkillFocus with true hands the skill to
 * SkillFocusFrame.instance.FillSubitemsUI.
 */
using UnityEngine;

public class SkillFocusItem : MonoBehaviour
{
	public UISprite sp_icon;
	public PSkill PSkill;
	public UILabel lb_skillname;
	void OnSkillFocus(bool isfocused)
	{
		if(isfocused)
		{
			if(PSkill != null)
				SkillFocusFrame.instance.FillSubitemsUI(PSkill);
		}
	}

	public void InitializeItemInfo()
	{
		if(PSkill != null)
		{
			lb_skillname.text = PSkill.GetSkillName();
			FillIcon();
		}
	}

	void OnIconLoaded(UIAtlas atlas, string szName)
	{
		sp_icon.atlas = atlas;
		sp_icon.spriteName = szName;
	}

	public void FillIcon()
	{
		string  szIconName = PSkill.GetSkillIcon(false);
		GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIconName, OnIconLoaded);
	}
}

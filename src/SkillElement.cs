/*
 * Shows one skill slot and forwards clicks on it to the SkillFrameManager singleton. FillAllInfo
 * reads the slot skill from the hero's role data and shows either its name or an unlock-level
 * text, plus its level against the maximum. FillPartialInfo reads from m_SelectedSkill and falls
 * back to the "CustomName" label with no atlas when the skill is null or has no name. Both paths
 * load the icon through the OnIconLoaded callback. The click handlers write slot_index into the
 * manager's shared selection fields before calling its handlers.
 */
using UnityEngine;

public class SkillElement : MonoBehaviour
{
	public bool isSkill2;
	public UILabel lb_focuslevel;
	public UILabel lb_skillactivelevel;

	public PSkill pskill;

	public UISkillContentSlot skillslot;
	public UISprite sp_icon;

	/// <summary>
	/// A value of -1 marks an element that has not been filled yet, and OnActivate ignores it.
	/// </summary>
	public int slot_index = -1;
	public GameObject specialeffect;

	public UIEventListener btn;

	public GameObject sp_archive;

	public UIEventListener btn_ChooseSkill;

	private bool is_checked = false;
	// Use this for initialization
	void Start ()
	{
		if(btn)
		{
			btn.onClick += delegate(GameObject go){
				// The custom-skill action only runs while specialeffect is active; at any other
				// time the click does nothing.
				if(specialeffect.activeSelf)
				{
					SkillFrameManager.Instance.selected_skllitem = slot_index;
					SkillFrameManager.Instance.OnCustomSkill();
				}
			};
		}
		if(btn_ChooseSkill)
		{
			btn_ChooseSkill.onClick += delegate(GameObject go) {
				SkillFrameManager.Instance.selected_customskillitem = slot_index;
				// isselected lives on the singleton, so a click on any element flips the value
				// that the next click on another element will see.
				SkillFrameManager.Instance.isselected = !SkillFrameManager.Instance.isselected;
				SkillFrameManager.Instance.OnActivedSpecialEffect(SkillFrameManager.Instance.isselected);
					};
		}
	}

	public void OnActivate(bool bCheck)
	{
		if(bCheck && slot_index != -1 && pskill != null)
		{
			SkillFrameManager.Instance.selected_skllitem = slot_index;
			FuWenFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUWEN_FRAME) as FuWenFrame;
			frame.RefreshFuWenSkill(pskill);
		}
	}

	public void RefreshDescriptionUI()
	{
		OnActivate(true);			
	}
	/// <summary>
	/// 主技能
	/// </summary>
	/// <param name="index"></param>
	public void FillAllInfo(int index)
	{
		slot_index = index;
		// pskill is used below without a null check, so FillAllInfo needs GetSlotSkill to return a
		// skill for this index.
		pskill = Hero.MyHero.myRoleData.GetSlotSkill(index);

		if(skillslot)
		{
			skillslot.PSkill = pskill;
		}

		if(pskill.m_bSkillActive)
		{
			sp_archive.gameObject.SetActive(false);
			lb_skillactivelevel.text = pskill.GetSkillName();
		}
		else
		{
			sp_archive.gameObject.SetActive(true);
			// The "UnlockLevel" text is a format string, and m_nSkillActiveLevel fills its {0}.
			lb_skillactivelevel.text = string.Format(Localization.instance.Get("UnlockLevel"),pskill.m_nSkillActiveLevel);
		}
		// For example, skill level 3 of a maximum of 10 shows "3/10".
		lb_focuslevel.text = string.Format("{0}/{1}",pskill.m_nSkillLevel,pskill.m_nMaxLevel);
		FillIcon();
	}

	/// <summary>
	/// 自定义
	/// </summary>
	/// <param name="index"></param>
	public void FillPartialInfo(int index)
	{
		slot_index = index;
		pskill = Hero.MyHero.myRoleData.m_SelectedSkill[index];
		if(pskill != null)
		{
			string szSkillName = pskill.GetSkillName();
			if(!string.IsNullOrEmpty(szSkillName))
			{
				if(skillslot)
				{
					skillslot.PSkill = pskill;
				}
				lb_focuslevel.text = szSkillName;		
				FillIcon();
			}
			else
			{
				// Setting the atlas to null blanks the icon, so no sprite from an earlier fill is
				// left behind.
				sp_icon.atlas = null;
				lb_focuslevel.text = Localization.instance.Get("CustomName");
			}
		}
		else
		{
			sp_icon.atlas = null;
			lb_focuslevel.text = Localization.instance.Get("CustomName");
		}

	}

	public void FillIcon()
	{
		string  szIconName = pskill.GetSkillIcon(isSkill2);
		// The sprite is applied later in OnIconLoaded, which receives the atlas and the sprite
		// name.
		GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIconName, OnIconLoaded);
	}

	void OnIconLoaded(UIAtlas atlas, string szName)
	{
		sp_icon.atlas = atlas;
		sp_icon.spriteName = szName;
	}

	private void OnHighlightedDearchiveItems(bool ischeced)
	{
		SkillFrameManager.Instance.OnActivedSpecialEffect(!SkillFrameManager.Instance.isselected);
	}
}

/*
 * Drives a skill focus panel made of three focus entries, the arrows joining them and a
 * description area. On activation it lists the active upgradable skills that have focus and
 * creates one SkillFocusItem per skill. It also rebinds the level-up and reset buttons to act on
 * selectedpskill at focusindex. FillSubitemsUI, reached from a list item through the static
 * instance, draws the entries, arrows and texts for one skill, or hides them when the skill has no
 * focus. UpdateFocus, subscribed in OnLoad to SkillManager's update event, redraws the same parts
 * after a change. selectedindex and focustotalpoint live on the SkillFocusManager singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SkillFocusFrame : IFrame 
{
	public UIListCreateChild contentpanel;
	public UISprite[] sp_arrows;
	/// <summary>
	/// This is set only on the first activation, and SkillFocusItem reaches FillSubitemsUI through
	/// it.
	/// </summary>
	public static SkillFocusFrame instance = null;

	public UILabel lb_focusdescription;
	public UILabel lb_nextfocusdescription;
	public UILabel lb_costpoint;
	public UILabel lb_costgold;

	public Transform[] focusitems;
	public Transform skillitem;

	public UILabel lb_focusname;
	public UILabel lb_pointnumber;
	public UILabel lb_midskillnamepoint;

	public UIEventListener btn_FocusLvUp;
	public UIEventListener btn_ResetFocus;

	public PSkill selectedpskill;
	/// <summary>
	/// While this is -1 no focus entry is chosen, and both buttons do nothing.
	/// </summary>
	public int focusindex = -1;

	public GameObject lb_nofocustip;

	/// <summary>
	/// Holds how many of the three focus entries were at level 0 in the last arrow pass. At 3,
	/// arrow 0 is dimmed as well.
	/// </summary>
	public int hidearrows = 0;

	public GameObject[] sp_highlighted;
	public List<SkillFocusItem> elements = new List<SkillFocusItem>();


	public override void OnLoad ()
	{
		base.OnLoad ();
		// Resetting to -1 means the first ChangeFocusitemBg call, whatever its index, applies the
		// highlight.
		SkillFocusManager.MyInstance.selectedindex = -1;
		SkillFocusManager.MyInstance.OnChangeFocusitemBg += ChangeFocusitemBg;
		SkillManager.MySkill.OnUpdateFocus += UpdateFocus;
	}
	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		if(instance == null)
			instance = this;
		if(active)
		{
			InitFocusElement();
			// The handler is assigned with = rather than +=, so each activation replaces it
			// instead of stacking another one.
			btn_FocusLvUp.onClick = delegate (GameObject go)
			{
				if(selectedpskill != null && focusindex != -1)
				{
					selectedpskill.ApllyFocusLvUp(focusindex);
				}
			};
			btn_ResetFocus.onClick = delegate(GameObject go)
			{				
				if(selectedpskill != null && focusindex != -1)
				{
					selectedpskill.ApllyResetFocus(focusindex);
				}	
			};
			// Reopening with an earlier selection redraws that skill. FillSubitemsUI moves
			// focusindex back to 0.
			if(selectedpskill !=null && focusindex != -1)
				FillSubitemsUI(selectedpskill);
		}
	}

	void OnDestroy()
	{
		SkillFocusManager.MyInstance.OnChangeFocusitemBg  -= ChangeFocusitemBg;
		SkillManager.MySkill.OnUpdateFocus -= UpdateFocus;
	}
	private void UpdateFocus()
	{
		// The fixed count of 3 needs at least three focusitems and FocusLevel entries and at least
		// six sp_arrows.
		for(int i = 0; i < 3;++i)
		{
			UISubSkillFocusItem focusitem = focusitems[i].GetComponent<UISubSkillFocusItem>();			
			focusitem.PSkill = selectedpskill;
			focusitem.index = i;
			focusitem.FillFocusItem();
		}
		hidearrows = 0;
		for(int i = 0; i < 3;++i)
		{
			int value = selectedpskill.FocusLevel[i].Num;
			// Focus 0 drives arrows 1 and 2, focus 1 drives arrow 3, and focus 2 drives arrows 4
			// and 5. Level 0 dims an arrow and any other level restores it. For example, levels
			// {0,2,0} dim arrows 1, 2, 4 and 5, restore arrow 3 and leave hidearrows at 2, so
			// arrow 0 is restored.
			if(value == 0)
			{
				hidearrows++;
				if(i == 0)
				{
					ChangeArrowColor(sp_arrows[1]);
					ChangeArrowColor(sp_arrows[2]);
				}
				else if(i == 1)
				{
					ChangeArrowColor(sp_arrows[3]);
				}
				else if(i == 2)
				{
					ChangeArrowColor(sp_arrows[4]);
					ChangeArrowColor(sp_arrows[5]);
				}
			}
			else
			{
				if(i == 0)
				{
					RestoreArrowColor(sp_arrows[1]);
					RestoreArrowColor(sp_arrows[2]);
				}
				else if(i == 1)
				{
					RestoreArrowColor(sp_arrows[3]);
				}
				else if(i == 2)
				{
					RestoreArrowColor(sp_arrows[4]);
					RestoreArrowColor(sp_arrows[5]);
				}				
			}
		}
		if(hidearrows >= 3)
		{
			ChangeArrowColor(sp_arrows[0]);
		}
		else
		{
			RestoreArrowColor(sp_arrows[0]);
		}
		// The current focusindex is kept, so the description stays on the entry the player was
		// viewing.
		RefreshDescriptionUI(selectedpskill,focusindex);
	}
	public void ChangeArrowColor(UISprite sp)
	{
		sp.color = new Color32(39,50,82,255);
	}

	public void RestoreArrowColor(UISprite sp)
	{
		sp.color = new Color(1f,1f,1f);
	}


	private void InitFocusElement()
	{	
		List<PSkill> cando_upgradeskill_list = Hero.MyHero.myRoleData.GetCanUpgradeSkill();
		// Only skills that are both active and have focus are kept for the list.
		cando_upgradeskill_list = (from skill in cando_upgradeskill_list
									where skill.m_bSkillActive && skill.m_bHaveFocus
									select skill).ToList();
		int count = cando_upgradeskill_list.Count;
		// When no skill qualifies, the elements list and the children already created are left
		// untouched.
		if(count > 0)
		{
			elements.Clear();
			contentpanel.Create(count);
			List<GameObject> childs = contentpanel.Childs;
			for(int i = 0; i < count; ++i)
			{
				GameObject go = childs[i];
				SkillFocusItem element = go.GetComponent<SkillFocusItem>();
				element.PSkill = cando_upgradeskill_list[i];
				element.InitializeItemInfo();
				elements.Add(element);
			}	
			SkillFocusItem element1 = elements[0];
			if(element1 != null)
			{
				UICheckbox check = element1.gameObject.GetComponent<UICheckbox>();
				check.startsChecked = true;
			}
		}			
	}

	public void FillSubitemsUI(PSkill pSkill)
	{
		selectedpskill = pSkill;
		UISubSkillFocusItem subfocusitem = skillitem.GetComponent<UISubSkillFocusItem>();
		subfocusitem.PSkill = pSkill;			
		subfocusitem.lb_twolevel.text = (pSkill.m_nSkillLevel ).ToString();
		subfocusitem.FillIcon();
		if(pSkill.m_bHaveFocus)
		{
			foreach(UISprite sp in sp_arrows)
			{
				sp.gameObject.SetActive(true);
			}

			for(int i = 0; i < focusitems.Length; ++i)
			{
				focusitems[i].gameObject.SetActive(true);
			}

			lb_nofocustip.SetActive(false);
			btn_FocusLvUp.gameObject.SetActive(true);
			btn_ResetFocus.gameObject.SetActive(true);
			for(int i = 0; i < 3;++i)
			{
				UISubSkillFocusItem focusitem = focusitems[i].GetComponent<UISubSkillFocusItem>();			
				focusitem.PSkill = pSkill;
				focusitem.index = i;
				focusitem.FillFocusItem();
			}
			
			// Choosing a skill always moves the description and the highlight back to focus entry
			// 0.
			RefreshDescriptionUI(selectedpskill,0);
			ChangeFocusitemBg(0);

			hidearrows = 0;
			for(int i = 0; i < 3;++i)
			{
				int value = pSkill.FocusLevel[i].Num;
				if(value == 0)
				{
				hidearrows++;
				if(i == 0)
				{
					ChangeArrowColor(sp_arrows[1]);
					ChangeArrowColor(sp_arrows[2]);
				}
				else if(i == 1)
				{
					ChangeArrowColor(sp_arrows[3]);
				}
				else if(i == 2)
				{
					ChangeArrowColor(sp_arrows[4]);
					ChangeArrowColor(sp_arrows[5]);
				}
				}
				else
				{
				if(i == 0)
				{
					RestoreArrowColor(sp_arrows[1]);
					RestoreArrowColor(sp_arrows[2]);
				}
				else if(i == 1)
				{
					RestoreArrowColor(sp_arrows[3]);
				}
				else if(i == 2)
				{
					RestoreArrowColor(sp_arrows[4]);
					RestoreArrowColor(sp_arrows[5]);
				}				
				}
			}
			if(hidearrows >= 3)
				{
					ChangeArrowColor(sp_arrows[0]);
				}
				else
				{
				RestoreArrowColor(sp_arrows[0]);
				}
		}
		else
		{
			foreach(UISprite sp in sp_arrows)
			{
				sp.gameObject.SetActive(false);
			}

			for(int i = 0; i < focusitems.Length; ++i)
			{
				focusitems[i].gameObject.SetActive(false);
			}

			lb_nofocustip.SetActive(true);
			btn_FocusLvUp.gameObject.SetActive(false);
			btn_ResetFocus.gameObject.SetActive(false);

			// Without focus, the texts are blanked so the previous skill's description, costs and
			// name do not stay on screen.
			lb_focusdescription.text = string.Empty;
			lb_nextfocusdescription.text = string.Empty;

			lb_costgold.text = string.Empty;
			lb_costpoint.text = string.Empty;

			lb_focusname.text = string.Empty;
		}

	}

	public void RefreshDescriptionUI(PSkill pSkill,int index)
	{
		focusindex = index;
		// Level 0 shows the "Not" text instead of a description. A level at or above FocusMaxlv
		// shows "MaxFocusDes" instead of the next-level text.
		if(pSkill.FocusLevel[index].Num == 0)
		{
			lb_focusdescription.text = Localization.instance.Get("Not");
		}
		else
		{
			lb_focusdescription.text = pSkill.FocusDesc(index);
		}

		if(pSkill.FocusLevel[index].Num >= pSkill.FocusMaxlv(index))
		{
			lb_nextfocusdescription.text = Localization.instance.Get("MaxFocusDes");
		}
		else
		{
			lb_nextfocusdescription.text = pSkill.FocusNextDesc(index);
		}
		
		lb_costgold.text = pSkill.FocusCostGold(index).ToString();
		lb_costpoint.text = pSkill.FocusCostPoint(index).ToString();
		
		lb_focusname.text = pSkill.FocusName(index);
		ObtainFocusPoints(pSkill,index);
	}

	void ObtainFocusPoints(PSkill pSkill,int index)
	{	
		// The total is rebuilt from zero on each call as the sum of the three point costs; for
		// example, 2 + 3 + 5 stores 10.
		SkillFocusManager.MyInstance.focustotalpoint = 0;
		for(int i = 0; i < 3;++i)
		{
			SkillFocusManager.MyInstance.focustotalpoint += pSkill.FocusCostPoint(i);
		}

		// The format string receives the skill name and a "point/total" string such as "4/12".
		lb_midskillnamepoint.text = string.Format(Localization.instance.Get("SkillNamePoint"),
		                                          pSkill.GetSkillName(),pSkill.m_nSkillPoint + "/" + pSkill.m_nSkillTotalPoint); 
	}

	public void ChangeFocusitemBg(int index)
	{
		// Repeating the current index does nothing. Otherwise only the highlight at that index is
		// shown, and an index outside sp_highlighted hides all of them yet still becomes
		// selectedindex.
		if(index != SkillFocusManager.MyInstance.selectedindex)
		{
		for(int i = 0; i < sp_highlighted.Length; ++i)
		{
			if( i == index)
			{
				sp_highlighted[i].SetActive(true);
			}
			else
			{
				sp_highlighted[i].SetActive(false);
			}
		}
			SkillFocusManager.MyInstance.selectedindex = index;
		}
	}
}

/*
 * Acts as a clickable list entry for one activity. Assigning Ac sets its localized title and a
 * highlight icon from the activity's mark. Clicking deselects whichever slot is held in the static
 * s_Select, selects this one and asks the frame m_af to refresh its contents. ShowGetImage shows
 * or hides a marker depending on whether the activity has any gifts.
 */
using UnityEngine;

public class UIServiceActionSlot : MonoBehaviour
{
	[System.NonSerialized]
	public ServiceActionFrame m_af;

	public UISprite sp_bk;

	public UISprite spr_get; //近期可以获取礼包的标志

	public UILocalize loc_Title;
	SingleActivity m_Ac;

	public UISprite sp_HighLight;


	public static UIServiceActionSlot s_Select;
	public SingleActivity Ac
	{
		get
		{
			return m_Ac;
		}
		set
		{
			m_Ac = value;
			loc_Title.Key = m_Ac.GetName();
			// Marks 0 and 3 hide the highlight, and 1 and 2 pick different icons. Any other mark
			// leaves the highlight as it was.
			switch (m_Ac.m_nMark) {
			case 0:
			case 3:
				sp_HighLight.enabled = false;
				break;
			case 1:
				sp_HighLight.enabled = true;
				sp_HighLight.spriteName = "ico_07";
				break;
			case 2:
				sp_HighLight.enabled = true;
				sp_HighLight.spriteName = "ico_03";
				break;
			}

		}
	}

	void OnClick()
	{
		if (UIServiceActionSlot.s_Select != null) {
			UIServiceActionSlot.s_Select.Select = false;
		}
		Select = true;
	}

	public bool Select
	{
		set
		{
			if (!value)
			{
				
				sp_bk.spriteName = "buttonbg";
				
			}
			else
			{
				sp_bk.spriteName = "buttonhover";
				UIServiceActionSlot.s_Select=this;
				m_af.RequestUpdateContents();
			}
		}
	}

	//查询是否可能获取礼包
	public void ShowGetImage()
	{
		if(m_Ac.GiftNum>0)
		{
			spr_get.gameObject.SetActive(true);
		}else
		{
			spr_get.gameObject.SetActive(false);
		}
	}
}

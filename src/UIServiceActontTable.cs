/*
 * Shows one gift row of the activity held by UIServiceActionSlot.s_Select, so a slot must be
 * selected before Index is set or the button is clicked. Setting Index fills the name, description
 * and button label from that activity. Clicking requests the gift only when its status is
 * Gift_CanGet, and it raises the onShaLou busy overlay first.
 */
using UnityEngine;

public class UIServiceActontTable : MonoBehaviour
{
	public UILocalize[] locs;
	public UIEventListener btn;
	public UISprite bnt_bk;
	int m_Index = 0;

	void Start()
	{
		btn.onClick += OnObtain;
	}

	void OnObtain(GameObject go)
	{
		GiftStatus status = UIServiceActionSlot.s_Select.Ac.m_GetGift[m_Index];
		if (status == GiftStatus.Gift_CanGet)
		{
			//点击礼包置灰屏蔽点击
			if(GlobalTools.Instance.onShaLou!=null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
			UIServiceActionSlot.s_Select.Ac.ApplyGetGift(m_Index);
		}
	}

	public int Index
	{
		set
		{
			m_Index = value;
			locs[0].Key = UIServiceActionSlot.s_Select.Ac.GetGiftName(m_Index);
			locs[1].Key = UIServiceActionSlot.s_Select.Ac.GetGiftDesc(m_Index);
			// Statuses whose integer value is 3 or more take the else branch and show a fully
			// opaque Obtain button, the same as Gift_CanGet.
			if ((int)UIServiceActionSlot.s_Select.Ac.m_GetGift[m_Index] < 3)
			{
				GiftStatus status = UIServiceActionSlot.s_Select.Ac.m_GetGift[m_Index];
				switch(status)
				{
				case GiftStatus.Gift_CanGet:
					{
						bnt_bk.enabled = true;
						Color color = bnt_bk.color;
						color.a = 1.0f;
						bnt_bk.color = color;
						locs[2].Key = "Obtain";
						break;
					}
					
				case GiftStatus.Gift_Got:
					{
						bnt_bk.enabled = false;
						locs[2].Key = "Obtained";
						break;
					}
					
				// Gift_None keeps the Obtain button visible but nearly transparent at alpha 0.15.
				// Clicking it does nothing, because OnObtain acts only on Gift_CanGet.
				case GiftStatus.Gift_None:{
						bnt_bk.enabled = true;
						Color color = bnt_bk.color;
						color.a = 0.15f;
						bnt_bk.color = color;
						locs[2].Key = "Obtain";
						break;
					}
				}


			}
			else
			{
				bnt_bk.enabled = true;
				Color color = bnt_bk.color;
				color.a = 1.0f;
				bnt_bk.color = color;
				locs[2].Key = "Obtain";
			}
		}
	}
}

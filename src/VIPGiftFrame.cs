/*
 * Twelve-row VIP gift shop list. OnLoad creates the rows once, and Refresh fills row i with the
 * gifts for VIP level i+1, their original and current gem prices, and a buy button set by the gift
 * status. Refresh runs 0.1 seconds after activation through Invoke, and again whenever VIPManager
 * raises onRefreshVIPGiftStatus.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Vip礼包界面
/// </summary>
public class VIPGiftFrame:IFrame {
	public UIDynamicListDragPannel dyPannel;

	public UIEventListener btn_Close;
	/// <summary>
	/// Label x轴的长度
	/// </summary>
	float x=0f;
	/// <summary>
	/// Label y轴长度
	/// </summary>
	float y=0f;
	/// <summary>
	/// Label  z轴长度
	/// </summary>
	float z=0f;

	#region frame
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if (bActive) {
			Invoke("Refresh",0.1f);
		}
	}

	public override void OnLoad ()
	{
		VIPManager.MyVIPManager.onRefreshVIPGiftStatus+=Refresh;
		btn_Close.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.HideTop();
		};
		base.OnLoad ();
		dyPannel.Create(12);
	}
	void  OnDestroy ()
	{
		VIPManager.MyVIPManager.onRefreshVIPGiftStatus-=Refresh;
	}


	#endregion

	void Refresh()
	{
		List<GameObject> cs = dyPannel.Childs;
		// Indexes 12 children directly, which the Create(12) in OnLoad provides.
		for(int i = 0;i <12;i++)
		{
			int myVip;
			UIVIPGiftElement element = cs[i].GetComponent<UIVIPGiftElement>();
			element.index = i;
			List<InvGameItem> items = VIPManager.MyVIPManager.GetVIPGiftItems (i+1, out myVip);
			element.loc_vip.RepacleText = new string[]{(i+1).ToString()};
			element.loc_vip.Key = "VIPGiftDes";
			int index = 0;
			for (; index < items.Count; ++index) {
				GlobalTools.MakeItemExattr(items[index],myVip);
				element.slots [index].Item = items [index];
			}
			// Slots from the item count up to index 1 are emptied, so a one-item gift clears slot
			// 1 and no item from an earlier refresh stays in it.
			for (int a = index; a < 2; ++a) { 
				element.slots [a].Item = null;
			}
			GiftStatus state = VIPManager.MyVIPManager.GetVIPGiftStatus (i);
			element.lb_bfcost.text = VIPManager.MyVIPManager.VipGiftGemOrigin(i).ToString();
			element.lb_atCost.text = VIPManager.MyVIPManager.VipGiftGemNow(i).ToString();
			ChangeMarkLength(VIPManager.MyVIPManager.VipGiftGemOrigin(i),element.sp_Mark);
			switch (state) {
			case GiftStatus.Gift_Got:
				element.loc_btn.Key  = "btn_Buyed";
				element.sp_btn.enabled = false;
				element.btn.GetComponent<BoxCollider2D>().enabled = false;
				break;
			case GiftStatus.Gift_CanGet:
				element.loc_btn.Key = "btn_Buy";
				element.sp_btn.enabled = true;
				element.btn.GetComponent<BoxCollider2D>().enabled = true;
				Color c = element.sp_btn.color;
				c.a = 1f;
				element.sp_btn.color = c;
				break;
			// Gift_None keeps the button sprite and collider enabled but dims the sprite to alpha
			// 0.15, whereas Gift_Got hides the sprite and disables the collider.
			case GiftStatus.Gift_None:
				element.loc_btn.Key = "btn_Buy";
				element.sp_btn.enabled = true;
				element.btn.GetComponent<BoxCollider2D>().enabled = true;
				Color c2 = element.sp_btn.color;
				c2.a = 0.15f;
				element.sp_btn.color = c2;
				break;
			default:
				break;
			}

		}
		
	}

	/// <summary>
	/// Scales the mark sprite's width to the digit count of the original price: 1280 has 4 digits,
	/// giving 4 * 10 + 3 = 43. The y and z values keep their current scale.
	/// </summary>
	void  ChangeMarkLength (int beforeCost,UISprite sp_Mark )
	{
		int cout = (beforeCost.ToString() + string.Empty).Trim ().Length;
		this.x = cout * 10 + 3;
		this.y = sp_Mark.transform.localScale.y;
		this.z = sp_Mark.transform.localScale.z;
		sp_Mark.transform.localScale = new Vector3 (x, y, z);
	}
}

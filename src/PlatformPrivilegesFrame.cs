/*
 * Lists platform gift rows cloned from the elem template and shows for each row whether its gift
 * can be claimed, based on the static m_IsOpen flag and GiftManager's status for that index.
 * Refresh runs 0.1 seconds after activation and whenever GiftManager raises OnRefreshPlatformGift.
 * Rows are cached by index in dic, so later refreshes reuse them instead of cloning again.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlatformPrivilegesFrame : IFrame
{
	public static bool m_IsOpen = false;
	public UIEventListener btn_Close;
	public UIEventListener btn_openVip;
	public UILabel lb_btntxt;
	public UIPlatformPriviligesElement elem;
	Dictionary<int,UIPlatformPriviligesElement> dic = new Dictionary<int, UIPlatformPriviligesElement>(); 
	protected override void OnActive(bool active)
	{
		base.OnActive (active);
		
		if(bActive)
		{
			Invoke("Refresh",0.1f);
		}
	}
	
	public override void OnLoad ()
	{
		GiftManager.MyGiftManager.OnRefreshPlatformGift += Refresh;
		btn_Close.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.HideAll();
		};
		btn_openVip.onClick+= delegate(GameObject go) {
			CommonUIManager.Instance.HideAll();
		};
		base.OnLoad ();
	}
	
	void OnDestroy()
	{
		GiftManager.MyGiftManager.OnRefreshPlatformGift -= Refresh;
	}
	void Refresh()
	{
		UIPlatformPriviligesElement e = null;
		for (int i = 0; i < GiftManager.PlatFormGiftNum; i++) 
		{
			if (dic.ContainsKey(i))
			{
				RefreshItem(dic[i],i);
			}
			else
			{
				e = Instantiate(elem) as UIPlatformPriviligesElement;
				e.transform.parent = elem.transform.parent;
				e.transform.localScale = new Vector3(1,1,1);
				// Each new row sits 130 units below the template per index, so row 2 lands at the
				// template's y minus 260.
				e.transform.localPosition = new Vector3(elem.transform.localPosition.x,elem.transform.localPosition.y - i * 130,elem.transform.localPosition.z);
				RefreshItem(e,i);
				dic.Add(i,e);
			}
		}
		
	}
	
	void RefreshItem(UIPlatformPriviligesElement  e,int i)
	{
		e.index = i;
		e.loc_vip.Key = GiftManager.MyGiftManager.PlatFormGiftName(i);
		int j = 0;
		foreach (var item in GiftManager.MyGiftManager.PlatFormGiftItems(i)) 
		{
			e.slots[j].Item = item;
			j++;
		}
		// Slots after the last gift item, up to index 4, are set empty so a reused row keeps no
		// items from an earlier refresh.
		for (; j < 5; j++) 
		{
			e.slots[j].Item = null;
		}
		
		if(m_IsOpen)
		{
			btn_openVip.collider2D.enabled = false;
			lb_btntxt.text = Localization.Localize("UCopenViped");
			NGUITools.GrayGameObject(btn_openVip.gameObject,true);
			GiftStatus status = GiftManager.MyGiftManager.m_PlatformGiftStatus[i];
			switch (status)
			{
			case GiftStatus.Gift_Got :
				e.loc_btn.Key = "Obtained";
				e.sp_btn.enabled = false;
				e.btn.collider2D.enabled = false;
				NGUITools.GrayGameObject(e.btn.gameObject,true);
				break;
			case GiftStatus.Gift_CanGet :
				e.loc_btn.Key = "Obtain";
				e.sp_btn.enabled = true;
				e.btn.collider2D.enabled = true;
				e.IsGet = true;
				NGUITools.GrayGameObject(e.btn.gameObject,false);
				break;
			// Gift_None leaves the button clickable but grayed, unlike Gift_Got, which also
			// disables its collider.
			case GiftStatus.Gift_None :
				e.loc_btn.Key = "Obtain";
				e.sp_btn.enabled = true;
				e.btn.collider2D.enabled = true;
				NGUITools.GrayGameObject(e.btn.gameObject,true);
				break;
			}
		}
		else
		{
			// Without m_IsOpen, every row button is disabled and grayed and only the open button
			// is usable.
			e.btn.collider2D.enabled = false;
			NGUITools.GrayGameObject(e.btn.gameObject,true);
			btn_openVip.collider2D.enabled = true;
			lb_btntxt.text = Localization.Localize("UCopenVip");
			NGUITools.GrayGameObject(btn_openVip.gameObject,false);
		}
		
		
	}
}

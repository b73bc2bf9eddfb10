/*
 * Shows one guild activity gift slot: clicking the icon opens the bag content frame, and that
 * frame's callback fills it with GiftID's items. SetGiftState or SetBtnState turns the highlight
 * ring guangQuan on or off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGuildActiveGiftItem : MonoBehaviour
{
	public int Index = -1;

	public UIEventListener btn_Icon;
	public GameObject guangQuan;

	public int GiftID;

	public UILocalize lab_RegisMember;

	public int GetValue;
	public int Type;

	void Start ()
	{
		btn_Icon.onClick += OnShowToolTip;
	}

	void OnShowToolTip (GameObject go)
	{
		CommonUIManager.Instance.ShowUI (ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowBag, false);
	}

	void OnShowBag ()
	{
		// A zero GiftID leaves the frame without any items.
		if (GiftID == 0)
			return;

		List<InvGameItem> list = GiftManager.MyGiftManager.GetItems (GiftID);
		BagContentFrame BF = CommonUIManager.Instance.GetFrame (ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
		BF.Set (list, null, 0, new object[0]);
	}

	/// <summary>
	/// 判断礼包是否可领取
	/// </summary>
	public void SetGiftState (bool isCanGet)
	{
		if (isCanGet) {
			guangQuan.SetActive (true);
		} else {
			guangQuan.SetActive (false);
		}
	}

	public void SetBtnState (bool isGet)
	{
		if (isGet) {
			if (Type == 2) {
				// Index must be a valid position in this list; the default -1 is not.
				int id = (int)GameDefine.dic [84].Num [Index];
				// With a threshold of 100, 150 points hides the ring and 100 shows it; types other
				// than 2 leave it unchanged.
				if (GuildManager.Instance.GuildInfo.m_yesterdayActivePoint > id) {
					guangQuan.SetActive (false);
				} else {
					guangQuan.SetActive (true);
				}
			}
		} else {
			guangQuan.SetActive (false);
		}
	}
}

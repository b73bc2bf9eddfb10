/*
 * Runs a share-reward panel whose claim button follows the share state held by ShareReceiveState.
 * Start wires five button handlers and subscribes RefreshGetButton to a GlobalTools refresh event,
 * and OnDestroy removes that subscription. Each activation also calls RefreshGetButton, which sets
 * the claim button's collider, background alpha and label from bShareSian. Claiming either shows a
 * floating message or sends a PublicDataUpdate request. The gift button opens the bag-content
 * frame and fills it in a callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class SinaShareAndInviteFrame : IFrame
{

	public UISprite bk_getbutton;
	public UILabel getbutton_title;

	public UIEventListener btn_ShareObtain;
	public UIEventListener btn_Share;
	public UIEventListener btn_RuleDesc;
	public UIEventListener btn_Close;
	public UIEventListener btn_ShareGift;
	#region IFrame
	/// <summary>
	/// 激活与关闭界面事件
	/// </summary>
	/// <param name="active"></param>
	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		// Refreshing on every show keeps the claim button in step with the share state as it
		// stands now.
		if(active)
		{
			RefreshGetButton();	
		}		
	}
	
	#endregion
	// Use this for initialization
	void Start ()
	{
		btn_ShareObtain.onClick += ShareObtainGift;
		btn_Share.onClick += Share;
		btn_RuleDesc.onClick += ShowRules;
		btn_Close.onClick += CloseWindow;
		btn_ShareGift.onClick += ShareGift;
		GlobalTools.Instance.onRefershSinaShare += RefreshGetButton;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	private void ShareObtainGift(GameObject go)
	{
		// A state of 0 shows the localized "SinaNotShare" floating text and sends nothing. Any
		// other state sends the request only when NetWorkOk() is true, so nothing happens while
		// offline.
		if(ShareReceiveState.Instance.bShareSian == 0)
		{
			UIFontEffectManager.AddFontEffect("SinaNotShare",null,true,3,0.2f,0,0.3f,0f,false,false,0,20,20);	
		}
		else
		{
			if(Game.Instance.NetWorkOk())
			{
				NetLogic.Instance.PublicDataUpdate(3,0);	
			}			
		}
		
	}
	
	
	private void Share(GameObject go)
	{		
		// This request is sent before the localized strings are read, and no network check comes
		// before it.
		NetLogic.Instance.PublicDataUpdate(2,0);
		string szkunlunApplicationNameOfWeibo =  Localization.instance.Get("Seltenor_Kora_Fb_Name");	
		string szkunlunApplicationCaptionOfWeibo = Localization.instance.Get("Seltenor_Kora_Fb_Caption");
		string szkunlunApplicationDescriptionOfWeibo = Localization.instance.Get("Seltenor_Kora_Fb_Description");
		string szkunlunApplicationLinkOfWeibo = Localization.instance.Get("Seltenor_Kora_Fb_Link");
		string szkunlunApplicationPictureOfWeibo = Localization.instance.Get("Seltenor_Kora_Fb_Picture");
		
		string szkunlunAndroidApplicationNameOfWeibo = Localization.instance.Get("Seltenor_Kora_Android_Fb_Name");	
		string szkunlunAndroidApplicationCaptionOfWeibo = Localization.instance.Get("Seltenor_Kora_Android_Fb_Caption");
		string szkunlunAndroidApplicationDescriptionOfWeibo = Localization.instance.Get("Seltenor_Kora_Android_Fb_Description");
		string szkunlunAndroidApplicationLinkOfWeibo = Localization.instance.Get("Seltenor_Kora_Android_Fb_Link");
		string szkunlunAndroidApplicationPictureOfWeibo = Localization.instance.Get("Seltenor_Kora_Android_Fb_Picture");
		switch(Game.Instance.m_Publish)
		{
		case PUBLISH_VERSION.SELTENOR_KORA:
				break;
		case PUBLISH_VERSION.SELTENOR_KORA_ANDROID:
			break;
		}
	}
	
	private void ShowRules(GameObject go)
	{
		UTools.__LogInfo("OK");
	}
	
	private void CloseWindow(GameObject go)
	{
		CommonUIManager.Instance.HideAll(false);
	}
	
	private void ShareGift(GameObject go)
	{
		// The frame is filled in OnShowBag, which is passed to ShowUI as its callback rather than
		// being run here.
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME,OnShowBag,false);
	}

	void OnShowBag()
	{
		// The GameDefine_Praise_Coef coefficient is fetched with 4 as the second argument and
		// truncated to int. GiftManager then uses it to pick the items listed.
		int nPraiseCoef = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Praise_Coef, 4);
		List<InvGameItem> items = GiftManager.MyGiftManager.GetItems(nPraiseCoef);
		BagContentFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
		frame.Set(items, null, 0);
	}
	/// <summary>
	/// 刷新按钮是否可领取
	/// </summary>
	public  void RefreshGetButton()
	{
		UTools.__LogInfo("SinaShare===="+"================:"+ShareReceiveState.Instance.bShareSian.ToString());
		// Color is a struct, so nowColor is a copy, and its alpha only takes effect once it is
		// assigned back to bk_getbutton.color.
		Color nowColor = bk_getbutton.color;
		// State 0 gives full alpha and "Obtain" but leaves the collider as it was. State 1 enables
		// the collider with "Obtain". State 2 disables it, dims the background to 0.15 alpha and
		// shows "Obtained". Any other value changes nothing.
		switch(ShareReceiveState.Instance.bShareSian)
		{
			case 0:
				nowColor.a = 1;
				bk_getbutton.color = nowColor;
				getbutton_title.text = Localization.Localize("Obtain");
				break;
			case 1:	
				btn_ShareObtain.collider2D.enabled = true;
				nowColor.a = 1;
				bk_getbutton.color = nowColor;
				getbutton_title.text = Localization.Localize("Obtain");
				break;
			case 2:
				btn_ShareObtain.collider2D.enabled = false;
				nowColor.a = 0.15f;
				bk_getbutton.color = nowColor;
				getbutton_title.text = Localization.Localize("Obtained");
				break;
		}
		// Once bShareSinaCount reaches 7 the share button's collider is turned off. No line here
		// turns it back on, so below 7 it keeps whatever state it already had.
		if(ShareReceiveState.Instance.bShareSinaCount >= 7)
		{
			btn_Share.collider2D.enabled = false;
		}
	}
	
	void OnDestroy()
	{
		// Unsubscribing keeps the global event from calling into a destroyed frame.
		GlobalTools.Instance.onRefershSinaShare -= RefreshGetButton;
	}
	
}

/*
 * Invite-a-friend reward screen. It shows the player's own invite code, takes another player's
 * code, claims the invite gift, and publishes an invite with a one-hour wait between publishes.
 * Start wires every button, builds the reward list, and subscribes to two refresh events;
 * OnDestroy removes those subscriptions. The Obtain button's look comes from
 * ExchangeManager.m_BeInviteGift in UpdateBtnStatAndText. RefreshFrame swaps the code input for
 * the code already used once ExchangeManager.wardstatus is nonzero. It runs from Start, OnActive,
 * UpdateBtnStatAndText and the GlobalTools invite-code event.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


// 邀请好友奖励
public class FriendsAwardFrame : IFrame
{
	public MobileAwardFrame m_MobileAwardFrame;
	public UILabel lb_MyInviteNum;
	public UIDynamicListDragPannel dy_ListDragPannel;
	
	public UIEventListener btn_Obtain;
	public UILocalize loc_Obtain;
	public UIEventListener btn_Publish;
	public UIEventListener btn_Share;
	public UIEventListener btn_Phone;
	public UIEventListener btn_Comfirm;
	public UIEventListener btn_CloseWindow;
	public UIEventListener etl_input;
	
	public  UILabel		lb_TypeTip;
	public  UIInput		ip_TypeTip;
	public  GameObject	obj_Tip;
	public UIEventListener btn_UpIcon;
	public UILabel		m_inivtecode;
	
	/// <summary>
	/// Number of reward rows UpdateUI creates in the dynamic list.
	/// </summary>
	private int		elemNum = 5;
	public float offsetAdjust = 33;
	
	void Start()
	{
		btn_Publish.onClick += Publish;
		btn_Share.onClick += Share;
		btn_Obtain.onClick += ObtainGift;
		btn_Comfirm.onClick += ComfirmNum;
		btn_CloseWindow.onClick += CloseWindow;
		etl_input.onClick += HideTip;
		btn_Phone.onClick += Phone;
		btn_UpIcon.onClick += OnShowMyToolTip;
		ExchangeManager.MyExchangeManager.onRefreshInviteUI += UpdateBtnStatAndText;
		
		UpdateUI();
		UpdateBtnStatAndText();
		lb_MyInviteNum.text = ExchangeManager.MyExchangeManager.InviteCode;
		// The phone award panel and the used-code label start hidden; Phone and RefreshFrame turn
		// them on.
		m_MobileAwardFrame.gameObject.SetActive(false);
		m_inivtecode.gameObject.SetActive(false);
		RefreshFrame();
		GlobalTools.Instance.onRefreshInivteCode +=RefreshFrame;
		// The share button is grayed at start.
		NGUITools.GrayGameObject(btn_Share.gameObject, true);
	}
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active)
		{
			// Each activation clears the typed code and shows the hint again; tapping the input
			// hides the hint.
			ip_TypeTip.label.text = string.Empty;
			obj_Tip.SetActive(true);
			RefreshFrame();
		}
	}
	void OnShowMyToolTip(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME,OnShowBag,false);
	}
	
	void OnShowBag()
	{
		// The reward ID comes from the game's defined coefficients. Its items are passed to the
		// bag frame in this callback, which runs after ShowUI shows that frame.
		int awardID = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BeInvited_RewardandLv,0);
		List<InvGameItem>   Items = GiftManager.MyGiftManager.GetItems(awardID);
		BagContentFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
		frame.Set(Items, null, 0);
	}
	
	void UpdateUI()
	{
		if(null != dy_ListDragPannel)
		{
			// Creates elemNum rows and gives each one its index, so the rows get 0 to 4. It then
			// sets the list root's y to offsetAdjust.
			dy_ListDragPannel.Create(elemNum);
			List<GameObject>	childs = dy_ListDragPannel.Childs;
			for (int i=0;i<childs.Count;i++ )
			{
				GameObject go = childs[i];
				UIFriendsAwardElement e = go.GetComponent<UIFriendsAwardElement>();
				e.Index = i;
			}
			dy_ListDragPannel.root.localPosition = new Vector3(4.9f,offsetAdjust,0);
		}
	}
	
	void UpdateBtnStatAndText()
	{
		GiftStatus giftStatus = ExchangeManager.MyExchangeManager.m_BeInviteGift;
		RefreshFrame();
		// The button is grayed unless the gift can be claimed now. Once claimed it shows the
		// "Obtained" key; otherwise it shows "Obtain".
		switch(giftStatus)
		{
			case GiftStatus.Gift_None:
				NGUITools.GrayGameObject(btn_Obtain.gameObject,true);
				loc_Obtain.Key = "Obtain";
				break;
			case GiftStatus.Gift_Got:
				NGUITools.GrayGameObject(btn_Obtain.gameObject,true);
				loc_Obtain.Key = "Obtained";
				break;
			case GiftStatus.Gift_CanGet:
				NGUITools.GrayGameObject(btn_Obtain.gameObject,false);
				loc_Obtain.Key = "Obtain";
				break;
		}
		
	}
	
	void Publish(GameObject go)
	{
		if(PlayerPrefs.HasKey("PublishTime"))
		{
			// The last publish time is stored as text in PlayerPrefs, and one hour is added to it.
			// If 20 minutes have passed, span is 40 minutes, and the message shows "40:00".
			DateTime publishTime = (System.DateTime.Parse(PlayerPrefs.GetString("PublishTime").ToString()).AddSeconds(3600));
			TimeSpan span = publishTime - LocalTimeAdjustment.Localtimeadjustment.Now;
		
			if(span.TotalSeconds > 0)
			{
				MessageBox.Show("tip","ReleaseNotes_nocan",new string[]{Convert.ToDateTime(span.ToString()).ToString("mm:ss")},null,null,null,true,MessageBox.MESSAGE_BOX_TYPE.OK,MessageBox.MESSAGE_TYPE.TIP);
			}
			else
			{
				MessageBox.Show("tip","ReleaseNotes_can",null,null,OnOkReStart,null,true,MessageBox.MESSAGE_BOX_TYPE.OK_CANEL,MessageBox.MESSAGE_TYPE.TIP);
			}
		}
		else
		{
			// With no stored time the player has never published, so publishing is offered at
			// once.
			MessageBox.Show("tip","ReleaseNotes_can",null,null,OnOkReStart,null,true,MessageBox.MESSAGE_BOX_TYPE.OK_CANEL,MessageBox.MESSAGE_TYPE.TIP);
		}
	}
	
	void OnOkReStart(params object[] args)
	{
		ExchangeManager.MyExchangeManager.ApplyPublish();
	}
	
	void Phone(GameObject go)
	{
		m_MobileAwardFrame.gameObject.SetActive(true);
	}
	
	void Share(GameObject go)
	{
		// The Facebook share frame opens only for the two SELTENOR_KORA versions; every other
		// version shows a tip.
		switch (Game.Instance.m_Publish) 
		{
		case PUBLISH_VERSION.SELTENOR_KORA:
		case PUBLISH_VERSION.SELTENOR_KORA_ANDROID:
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FACEBOOK_SHARE_FRAME,null,false);
            break;
        default:
			UIFontEffectManager.AddFontEffect("SinaShieldTip",null,true,3f,0.2f,0,0.3f,0,false,false,0,20,20);
            break;
		}
	}
	void ObtainGift(GameObject go)
	{
		ExchangeManager.MyExchangeManager.ApplyUseOtherKey(0,0);
	}
	
	void ComfirmNum(GameObject go)
	{
		// An empty or blank code shows one tip. A code that matches the player's own code, after
		// trimming and uppercasing, shows another tip. Any other code is sent to ExchangeManager.
		if(lb_TypeTip.text.Trim() != string.Empty)
		{
			if(lb_TypeTip.text.Trim().ToUpper() != ExchangeManager.MyExchangeManager.InviteCode)
			{
				ExchangeManager.MyExchangeManager.ApplyUseOtherKey(lb_TypeTip.text);
			}
			else
			{
				UIFontEffectManager.AddFontEffect("notInputSelfInivteCode",null,true,3f,0.2f,0,0.3f,0,false,false,0,20,20);
			}
		}
		else
		{
			UIFontEffectManager.AddFontEffect("InvoteCodeIsNull",null,true,3f,0.2f,0,0.3f,0,false,false,0,20,20);
		}
			
	}
	
	void CloseWindow(GameObject go)
	{
		CommonUIManager.Instance.HideAll(false);
	}
	
	void OnDestroy()
	{
		ExchangeManager.MyExchangeManager.onRefreshInviteUI -= UpdateBtnStatAndText;
		
		GlobalTools.Instance.onRefreshInivteCode -=RefreshFrame;
	}

	void HideTip(GameObject go)
	{
		obj_Tip.SetActive(false);
	}
	
	void OnSubmit()
	{
	}
	void OnInputChange()
	{
	}

//邀请码
	private void RefreshFrame()
	{
		// Nothing changes while wardstatus is 0. Otherwise the confirm button and input are
		// hidden, and useKey is shown in the localized inivteCode format.
		if(ExchangeManager.MyExchangeManager.wardstatus != 0)
		{
			btn_Comfirm.gameObject.SetActive(false);
			ip_TypeTip.gameObject.SetActive(false);
			m_inivtecode.gameObject.SetActive(true);
			m_inivtecode.text = string.Format(Localization.Localize("inivteCode"),ExchangeManager.MyExchangeManager.useKey);
		}
	}
}

/*
 * Runs the guild activity window, a five-tab panel whose Contents pages are shown one at a time by
 * onChange: daily tasks (0), guild activity and sign-in gifts (1), guild boss (2), guild war
 * castles (3) and guild hunting (4). Start wires the buttons to handlers and subscribes to
 * GuildManager, GuildPKManager and Hero events, and OnDestroy unsubscribes the same ones. Most
 * handlers check state kept by those managers and GuildActivityMamage, then show a confirmation or
 * a floating message, or send a request through the managers or NetLogic. Manager events and
 * public methods such as RefreshFrame, SetSignGiftState and ShowGuldWarGift redraw a tab from that
 * shared state. Two repeating 1-second invokes drive the boss and hunting countdowns by
 * decrementing the managers' counters directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Lite.Guild;
using Photon;
public class GuildActivityFrame : IFrame
{
	#region 直接绑定

	//分页按钮
	public UIEventListener btn_DailyTasks;
	public UIEventListener btn_GuildActive;
	public UIEventListener btn_GuildBoss;
	public UIEventListener btn_GuildWar;
	public UIEventListener btn_GuildHunting;
	/// <summary>
	/// Tab highlight sprites, paired by index with Contents; onChange needs Contents to have at
	/// least as many entries as this array.
	/// </summary>
	public UISprite[] spr_btnMenus;
	public GameObject[] Contents;

	public static GuildActivityFrame Instance;

	//每日任务
	public UIEventListener btn_Get;
	public UIEventListener btn_Complete;
	public UIEventListener btn_CompleteRings;
	public UILabel lb_btn_CompleteRings_title;
	public UIEventListener btn_Up;
	public UILabel lab_TaskRingNum;
	public UILabel lab_NeedGemNum;
	/// <summary>
	/// The four slots of the all-rings gift, filled once in Start. TotalItems and TotalItemNum are
	/// paired with these by index.
	/// </summary>
	public UISprite[] TotalGifts;
	public UIEventListener[] TotalItems;
	public UILabel[] TotalItemNum;
	/// <summary>
	/// The four slots of the current reward level's gift, refilled by RefreshFrame. CurrItems and
	/// CurrItemNum are paired with these by index.
	/// </summary>
	public UISprite[] CurrGifts;
	public UIEventListener[] CurrItems;
	public UILabel[] CurrItemNum;
	/// <summary>
	/// Reward-level stars. RefreshFrame shows the first m_RewardLevel of them, or at least one, so
	/// the array needs as many entries as the highest reward level.
	/// </summary>
	public UISprite[] stars;
	public GameObject right_Buttom;
	
	//功勋商店
	public UIEventListener btn_MeritExchange;
	//说明
	public UIEventListener btn_instructions;

	//帅令相关
	public Transform ringnumgroup;
	public GameObject rightcontainer;
	public UILabel lb_missionDes;
	public UILabel lb_missionCondition;
	public UIEventListener btn_forwardtask;
	public UILabel lb_currentringtitle;
	public UISprite sp_currentmissionState;


	//公会boss相关
	private int m_Index = -1;
	public GuildBossItem[] m_GuildBossItems;
	public UIEventListener btn_Open;
	public UIEventListener btn_GetGift;
	public UIEventListener btn_Go;
	public UISprite spr_CostIcon;
	public UILabel lb_CountdownTitle;
	public UILabel lb_Countdown;
	public UILabel lb_Ranking;
	public UILabel lb_CostGold;
	public UILabel lb_btn_open;
	public UILabel lb_Reamke;
	public UILabel lb_GuildGold;
	
	//狩猎相关
	public UIEventListener btn_hunting;
	public UIEventListener btn_rule;
	public Transform monsterPostion;
	/// <summary>
	/// Static, so the spawned hunting monster is shared by every instance of this frame.
	/// ShowMonsterModel destroys the model it holds before a new one replaces it.
	/// </summary>
	private static GameObject go_IndexMonster;
	private static GameObject go_IIndexCurrentMonster;

	public UILocalize loc_monsterLV;
	public UILocalize loc_leftTimes;
	public UILocalize loc_huntingDes;
	public UILabel lb_huntingLeftSecond;
	public UILabel lb_huntingLeftSecondTitle;
	public UILabel lb_hunting;
	public UISprite[] itemIcons;
	public UIEventListener[] itemBtns;
	/// <summary>
	/// Local scale given to the spawned hunting monster model under monsterPostion.
	/// </summary>
	public Vector3 vc_MonsterScale = new Vector3(50, 50, 50);
	
	
	public UIEventListener Btn_GetReward;
	
	public UIEventListener Btn_GetRank;
	
	public UILocalize loc_reward;
	
	//每日任务 活跃度相关
	public UIComplexLabel lab_CentralTaskRemake;
	public UILabel lab_CentralTaskRemake2;
	public UILabel lab_CentralTaskRemake3;
	public UILabel lab_CompleteAllMissionTitle;	//已经完成
	public UILabel lab_GetBtnTitle;
	public UILocalize loc_GuildActiveNum;
	public UILocalize loc_myActiveNum;
	public UILocalize loc_HistoryActiveNum;
	public UISprite sp_ActiveGiftSub;
	public UILabel lab_SignNum;
	/// <summary>
	/// Sign-in gift items. InitGuildActive reads their gift ids and thresholds from the
	/// GuildSignGift define; SetSignGiftState and SetGiftState toggle their buttons.
	/// </summary>
	public UIGuildActiveGiftItem[] signItems;
	/// <summary>
	/// Activity-value gift items, set up the same way from the GuildActivityGift define.
	/// SetGiftState reads the first three entries of both arrays.
	/// </summary>
	public UIGuildActiveGiftItem[] activeItems;
	public UIEventListener Btn_getGift;
	public UISprite sp_btn_get;
	public UILabel lab_btnGet;
	public UILabel lab_Sign_title;

	//tabButton
	public UISprite spr_sub;
	public UISprite spr_sub2;

	public UILabel lab_Gold; //金币
	public UILabel lab_Gem;  //钻石
	public UILabel lab_Cont; //贡献度

	#endregion

	void Awake()
	{
		// Instance is set before anything else so that OnActive and outside callers can reach this
		// frame.
		Instance = this;
		// Each array holds one callback per gift slot, and the array index matches the slot index.
		// SetItemInfo, SetCurrItemInfo and SetHuntingItemInfo pick callbacks by that index, so an
		// icon loaded later lands in the right sprite.
		this.IconSet = new IconSet.AtlasLoaded[] { OnIconLoaded0, OnIconLoaded1, OnIconLoaded2, OnIconLoaded3 };
		CurrIconSet = new IconSet.AtlasLoaded[] { OnCurrIconLoaded0, OnCurrIconLoaded1, OnCurrIconLoaded2, OnCurrIconLoaded3 };
		load = new IconSet.AtlasLoaded[] { OnIconLoaded01, OnIconLoaded02, OnIconLoaded03 };
		// TotalRingsNum is the ring count used for the "current/total" label and for the all-rings
		// gem cost in RefreshFrame.
		TotalRingsNum = int.Parse(GuildActivityMamage.Instance.GetTaskTotalRings().ToString());
	}

	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		// The Instance check skips the refresh when the frame is activated before Awake has run.
		if (active && Instance != null)
		{
			ReSetStarStatus();
			RefreshFrame();
			// Each activation returns to the daily tasks tab.
			onChange(0);
			Refresh_Gold_Gem_Cont();
			// The boss countdown labels stay hidden until the next UpdateCDTime tick finds a
			// running countdown and shows them.
			lb_Countdown.gameObject.SetActive(false);
			lb_CountdownTitle.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the current tab index, shows only that tab's highlight and content page, and updates
	/// the sign-in and activity counters. An index outside the arrays hides every page.
	/// </summary>
	public void onChange(int m_Index)
	{
		// The parameter hides the field of the same name, so this keyword is needed to store the
		// new tab index.
		this.m_Index = m_Index;
		for (int i = 0; i < spr_btnMenus.Length; i++)
		{
			spr_btnMenus[i].gameObject.SetActive(i == m_Index);
			Contents[i].gameObject.SetActive(i == m_Index);
		}
		// The sign and activity labels are refreshed on every tab switch, whichever tab is picked.
		RefReshSignState();
	}

	private void OnClickBtnDailyTasks(GameObject go)
	{
		// Every tab handler returns early when its tab is already showing, so clicking it again
		// sends no new request.
		if (m_Index == 0)
		{
			return;
		}
		onChange(0);
	}

	private void OnClickBtnGuildActive(GameObject go)
	{
		if (m_Index == 1)
		{
			return;
		}
		// This handler does not call onChange. It sends the sign-state and activity-gift requests
		// and, when the network check passes, invokes the onShaLou callback with true if one is
		// registered.
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.GetGuildIsSign();
			NetLogic.Instance.GetGuildActiveGift();
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
		}
	}

	private void OnClickBtnGuildBoss(GameObject go)
	{
		if (m_Index == 2)
		{
			return;
		}
		onChange(2);
		// The tab switches at once, and the boss page is filled later by InitGuildBoss when
		// GuildManager raises onOpenGuildBossFrame or onRefreshGuildBossFrame.
		GuildManager.Instance.ApplyOpenGuildBoss();
	}

	private void OnClickBtnGuildWar(GameObject go)
	{
		if (m_Index == 3)
		{
			return;
		}
		// The war tab is only selected later, in OnOpenGuildCastleFrame, when GuildPKManager
		// raises onOpenGuildCastleFrame.
		GuildPKManager.MyManager.ApplyOpenGuildCastleUI();
	}

	private void OnClickBtnGuildHuntingGround(GameObject go)
	{
		if (m_Index == 4)
		{
			return;
		}
		// The request goes out before the switch; onOpenGuildHuntingFrame later reruns
		// InitGuildHuntingMonster with the new data.
		GuildManager.Instance.ApplyOpenGuildHuntingGround();
		onChange(4);
	}
	
	protected override void Start()
	{
		// A define value of -1 means no gift is set up, so the all-rings gift slots stay as they
		// are. An award id of 0 in any of the four slots leaves that slot untouched.
		if ((int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildGiftID) != -1)
		{
			int giftID = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildGiftID);
			if (GiftConfig.dic.ContainsKey(giftID))
			{
				GiftConfig giftcfg = GiftConfig.dic[giftID];
				if (giftcfg.AwardID1[0] != 0)
				{
					TotalItemNum[0].text = giftcfg.AwardNum1.ToString();
					SetItemInfo(giftcfg.AwardID1[0], 0);
										
				}
				
				if (giftcfg.AwardID2[0] != 0)
				{
					TotalItemNum[1].text = giftcfg.AwardNum2.ToString();
					SetItemInfo(giftcfg.AwardID2[0], 1);
					
				}
				
				if (giftcfg.AwardID3[0] != 0)
				{
					TotalItemNum[2].text = giftcfg.AwardNum3.ToString();
					SetItemInfo(giftcfg.AwardID3[0], 2);
					
				}
				
				if (giftcfg.AwardID4[0] != 0)
				{
					TotalItemNum[3].text = giftcfg.AwardNum4.ToString();
					// The fourth slot passes AwardID4's item for its icon and tooltip, and
					// its count comes from AwardNum4.
					SetItemInfo(giftcfg.AwardID4[0], 3);
					
				}
			}
		}
		//狩猎奖品
		if ((int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildMonsterUIIconID) != -1)
		{
			// Hunting rewards show only icons and tooltips and no counts, and only three slots
			// exist here, one for each entry of load.
			int giftID = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildMonsterUIIconID);
			if (GiftConfig.dic.ContainsKey(giftID))
			{
				GiftConfig giftcfg = GiftConfig.dic[giftID];
				if (giftcfg.AwardID1[0] != 0)
				{
					SetHuntingItemInfo(giftcfg.AwardID1[0], 0);
				}
				if (giftcfg.AwardID2[0] != 0)
				{
					SetHuntingItemInfo(giftcfg.AwardID2[0], 1);
				}
				if (giftcfg.AwardID3[0] != 0)
				{
					SetHuntingItemInfo(giftcfg.AwardID3[0], 2);
				}
			}
		}
				
		// Every handler is added once, here. The subscriptions to manager and Hero events below
		// are matched by removals in OnDestroy, so any event added here needs a removal there.
		btn_Complete.onClick += OnClickBtnComplete;

		btn_Get.onClick += OnClickBtnGet;

		btn_Up.onClick += OnClickBtnUp;



		btn_CompleteRings.onClick += OnClickBtnCompleteCurrMission;

		btn_DailyTasks.onClick += OnClickBtnDailyTasks;

		btn_GuildActive.onClick += OnClickBtnGuildActive;

		Btn_getGift.onClick += OnClickBtnGetActivityGift;
		
		btn_GuildBoss.onClick += OnClickBtnGuildBoss;
		btn_GuildWar.onClick += OnClickBtnGuildWar; 
		btn_GuildHunting.onClick += OnClickBtnGuildHuntingGround;
		btn_hunting.onClick += OnClickBtnHunting;
		btn_rule.onClick += OnClickBtnRule;


		btn_forwardtask.onClick += ForwardTask;
		// Filling the tabs needs the manager and config data to exist by the time Start runs. The
		// boss and hunting pages are filled here and again whenever their manager events fire.
		onChange(0);
		Refresh_Gold_Gem_Cont();
        InitGuildActive();
		InitGuildBoss();
		
		InitGuildHuntingMonster();
		
		// Both countdowns start at once (delay 0) and tick every second. Because they are called
		// by name, renaming UpdateCDTime or UpdateHuntingTime stops them with no compile error.
		InvokeRepeating("UpdateCDTime",0,1);
		InvokeRepeating("UpdateHuntingTime",0,1);
		btn_GetGift.onClick += OnClickBtnGetGift;
		btn_Open.onClick += OnClickBtnOpen;
		btn_Go.onClick += OnClickBtnGo;
		GuildManager.Instance.onOpenGuildBossFrame += InitGuildBoss;
		GuildManager.Instance.onRefreshGuildBossFrame += InitGuildBoss;
		GuildManager.Instance.onRefreshRollResult += RefreshLotteryResult;		
		GuildManager.Instance.onRefreshGuildBossGift += InitGuildBossItem; 
		GuildManager.Instance.onOpenGuildHuntingFrame +=InitGuildHuntingMonster;
		GuildPKManager.MyManager.onOpenGuildCastleFrame += OnOpenGuildCastleFrame;

		//属性监听
		Hero.onAttrDataChanged +=	OnAttrDataChanged;


		// Guild war buttons. Their fields are declared further down in the guild war region.
		btn_War.onClick += OnClickBtnWar; 
		btn_Detail.onClick += OnClickBtnDetail;
		btn_SeasonAwards.onClick += OnClickBtnSeasonAward; 
		btn_GetDayReward.onClick += OnClickBtnGetDayReward;
		GuildPKDayGiftIcon.onClick += OnClickGuildPKDayGiftIcon;

		btn_MeritExchange.onClick += OnClickBtnMeritExchange;
		btn_instructions.onClick += OnClickBtnInstructions;



#region 工会狩猎

		Btn_GetReward.onClick += OnClickBtnReward;
		
		Btn_GetRank.onClick += OnClickBtnGetRank;

		
#endregion

#region 工会战


		btn_help.onClick += delegate(GameObject go){ CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUILD_WAR_FRAME,null); };
		
		btn_defendchallenge.onClick += OnDefendOrFight;
		// Assigned with = rather than +=, so any handler set earlier on this listener is replaced
		// by OnObatinReward.
		btn_ObtainWard.onClick = OnObatinReward;
		
#endregion
	}
	
	#region 功能相关
	
	//狩猎
	private void OnIconLoaded01(UIAtlas atlas, string spriteName)
	{
		// Atlas callbacks for the three hunting reward icons, created in Awake as the load array.
		// The sprite name is already set when the lookup starts, so only the atlas is assigned
		// here.
		this.itemIcons[0].atlas = atlas;
	}
	private void OnIconLoaded02(UIAtlas atlas, string spriteName)
	{
		this.itemIcons[1].atlas = atlas;
	}
	private void OnIconLoaded03(UIAtlas atlas, string spriteName)
	{
		this.itemIcons[2].atlas = atlas;
	}
	private IconSet.AtlasLoaded[] load;
	/// <summary>
	/// Adds a tooltip handler to one hunting reward slot and starts loading its icon. The delegate
	/// captures itemID, so each slot keeps showing its own item's description.
	/// </summary>
	private void SetHuntingItemInfo(int itemID, int m_Index)
	{
		this.itemBtns[m_Index].onClick += delegate(GameObject go)
		{
			string Des = GuildActivityMamage.Instance.GetGuildTaskGiftDesc(itemID);
			if (!string.IsNullOrEmpty(Des))
			{
				ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(Des));
			}
		};
		
		string icon = GuildActivityMamage.Instance.GetGuildTaskGiftIcon(itemID);
		// Clearing the sprite name first makes the comparison below true for any non-empty icon,
		// so the atlas lookup runs on every call. For an empty icon name the slot is simply left
		// blank.
		this.itemIcons[m_Index].spriteName = string.Empty;
		if (icon != this.itemIcons[m_Index].spriteName)
		{
			this.itemIcons[m_Index].spriteName = icon;
			// The atlas arrives through load[m_Index], which sets the atlas on the matching
			// itemIcons entry.
			GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, load[m_Index]);
		}
	}
	/// <summary>
	/// Redraws the hunting tab from GuildManager state: the hunt button, the countdown or
	/// remaining-tries label, the reward button, the monster level text, and a freshly spawned
	/// monster model.
	/// </summary>
	private void InitGuildHuntingMonster()
	{
		if (GuildManager.Instance.isGuildHuntingOpend)
		{
			// Open with no tries and no seconds left: the button is grayed and reads "hasHunted",
			// and both the countdown and the try count are hidden.
			if (GuildManager.Instance.leftHuntingTimes <= 0 && GuildManager.Instance.huntingMonsterLeftSeconds <= 0)
			{
				lb_hunting.text = Localization.Localize("hasHunted");
				NGUITools.GrayGameObject(btn_hunting.gameObject,true);
				lb_huntingLeftSecond.gameObject.SetActive(false);
				lb_huntingLeftSecondTitle.gameObject.SetActive(false);
				loc_leftTimes.gameObject.SetActive(false);
			}
			else
			{
				lb_hunting.text = Localization.Localize("hunting");
				NGUITools.GrayGameObject(btn_hunting.gameObject,false);
				// Open with no tries left but seconds still running: the countdown is shown in
				// place of the try count. When tries remain, the try count is shown instead.
				if (GuildManager.Instance.leftHuntingTimes <= 0 && GuildManager.Instance.huntingMonsterLeftSeconds > 0)
				{
					lb_huntingLeftSecond.gameObject.SetActive(true);
					lb_huntingLeftSecondTitle.gameObject.SetActive(true);
					loc_leftTimes.gameObject.SetActive(false);
			}
				if (GuildManager.Instance.leftHuntingTimes > 0)
				{
					lb_huntingLeftSecond.gameObject.SetActive(false);
					lb_huntingLeftSecondTitle.gameObject.SetActive(false);
					loc_leftTimes.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			// Closed: the button is always grayed. Only when both counters are exactly zero does
			// the try count get shown and the countdown hidden; any other closed state leaves
			// those labels as they were.
			if (GuildManager.Instance.leftHuntingTimes==0&&GuildManager.Instance.huntingMonsterLeftSeconds == 0)
			{
				lb_huntingLeftSecond.gameObject.SetActive(false);
				lb_huntingLeftSecondTitle.gameObject.SetActive(false);
				loc_leftTimes.gameObject.SetActive(true);
			}
			lb_hunting.text = Localization.Localize("hunting");
			NGUITools.GrayGameObject(btn_hunting.gameObject,true);
		}
		
		// CanGetGuildMonsterReward works as a three-state flag: 1 claimable (enabled), 0 not yet
		// earned (grayed, collider off), 2 already claimed (grayed, labelled "Obtained"). Any
		// other value leaves the button unchanged.
		if (GuildManager.Instance.CanGetGuildMonsterReward == 1)
		{
			NGUITools.GrayGameObject(Btn_GetReward.gameObject,false);
			Btn_GetReward.GetComponent<BoxCollider2D>().enabled = true;
			loc_reward.Key = "GuildMonsterReward";
		}
		else if (GuildManager.Instance.CanGetGuildMonsterReward == 0)
		{
			NGUITools.GrayGameObject(Btn_GetReward.gameObject,true);
			Btn_GetReward.GetComponent<BoxCollider2D>().enabled = false;
			loc_reward.Key = "GuildMonsterReward";
		}else if (GuildManager.Instance.CanGetGuildMonsterReward == 2)
		{
			NGUITools.GrayGameObject(Btn_GetReward.gameObject,true);
			Btn_GetReward.GetComponent<BoxCollider2D>().enabled = false;
			loc_reward.Key = "Obtained";
		}
		
		loc_monsterLV.RepacleText = new string[]{GuildManager.Instance.monsterCurLevel.ToString()};
		loc_monsterLV.Key = "MonsterCurrentLevel";
		
		loc_leftTimes.RepacleText = new string[]{GuildManager.Instance.leftHuntingTimes.ToString()};
		loc_leftTimes.Key = "GuildCombatTime";
		
		loc_huntingDes.Key = "HuntingDes";
		
		// A new model is spawned on every refresh, and ShowMonsterModel destroys the one shown
		// before it.
		ShowMonsterModel(ref go_IndexMonster, ref go_IIndexCurrentMonster, monsterPostion,"Bgedeng_praf");
	}
	
	/// <summary>
	/// Checks the hunt state before sending the enter request. While hunting is closed it only
	/// shows a message: not-open if tries remain, used-up if exactly zero. While open it refuses
	/// only when tries are zero and no seconds remain.
	/// </summary>
	private void OnClickBtnHunting(GameObject go)
	{
		if (!GuildManager.Instance.isGuildHuntingOpend)
		{
			if (GuildManager.Instance.leftHuntingTimes > 0)
			{
				UIFontEffectManager.AddFontEffect("GuildHuntingNotOpen");
				return;
			}
			else if (GuildManager.Instance.leftHuntingTimes == 0)
			{
				UIFontEffectManager.AddFontEffect("HuntingTimesUseUp");
				return;
			}
		}
		else
		{
			if (GuildManager.Instance.leftHuntingTimes == 0&&GuildManager.Instance.huntingMonsterLeftSeconds <= 0)
			{
				UIFontEffectManager.AddFontEffect("HuntingTimesUseUp");
				return;
			}
			GuildManager.Instance.ApplyEnterGuildHunting();
		}

	}
	
	private void OnClickBtnRule(GameObject go)
	{
		// Opens the shared description frame. The callback runs once the frame is shown and
		// switches it to the hunting rules.
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PET_INHERIT_DESC_FRAME,onshowHuntingInstructions);
		
	}
	private void onshowHuntingInstructions()
    {
    	// The same frame also serves the daily-task instructions, so each callback sets all three
    	// of its parts and turns on only the one it needs.
    	PetInheritDescFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_INHERIT_DESC_FRAME) as PetInheritDescFrame;
    	frame.baseObj.SetActive(false);
    	frame.huntingRule.SetActive(true);
    	frame.desObj.SetActive(false);
    }
	
	/// <summary>
	/// Runs every second. While hunting is open and no tries remain, it counts
	/// huntingMonsterLeftSeconds down and shows the countdown. Nothing happens while hunting is
	/// closed.
	/// </summary>
	private void UpdateHuntingTime()
	{
		float  monsterLeftSecond = GuildManager.Instance.huntingMonsterLeftSeconds;
		float  monsterLeftTime = GuildManager.Instance.leftHuntingTimes;
		bool   IsGuildHuntingOpened = GuildManager.Instance.isGuildHuntingOpend;
		
		float  huntingTime = 0;
		
		if(IsGuildHuntingOpened)
		{
			// With tries left the countdown is hidden and the button enabled, and the seconds
			// counter is not decremented on this tick.
			if (monsterLeftTime > 0)
			{
				lb_huntingLeftSecond.gameObject.SetActive(false);
				lb_huntingLeftSecondTitle.gameObject.SetActive(false);
				
				loc_leftTimes.gameObject.SetActive(true);
				
				NGUITools.GrayGameObject(btn_hunting.gameObject,false);
				
				return;
			}
			else
			{
				if (monsterLeftSecond > 0)
				{
					huntingTime = monsterLeftSecond;
					// The manager's counter is decremented here, but the label shows the value
					// read before that, so 125 seconds is shown as 02:05 and the next tick shows
					// 02:04.
					GuildManager.Instance.huntingMonsterLeftSeconds -= 1;
				}
				else if(monsterLeftSecond == 0)
				{
					lb_huntingLeftSecond.gameObject.SetActive(false);
					lb_huntingLeftSecondTitle.gameObject.SetActive(false);
					loc_leftTimes.gameObject.SetActive(true);
					NGUITools.GrayGameObject(btn_hunting.gameObject,true);
					
					GuildManager.Instance.huntingMonsterLeftSeconds -= 1;
				}
				if (huntingTime > 0) 
				{
					lb_huntingLeftSecond.gameObject.SetActive(true);
					lb_huntingLeftSecondTitle.gameObject.SetActive(true);
					loc_leftTimes.gameObject.SetActive(false);
					TimeSpan ts = new TimeSpan(0, 0, (int)huntingTime);
					lb_huntingLeftSecondTitle.text = Localization.Localize("EnterLeftSecond");
					// The TimeSpan string (for example "00:02:05") is parsed as a DateTime and
					// printed as "mm:ss", so only minutes and seconds appear.
					lb_huntingLeftSecond.text = System.Convert.ToDateTime(ts.ToString()).ToString("mm:ss");
					
					NGUITools.GrayGameObject(btn_hunting.gameObject,false);
				}
			}
		}
	}
	
	
	
	private void OnObatinReward(GameObject go)
	{
		GuildPKManager.MyManager.ApplyGetReward();
	}
	
	/// <summary>
	/// Claims the hunting reward only when the flag is 1, and greys the button and sets "Obtained"
	/// at once, without waiting for any reply. The CostMoneyAndOther arguments here end in 15,
	/// where the activity gift uses 12 and the guild war daily reward uses 13.
	/// </summary>
	private void OnClickBtnReward(GameObject go)
	{
		if (GuildManager.Instance.CanGetGuildMonsterReward == 1)
		{
			NetLogic.Instance.CostMoneyAndOther(14,0,15,null);
			Btn_GetReward.GetComponent<BoxCollider2D>().enabled = false;
			NGUITools.GrayGameObject(Btn_GetReward.gameObject,true);
			loc_reward.Key = "Obtained";
		}else if (GuildManager.Instance.CanGetGuildMonsterReward == 0)
		{
			UIFontEffectManager.AddFontEffect("CanNotGetGuildMonsterReward");
		}else if (GuildManager.Instance.CanGetGuildMonsterReward == 2)
		{
			UIFontEffectManager.AddFontEffect("hasGetGuildMonsterReward");
		}
	}
	
	private void OnClickBtnGetRank(GameObject go)
	{
		NetLogic.Instance.GetGuildMonsterRank();
		
	}
	private void OnDefendOrFight(GameObject go)
	{
		GuildPKManager.MyManager.ApplyOpenGuildCastle();
	}
	
	/// <summary>
	/// Handles a click on the selected castle before the guardian list is known. For the player's
	/// own guild, officers (m_duty above 0) get the defender window outside war time. For another
	/// guild during war time, an unoccupied castle either opens the boss copy (no owner, id -1) or
	/// requests the guardian list. guildCastleTemp must already be set by ResetGuildWarFrameBottom.
	/// </summary>
	public void ProcessWarIsOpenFirst()
	{
		//公会属性
		//是否是自己的公会
		if (guildCastleTemp.m_nGuildID == Hero.MyHero.RoleLoginData.guildID)
		{
			if (GuildPKManager.MyManager.ReachWarTime)
			{
				UIFontEffectManager.AddFontEffect("CantChangeCastle");
			}
			else
			{
				// A player missing from the member list (myguildmemberinfo null) gets no window
				// and no message.
				if (myguildmemberinfo != null)
				{
					
					if (myguildmemberinfo.m_duty > 0)
					{
						ShowDefendOrFightWindow(true);
					}
					else
					{
						UIFontEffectManager.AddFontEffect("DisAllowedSetDefend");
					}
				}
			}

		}
		else
		{//不是自己的公会
			
			
			//没到攻击时间：出现无法打
			if (GuildPKManager.MyManager.ReachWarTime)
			{
				// Only CastleStatus 0 (open) and 1 (occupied) are handled; any other status does
				// nothing.
				if (GuildPKManager.MyManager.CastleStatus == 0)//没有占领事情
				{
					if (guildCastleTemp.m_nGuildID == -1)//当前是自由帮会
					{
						EnterGuildWarBossCopy();
					}
					else
					{
						GuildPKManager.MyManager.ApplyGetGuardianList();
					}
				}
				else if (GuildPKManager.MyManager.CastleStatus == 1)
				{
					UIFontEffectManager.AddFontEffect("CastleHadOccupied");
				}
			}
			else
			{
				UIFontEffectManager.AddFontEffect("CantFightCastle");
			}
		}
	}
	/// <summary>
	/// Same checks as ProcessWarIsOpenFirst, but reads the guardian list in m_GuardianInfo rather
	/// than requesting it. An empty list or an ownerless castle opens the boss copy; if every
	/// guardian is defeated the player goes straight to the boss; otherwise the challenge window
	/// opens.
	/// </summary>
	public void ProcessWarIsOpenSecond()
	{
		//公会属性
		//是否是自己的公会
		if (guildCastleTemp.m_nGuildID == Hero.MyHero.RoleLoginData.guildID)
		{
			if (GuildPKManager.MyManager.ReachWarTime)
			{
				UIFontEffectManager.AddFontEffect("CantChangeCastle");
			}
			else
			{
				if (myguildmemberinfo != null)
				{
					
					if (myguildmemberinfo.m_duty > 0)
					{
						ShowDefendOrFightWindow(true);
					}
					else
					{
						UIFontEffectManager.AddFontEffect("DisAllowedSetDefend");
					}
				}
			}
			
		}
		else
		{//不是自己的公会
			
			
			//没到攻击时间：出现无法打
			if (GuildPKManager.MyManager.ReachWarTime)
			{
				if (GuildPKManager.MyManager.CastleStatus == 0)//没有占领事情
				{
					if (guildCastleTemp.m_nGuildID == -1 || GuildPKManager.MyManager.m_GuardianInfo.Count == 0)//当前是自由帮会
					{
						EnterGuildWarBossCopy();
					}
					else
					{
						// IsAllDie also returns true for an empty list, but that case has already
						// been caught by the Count check above.
						if (IsAllDie())
						{
							DirectEnterBoss();
						}
						else
						{
							ShowDefendOrFightWindow(false);
						}
					}
				}
				else if (GuildPKManager.MyManager.CastleStatus == 1)
				{
					UIFontEffectManager.AddFontEffect("CastleHadOccupied");
				}
				
			}
			else
			{
				UIFontEffectManager.AddFontEffect("CantFightCastle");
			}
		}
	}
	
	/// <summary>
	/// Asks for confirmation with the "WarOnEnterCopyTip" message; EnterGuildWarBossCopy is the
	/// same flow with "OnEnterCopyTip". Both name copy 3202 and both enter through OnEnterBoss.
	/// </summary>
	private void DirectEnterBoss()
	{
		string copyName = CopyManager.MyCopyManager.GetCopyName(3202);
		copyName = Localization.instance.Get(copyName);
		MessageBox.Show("tip", "WarOnEnterCopyTip",new string[]{copyName},null,OnEnterBoss,null,false);
	}
	
	private static bool IsAllDie()
	{
		// True when every guardian has GuardType.Defeated, and true for an empty list.
		return GuildPKManager.MyManager.m_GuardianInfo.All(info => info.status == GuardType.Defeated);
	}
	
	public void EnterGuildWarBossCopy()
	{
		string copyName = CopyManager.MyCopyManager.GetCopyName(3202);
		copyName = Localization.instance.Get(copyName);
		MessageBox.Show("tip", "OnEnterCopyTip",new string[]{copyName},null,OnEnterBoss,null,false);
	}
	
	/// <summary>
	/// MessageBox confirm callback; it ignores its arguments and sends the enter request for the
	/// guild guard room.
	/// </summary>
	void OnEnterBoss(params object[] args)
	{
		WorldBossManager.MyWorldBossManager.ApplyEnterGuildGuardRoom();
	}
	#endregion
	
	
	#region 头部文字区域
	/// <summary>
	/// Fills the gold, gem and contribution labels. Values above 10,000,000 are shown in thousands
	/// with a "K" suffix; for example a contribution of 12,345,678 becomes "12345K", while
	/// 10,000,000 itself is shown in full.
	/// </summary>
	public void Refresh_Gold_Gem_Cont()
	{
		string gem = string.Empty;
		if (Hero.MyHero.Gem > 10000000)
		{
			gem = (Hero.MyHero.Gem / 1000).ToString() + "K";
		}
		else
		{
			gem = Hero.MyHero.Gem.ToString();
		}
		lab_Gem.text = gem;
		
		string gold = string.Empty;
		if (Hero.MyHero.Gold > 10000000)
		{
			gold = (Hero.MyHero.Gold / 1000).ToString() + "K";
		}
		else
		{
			gold = Hero.MyHero.Gold.ToString();
		}
		lab_Gold.text = gold;
		string cont = string.Empty;
		int mycont = GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId);
		if (mycont > 10000000)
		{
			cont = (mycont / 1000).ToString() + "K";
		}
		else
		{
			cont = mycont.ToString();
		}
		lab_Cont.text = cont;
	}
	/// <summary>
	/// Same gem formatting as Refresh_Gold_Gem_Cont, but the label is written only when its text
	/// would change. It runs on Hero gem change events.
	/// </summary>
	private void RefreshGem()
	{
		string gem = string.Empty;
		if (Hero.MyHero.Gem > 10000000)
		{
			gem = (Hero.MyHero.Gem / 1000).ToString() + "K";
		}
		else
		{
			gem = Hero.MyHero.Gem.ToString();
		}
		if (lab_Gem.text != gem)
		{
			lab_Gem.text = gem;
		}
	}
	#endregion
	/// <summary>
	/// Removes the handlers that Start added to the long-lived managers and the static Hero event,
	/// so they no longer call into this frame after it is destroyed.
	/// </summary>
	void OnDestroy()
	{
		GuildManager.Instance.onOpenGuildBossFrame -= InitGuildBoss;
		GuildManager.Instance.onRefreshGuildBossFrame -= InitGuildBoss;
		GuildManager.Instance.onRefreshRollResult -= RefreshLotteryResult;
		GuildManager.Instance.onRefreshGuildBossGift -= InitGuildBossItem;
		GuildManager.Instance.onOpenGuildHuntingFrame -= InitGuildHuntingMonster;
		GuildPKManager.MyManager.onOpenGuildCastleFrame -= OnOpenGuildCastleFrame;
		Hero.onAttrDataChanged -=	OnAttrDataChanged;
	}
	
	#region 子分页切换
	public void OnAttrDataChanged(Hero.E_ATTR_DATA type) 
	{
		
		// Only gem changes are handled, and only while the frame is active; other attributes are
		// updated the next time the frame refreshes.
		if (type == Hero.E_ATTR_DATA.GEM && this.bActive)
		{
			RefreshGem();
		}
	}
	/// <summary>
	/// Sets the daily-reward button and the day activity-gift button. It runs 0.1 s after
	/// RefreshFrame through Invoke, which calls it by name.
	/// </summary>
	public void SetGetBtnStarte()
	{
		// m_IsGetAllReward 2 means already claimed: the button is disabled and labelled
		// "Obtained". With 1 it is enabled and colored; with 0 it is grayed but still clickable,
		// so OnClickBtnGet can show its message.
		if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_IsGetAllReward!=2)
		{
			lab_GetBtnTitle.text = Localization.Localize("Obtain");
			btn_Get.collider2D.enabled = true;
			if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_IsGetAllReward==1)
			{
				NGUITools.GrayGameObject(btn_Get.gameObject, false);
			}
			else
			{
				NGUITools.GrayGameObject(btn_Get.gameObject, true);
			}
		}
		else
		{
			lab_GetBtnTitle.text = Localization.Localize("Obtained");
			btn_Get.collider2D.enabled = false;
			NGUITools.GrayGameObject(btn_Get.gameObject, true);
		}
		// No day gift pending (0): the button is grayed and its sprite alpha set to 0.15. It stays
		// clickable with "Obtain" while yesterday's activity is below the threshold in GameDefine
		// row 84, and is disabled as "Obtained" once the threshold was met.
		if (GuildManager.Instance.GuildInfo.m_isDayActivePointGift == 0)
		{
			NGUITools.GrayGameObject(Btn_getGift.gameObject,true);
			Color btnColor = sp_btn_get.color;
			btnColor.a = 0.15f;
			sp_btn_get.color = btnColor;
			int needActive = (int)GameDefine.dic[84].Num[0];
			if (GuildManager.Instance.GuildInfo.m_yesterdayActivePoint < needActive)
			{
				Btn_getGift.GetComponent<BoxCollider2D>().enabled = true;
				lab_btnGet.text = Localization.Localize("Obtain");
			}else
			{
				Btn_getGift.GetComponent<BoxCollider2D>().enabled = false;
				lab_btnGet.text = Localization.Localize("Obtained");
			}
			
		}else if (GuildManager.Instance.GuildInfo.m_isDayActivePointGift == 1)
		{
			Btn_getGift.GetComponent<BoxCollider2D>().enabled = true;
			NGUITools.GrayGameObject(Btn_getGift.gameObject,false);
			Color btnColor = new Color(255,255,255,255);
			sp_btn_get.color = btnColor;
			lab_btnGet.text = Localization.Localize("Obtain");
		}
	}
	//请求帮会活跃值的礼包
	private void OnClickBtnGetActivityGift(GameObject go)
	{
		// A pending gift is claimed at once: the local gift id and flag are cleared without
		// waiting for a reply, and RefreshActiveGiftState(0) then runs its no-gift branch to set
		// the button.
		if (GuildManager.Instance.GuildInfo.m_isDayActivePointGift == 1)
		{
			NetLogic.Instance.CostMoneyAndOther(14,0,12,null);
			GuildManager.Instance.GuildInfo.m_dayActivePointGiftID = 0;
			GuildManager.Instance.GuildInfo.m_isDayActivePointGift = 0;
			RefreshActiveGiftState(GuildManager.Instance.GuildInfo.m_dayActivePointGiftID);
			lab_btnGet.text = Localization.Localize("Obtained");
			// Tells listeners, such as the tab's marker, that no activity gift is pending any
			// longer.
			if (GuildManager.Instance.onRefreshGuildActiveSub!=null)
			{
				GuildManager.Instance.onRefreshGuildActiveSub(false);
			}
		}
		else
		{
			// The message is formatted with an empty string for its placeholder.
			UIFontEffectManager.AddFontEffect( string.Format(Localization.Localize("NotEnoughActiveValue"),string.Empty));
		}
		
	}
	/// <summary>
	/// Runs the same action as the forward-task button for the current daily mission.
	/// </summary>
	private void OnHyperLink(GameObject go)  //快捷传送完成进度
	{
		ForwardTask(go);
	}
	
	/// <summary>
	/// Redraws the daily tasks tab from GuildActivityMamage.m_GuildActivityInfo. With the daily
	/// reward not yet claimed (0) it shows the current ring, its mission, the reward stars and the
	/// current level's gift; otherwise it shows every ring as done and hides the mission panel.
	/// </summary>
	public void RefreshFrame()
	{
		ReSetStarStatus();
		// Scheduled before the null check, so the button states are set 0.1 s later even when this
		// call returns early.
		Invoke("SetGetBtnStarte",0.1f);
		Refresh_Gold_Gem_Cont();
		if (GuildActivityMamage.Instance.m_GuildActivityInfo == null)
		{
			return;
		}
		
		GuildActivityInfo currInfo = GuildActivityMamage.Instance.m_GuildActivityInfo;
		if (currInfo.m_IsGetAllReward == 0)  //没有领取每日奖励
		{
			rightcontainer.SetActive(true);
			ringnumgroup.localPosition = new Vector3(-200,0,0);
			GuildMission currMissionInfo = null;
			// An unknown mission id stops the refresh here, after the container and ring group
			// have already been moved and shown.
			if (!GuildMission.dic.TryGetValue(currInfo.m_MissionID, out currMissionInfo))
				return;
			CurrRingsNum = currInfo.m_MissionStep;
			lab_CompleteAllMissionTitle.gameObject.SetActive(false);
			lab_CentralTaskRemake.gameObject.SetActive(false);
			lab_CentralTaskRemake2.gameObject.SetActive(false);
			lab_CentralTaskRemake3.gameObject.SetActive(false);
			btn_forwardtask.gameObject.SetActive(true);
			lb_currentringtitle.text = Localization.Localize("currentrings");
			lab_TaskRingNum.text = CurrRingsNum.ToString() + "/" + TotalRingsNum.ToString();
			lb_missionDes.text = Localization.Localize(currMissionInfo.Description[0]);
			right_Buttom.SetActive(true);
			btn_Complete.collider2D.enabled = true;
			NGUITools.GrayGameObject(btn_Complete.gameObject, false);
			if ((int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildTaskNeedGem, 2) != -1)
			{
				// Gem cost to finish all remaining rings, with the current ring counted: (total
				// rings - current ring + 1) x coefficient 2. With 10 rings, ring 3 and a
				// coefficient of 20, that is (10 - 3 + 1) x 20 = 160. OnClickBtnComplete shows
				// this text in its confirmation.
				lab_NeedGemNum.text = ((GuildActivityMamage.Instance.GetTaskTotalRings() - CurrRingsNum+1) * (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildTaskNeedGem, 2)).ToString();
			}
			// A reward level of 0 is shown as 1, so at least one star is visible; the stars were
			// all hidden by ReSetStarStatus first. A z of -20 is set on each shown star.
			int rewardLv = currInfo.m_RewardLevel ==0?1:currInfo.m_RewardLevel;
			for (int i = 0; i < rewardLv; i++)
			{
				stars[i].gameObject.SetActive(true);
				stars[i].transform.localPosition = new Vector3(stars[i].transform.localPosition.x, stars[i].transform.localPosition.y, -20);
			}
			
			// m_MissionWardStatus 0 means the current ring is not finished: its condition, the
			// forward button and a wide "button10" complete button are shown. Otherwise the
			// condition reads "Finished" in green and a narrower "button05" button offers the
			// ring's gift.
			if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_MissionWardStatus == 0)
			{
				lb_missionCondition.color = Color.white;
				lb_missionCondition.text = Localization.Localize(currMissionInfo.Description[1]);
				btn_forwardtask.gameObject.SetActive(true);
				lb_btn_CompleteRings_title.text = Localization.Localize("CompleteRings");
				sp_currentmissionState.transform.localScale = new Vector3(160,48,0);
				sp_currentmissionState.spriteName = "button10";
			}
			else
			{
				lb_missionCondition.text = Localization.Localize("Finished");
				Color m_color ;
				m_color = Color.green;
				lb_missionCondition.color = m_color;
				btn_forwardtask.gameObject.SetActive(false);
				lb_btn_CompleteRings_title.text = Localization.Localize("obtainGift");
				sp_currentmissionState.transform.localScale = new Vector3(120,48,0);
				sp_currentmissionState.spriteName = "button05";
			}
			
			
			//新规则等级领奖
			if ((int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildGiftID,rewardLv) != -1)
			{
				// The gift shown depends on the reward level: coefficient number rewardLv of the
				// GuildGiftID define. A slot with award id 0 is cleared of atlas, sprite and
				// count, so slots from a larger earlier gift do not linger.
				int giftID = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildGiftID, rewardLv);
				if (GiftConfig.dic.ContainsKey(giftID))
				{
					GiftConfig giftcfg = GiftConfig.dic[giftID];
					if (giftcfg.AwardID1[0] != 0)
					{
						CurrItemNum[0].text = giftcfg.AwardNum1.ToString();
						SetCurrItemInfo(giftcfg.AwardID1[0], 0);
					}
					else
					{
						CurrGifts[0].atlas = null;
						CurrGifts[0].spriteName = string.Empty;
						CurrItemNum[0].text = string.Empty;
					}
					
					if (giftcfg.AwardID2[0] != 0)
					{
						CurrItemNum[1].text = giftcfg.AwardNum2.ToString();
						SetCurrItemInfo(giftcfg.AwardID2[0], 1);
					}
					else
					{
						CurrGifts[1].atlas = null;
						CurrGifts[1].spriteName = string.Empty;
						CurrItemNum[1].text = string.Empty;
					}
					
					if (giftcfg.AwardID3[0] != 0)
					{
						CurrItemNum[2].text = giftcfg.AwardNum3.ToString();
						SetCurrItemInfo(giftcfg.AwardID3[0], 2);
					}
					else
					{
						CurrGifts[2].atlas = null;
						CurrGifts[2].spriteName = string.Empty;
						CurrItemNum[2].text = string.Empty;
					}
					
					if (giftcfg.AwardID4[0] != 0)
					{
						CurrItemNum[3].text = giftcfg.AwardNum4.ToString();
						SetCurrItemInfo(giftcfg.AwardID4[0], 3);
					}
					else
					{
						CurrGifts[3].atlas = null;
						CurrGifts[3].spriteName = string.Empty;
						CurrItemNum[3].text = string.Empty;
					}
				}
			}
		}
		else  //奖励已经领取
		{
			lab_CompleteAllMissionTitle.gameObject.SetActive(true);
			lab_CentralTaskRemake.gameObject.SetActive(false);
			lab_CentralTaskRemake2.gameObject.SetActive(false);
			lab_CentralTaskRemake3.gameObject.SetActive(false);
			btn_forwardtask.gameObject.SetActive(false);
			lab_NeedGemNum.text = string.Empty;
			right_Buttom.SetActive(false);
			// With the daily reward claimed, the counter shows total/total and the ring group
			// moves down to take the place of the hidden mission panel.
			lab_TaskRingNum.text = TotalRingsNum.ToString() + "/" + TotalRingsNum.ToString();
			btn_Complete.collider2D.enabled = false;
			NGUITools.GrayGameObject(btn_Complete.gameObject, true);
			
			rightcontainer.SetActive(false);
			ringnumgroup.localPosition = new Vector3(-200,-180,0);
			lb_currentringtitle.text = Localization.Localize("Finished");
		}
	}
	
	private void ReSetStarStatus()
	{
		foreach (var item in stars)
		{
			item.gameObject.SetActive(false);
		}
	}
	
	
	
	private void OnClickBtnMeritExchange(GameObject go)
    {
    	// npcId must be set before LoadSellItem, which filters the store rows by it. The merit
    	// shop reads the rows of NPC 10004.
    	npcId = 10004;
    	LoadSellItem();
    	CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
    	// The package frame is shown first, then the store; the store's items are filled in
    	// OnStoreOpenCallBack once it is shown.
    	CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STORE_FRAME, OnStoreOpenCallBack);
    }
    
    private void OnStoreOpenCallBack()
    {
    	StoreFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STORE_FRAME) as StoreFrame;
    	// The store opens with page 0, empty if LoadSellItem found no entries for page 0.
    	List<SellItem> items;
    	if (!SellList.TryGetValue(0, out items))
    		items = new List<SellItem>();
    	if(frame!=null)
    	frame.UpdateItems(items, StoreFrame.STORE_TYPE.MY_LEVEL, npcId);
    }
    
    private void OnClickBtnInstructions(GameObject go)
    {
    	CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PET_INHERIT_DESC_FRAME,onshowInstructions);
    }
    /// <summary>
    /// Switches the shared description frame to the general description part, the opposite of
    /// onshowHuntingInstructions.
    /// </summary>
    private void onshowInstructions()
    {
    	PetInheritDescFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_INHERIT_DESC_FRAME) as PetInheritDescFrame;
    	frame.baseObj.SetActive(false);
    	frame.huntingRule.SetActive(false);
    	frame.desObj.SetActive(true);
    }
	
	/// <summary>
	/// Rebuilds SellList from the NpcStore table: every row for the current npcId is grouped by
	/// PageId, keeping table order within a page. Rows with CostType 5 are left out. Only each
	/// row's first CostNum entry is used as the price.
	/// </summary>
	public void LoadSellItem()
    {
    	this.SellList.Clear();
    	foreach (int key in NpcStore.dic.Keys)
    	{
    		if (NpcStore.dic[key].NPCID == npcId)
    		{
    			NpcStore item = NpcStore.dic[key];
    			SellItem li = new SellItem();
    			li.CostType = item.CostType;
    			li.ItemCost = item.CostNum[0];
    			li.ItemID = item.ItemId;
    			if (li.CostType != 5)
    			{
    				// A page key that exists but holds null is given a new list before the add.
    				if (this.SellList.ContainsKey(item.PageId))
    				{
    					if (this.SellList[item.PageId] == null)
    					{
    						this.SellList[item.PageId] = new List<SellItem>();
    					}
    					this.SellList[item.PageId].Add(li);
    				}
    				else
    				{
    					this.SellList.Add(item.PageId, new List<SellItem>());
    					this.SellList[item.PageId].Add(li);
    				}
    			}
    		}
    	}
    }
	#endregion //子分页切换
	
	#region 每日任务
	
	/// <summary>
	/// NPC whose store rows LoadSellItem reads; set by OnClickBtnMeritExchange.
	/// </summary>
	private int npcId;
	/// <summary>
	/// Store items by page id, rebuilt by each LoadSellItem call; OnStoreOpenCallBack shows page 0.
	/// </summary>
	private Dictionary<int, List<SellItem>> SellList = new Dictionary<int, List<SellItem>>();
	private void OnClickBtnComplete(GameObject go)
	{
		// A mission step of 255 is treated as all of today's tasks being done, and only the
		// message is shown. Otherwise the confirmation quotes the gem cost in lab_NeedGemNum,
		// which RefreshFrame must already have filled.
		if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_MissionStep != 255)
		{  
			MessageBox.Show("tip", "IsContGemCompleteMissiom", new string[] {lab_NeedGemNum.text.ToString()}, null, OnCompleteAllMissionCallBack);
		}
		else
		{
			UIFontEffectManager.AddFontEffect("TodayTaskComplete");
		}
	}
	
	
	private void OnCompleteAllMissionCallBack(params object[] arg)
	{
		// The ring is checked again when the confirmation is accepted. CompleteMission gets 2 here
		// and 1 in the current-ring callback.
		if (CurrRingsNum != 255)
		{
			NetLogic.Instance.CompleteMission(2);
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
		}
		
	}
	
	/// <summary>
	/// With the current ring unfinished (0), this asks to pay coefficient 1 of the task gem define;
	/// the message key depends on whether the reward level is at most 4. With the ring finished
	/// (1), it claims the ring gift, asking first only when the reward level is at most 4.
	/// </summary>
	private void OnClickBtnCompleteCurrMission(GameObject go)
	{
		if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_MissionWardStatus == 0)
		{  
			// When coefficient 1 is -1 the click does nothing.
			if ((int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildTaskNeedGem, 1) != -1)
			{
				int needGem2 = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildTaskNeedGem, 1);
				if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_RewardLevel <= 4)
				{
					MessageBox.Show("tip", "IsContGemCompleteCurrTask2", new string[] {needGem2.ToString()}, null, OnCompleteCurrMissionCallBack);
				}else
				{
					MessageBox.Show("tip", "IsContGemCompleteCurrTask", new string[] {needGem2.ToString()}, null, OnCompleteCurrMissionCallBack);
				}
				
			}
		}else if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_MissionWardStatus == 1)
		{
			if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_RewardLevel <= 4)
			{
				MessageBox.Show("tip","GetCurrTasksGiftTip",null,null,OnClickGetCurrGiftCallBack);
			}
			else
			{
				if (Game.Instance.NetWorkOk())
				{
					NetLogic.Instance.GetCurMissionWard();
				}
			}
		}
	}
	
	/// <summary>
	/// Confirm callback for claiming the current ring's gift; the request is sent only when the
	/// network check passes.
	/// </summary>
	private void OnClickGetCurrGiftCallBack(params object[] args)
	{
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.GetCurMissionWard();
		}
	}
	
	private void OnCompleteCurrMissionCallBack(params object[] arg)
	{
		if (CurrRingsNum != 255)
		{
			NetLogic.Instance.CompleteMission(1);
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
		}
	}
	
	/// <summary>
	/// Sends the daily reward request only when m_IsGetAllReward is 1. With 0 it shows the
	/// "CompleteAllMission" message; with 2 the button's collider is off, and any other value does
	/// nothing.
	/// </summary>
	private void OnClickBtnGet(GameObject go)  //领取每日任务奖励
	{
		if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_IsGetAllReward == 1)
		{ 
			if (Game.Instance.NetWorkOk())
			{
				NetLogic.Instance.GetMissionReward();
				if (GlobalTools.Instance.onShaLou != null)
				{
					GlobalTools.Instance.onShaLou(true);
				}
			}
		}
		else if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_IsGetAllReward == 0)
		{
			UIFontEffectManager.AddFontEffect("CompleteAllMission");
		}
	}
	
	
	/// <summary>
	/// Current ring number, copied from m_MissionStep by RefreshFrame and compared with 255 by the
	/// confirm callbacks.
	/// </summary>
	public int CurrRingsNum;
	/// <summary>
	/// Total ring count, read once in Awake.
	/// </summary>
	private int TotalRingsNum;
	/// <summary>
	/// Raising the reward level is offered only below level 5 and while the ring is not 255; the
	/// cost is coefficient 0 of the task gem define, and nothing happens when it is -1. Every other
	/// case shows "RewardLevelFull".
	/// </summary>
	private void OnClickBtnUp(GameObject go)
	{
		if (GuildActivityMamage.Instance.m_GuildActivityInfo != null)
		{
			if (GuildActivityMamage.Instance.m_GuildActivityInfo.m_RewardLevel < 5 && CurrRingsNum != 255)
			{
				if((int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildTaskNeedGem,0)!=-1)
				{
					int needGem = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildTaskNeedGem,0);
					MessageBox.Show("tip", "IsContGemUpReward", new string[] {needGem.ToString()}, null, UpRewardOKCallBack);
				}
				
			}else
			{
				UIFontEffectManager.AddFontEffect("RewardLevelFull");
			}
		}
	}
	
	private void UpRewardOKCallBack(params object[] arg)
	{
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.UpMissionReward();
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
		}
	}
	
	/// <summary>
	/// Atlas callbacks for TotalGifts and CurrGifts, indexed by slot, built in Awake.
	/// </summary>
	private  IconSet.AtlasLoaded[] IconSet;
	private  IconSet.AtlasLoaded[] CurrIconSet;
	private void OnIconLoaded0(UIAtlas atlas, string spriteName)
	{
		this.TotalGifts[0].atlas = atlas;
	}
	private void OnIconLoaded1(UIAtlas atlas, string spriteName)
	{
		this.TotalGifts[1].atlas = atlas;
	}
	private void OnIconLoaded2(UIAtlas atlas, string spriteName)
	{
		this.TotalGifts[2].atlas = atlas;
	}
	private void OnIconLoaded3(UIAtlas atlas, string spriteName)
	{
		this.TotalGifts[3].atlas = atlas;
	}
	private void OnCurrIconLoaded0(UIAtlas atlas, string spriteName)
	{
		this.CurrGifts[0].atlas = atlas;
	}
	private void OnCurrIconLoaded1(UIAtlas atlas, string spriteName)
	{
		this.CurrGifts[1].atlas = atlas;
	}
	private void OnCurrIconLoaded2(UIAtlas atlas, string spriteName)
	{
		this.CurrGifts[2].atlas = atlas;
	}
	private void OnCurrIconLoaded3(UIAtlas atlas, string spriteName)
	{
		this.CurrGifts[3].atlas = atlas;
	}
	
	/// <summary>
	/// Adds a tooltip handler to one all-rings gift slot and starts loading its icon; it has the
	/// same structure as SetHuntingItemInfo and writes to TotalGifts.
	/// </summary>
	private void SetItemInfo(int itemID, int m_Index)
	{
		this.TotalItems[m_Index].onClick += delegate(GameObject go)
		{
			string Des = GuildActivityMamage.Instance.GetGuildTaskGiftDesc(itemID);
			if (!string.IsNullOrEmpty(Des))
			{
				ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(Des));
			}
		};
		
		string icon = GuildActivityMamage.Instance.GetGuildTaskGiftIcon(itemID);
		this.TotalGifts[m_Index].spriteName = string.Empty;
		if (icon != this.TotalGifts[m_Index].spriteName)
		{
			this.TotalGifts[m_Index].spriteName = icon;
			GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, this.IconSet[m_Index]);
		}
	}
	
	/// <summary>
	/// Same as SetItemInfo for the current-level gift slots. RefreshFrame calls it on each refresh,
	/// adding one more tooltip handler to the slot's listener each time.
	/// </summary>
	private void SetCurrItemInfo(int itemID, int m_Index)
	{
		this.CurrItems[m_Index].onClick += delegate(GameObject go)
		{
			string Des = GuildActivityMamage.Instance.GetGuildTaskGiftDesc(itemID);
			if (!string.IsNullOrEmpty(Des))
			{
				ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(Des));
			}
		};
		
		string icon = GuildActivityMamage.Instance.GetGuildTaskGiftIcon(itemID);
		this.CurrGifts[m_Index].spriteName = string.Empty;
		if (icon != this.CurrGifts[m_Index].spriteName)
		{
			this.CurrGifts[m_Index].spriteName = icon;
			GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, this.CurrIconSet[m_Index]);
		}
	}

	/// <summary>
	/// Takes the player toward the current daily mission when the daily reward is not yet claimed.
	/// Action types 0 and 3 enter the Target copy, 1 opens an assist UI (the world boss uses its
	/// own entry request), and 2 runs to the NPC in UIID unless it is -1. Other types do nothing.
	/// </summary>
	private void ForwardTask(GameObject go)
	{
		GuildActivityInfo currInfo = GuildActivityMamage.Instance.m_GuildActivityInfo;
		if (currInfo.m_IsGetAllReward == 0)
		{
			GuildMission currMissionInfo = null;
			if (!GuildMission.dic.TryGetValue(currInfo.m_MissionID, out currMissionInfo))
				return;
			switch (currMissionInfo.nActionType)
			{
			case 0:
			case 3:
				CopyManager.MyCopyManager.EnterCopy(currMissionInfo.Target, true);
				break;
			case 1:
				AssistUIType uiType = (AssistUIType)currMissionInfo.UIID;
				if (uiType == AssistUIType.AssistUI_WorldBoss)
				{
					WorldBossManager.MyWorldBossManager.ApplyEnterBossRoom();
				}
				else
				{
					AssistantManager.MyAssistantManager.AssistGoTo(uiType, ID_FRAME.ID_TORTCHHOTCH_FRAME);
				}
				break;
			case 2:
				int npcID = currMissionInfo.UIID;
				if (npcID != -1)
				{
					NpcManager.Instance().AutoRunToNpc(npcID, true);
				}
				break;
			}
		}
	}
	#endregion
	
	#region 工会活力
	
	/// <summary>
	/// Fills the sign-in and activity gift items from two defines. Item i reads its threshold from
	/// coefficient i and its gift id from coefficient 3 + i (sign-in) or 5 + i (activity); for
	/// example sign item 1 reads threshold 1 and gift 4. Each group is set only when its GameDefine
	/// row (85 or 84) exists.
	/// </summary>
	public void InitGuildActive()
	{
		if (GameDefine.dic.ContainsKey(85))
		{
			for(int i = 0;i<signItems.Length;i++)
			{
				signItems[i].GiftID = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildSignGift,3+i) ;
				signItems[i].lab_RegisMember.Key = "RegisMember";
				signItems[i].lab_RegisMember.RepacleText = new string[]{SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildSignGift,i).ToString()};
				signItems[i].GetValue = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildSignGift,i);
				signItems[i].Type = 1;
			}
		}
		if (GameDefine.dic.ContainsKey(84))
		{
			for(int i = 0;i<activeItems.Length;i++)
			{
				activeItems[i].GiftID = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildActivityGift,5+i) ;
				activeItems[i].lab_RegisMember.Key = "GuildActivityValue";
				activeItems[i].lab_RegisMember.RepacleText = new string[]{SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildActivityGift,i).ToString()};
				activeItems[i].GetValue = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildActivityGift,i);
				activeItems[i].Type = 2;
			}
		}
		
		
	}
	
	public void RefReshSignState()
	{
		// Writes the sign count and the current and yesterday activity totals from
		// GuildManager.GuildInfo.
		lab_SignNum.text = GuildManager.Instance.GuildInfo.m_signCount.ToString();
		
		
		loc_GuildActiveNum.Key =  "CurGuildActiveNum";
		loc_GuildActiveNum.RepacleText = new string[]{GuildManager.Instance.GuildInfo.m_activePoint.ToString()};
		loc_HistoryActiveNum.Key = "GuildYesterdayActiveNum";
		loc_HistoryActiveNum.RepacleText = new string [] { GuildManager.Instance.GuildInfo.m_yesterdayActivePoint.ToString() };
	}
	
	private void OnClickBtnSign(GameObject go)
	{
		// Sends the sign request only when IsSign is 0 and the network check passes; any other
		// value shows "AlreadyGuildSign".
		if (GuildManager.Instance.IsSign == 0)
		{
			if (Game.Instance.NetWorkOk())
			{
				NetLogic.Instance.GuildSign();
				if (GlobalTools.Instance.onShaLou != null)
				{
					GlobalTools.Instance.onShaLou(true);
				}
			}
		}
		else
		{
			UIFontEffectManager.AddFontEffect("AlreadyGuildSign");
		}
	}
	/// <summary>
	/// list holds the gift ids already claimed. A sign item whose GiftID is in the list has its
	/// button turned off, and every other item has it turned on; duplicates change nothing and an
	/// empty list enables all of them.
	/// </summary>
	public void SetSignGiftState(List<int> list)
	{
		for(int i = 0; i < signItems.Length;i++)
		{
			bool flag =false;
			for (int j = 0; j < list.Count;j++)
			{
				if (list[j] == signItems[i].GiftID)
				{
					signItems[i].SetBtnState(false);
					flag = true;
				}
			}
			if (!flag)
			{
				signItems[i].SetBtnState(true);
			}
		}
	}
	
	/// <summary>
	/// Marks only the activity item whose GiftID equals giftID. When one matches, the claim button
	/// is enabled; when none does (for example after a claim passes 0), the button falls back to
	/// the threshold rule used in SetGetBtnStarte.
	/// </summary>
	public void RefreshActiveGiftState(int giftID)
	{
		int needActive = 0;
		for(int i = 0; i < activeItems.Length;i++)
		{
			
			if (giftID == activeItems[i].GiftID)
			{
				activeItems[i].SetGiftState(true);
				needActive++;
			}else
			{
				activeItems[i].SetGiftState(false);
			}
		}
		if (needActive>0)
		{
			Btn_getGift.GetComponent<BoxCollider2D>().enabled = true;
			NGUITools.GrayGameObject(Btn_getGift.gameObject,false);
			Color btnColor = new Color(255,255,255,255);
			sp_btn_get.color = btnColor;
			lab_btnGet.text = Localization.Localize("Obtain");
		}else
		{
			int canGetGiftActive = (int)GameDefine.dic[84].Num[0];
			if (GuildManager.Instance.GuildInfo.m_yesterdayActivePoint < canGetGiftActive)
			{
				Btn_getGift.GetComponent<BoxCollider2D>().enabled = true;
				NGUITools.GrayGameObject(Btn_getGift.gameObject,true);
				Color btnColor = sp_btn_get.color;
				btnColor.a = 0.15f;
				sp_btn_get.color = btnColor;
				lab_btnGet.text = Localization.Localize("Obtain");
			}else
			{
				Btn_getGift.GetComponent<BoxCollider2D>().enabled = false;
				NGUITools.GrayGameObject(Btn_getGift.gameObject,true);
				Color btnColor = sp_btn_get.color;
				btnColor.a = 0.15f;
				sp_btn_get.color = btnColor;
				lab_btnGet.text = Localization.Localize("Obtained");
			}
		}
	}
	//根据领取的活跃值的礼包处理
	public void SetActiveGiftState(List<int> list)
	{
		// Same rule as SetSignGiftState, applied to the activity gift items.
		for(int i = 0; i < activeItems.Length;i++)
		{
			bool flag =false;
			for (int j = 0; j < list.Count;j++)
			{
				if (list[j] == activeItems[i].GiftID)
				{
					activeItems[i].SetBtnState(false);
					flag = true;
				}
			}
			if (!flag)
			{
				activeItems[i].SetBtnState(true);
			}
		}
	}
	
	//存在活跃值足够时
	public void SetGiftState (int itemID)
	{
		// Turns off the button of the first item holding itemID. For each index the sign item is
		// checked before the activity item, and only indices 0 to 2 are checked, so both arrays
		// need at least three entries.
		for (int i = 0; i < 3;i++)
		{
			if (signItems[i].GiftID == itemID)
			{
				signItems[i].SetBtnState(false);
				break;
			}
			if (activeItems[i].GiftID == itemID)
			{
				activeItems[i].SetBtnState(false);
				break;
			}
		}
	}

	/// <summary>
	/// Copies the guild's gold into the boss tab label; InitGuildBoss writes the same label.
	/// </summary>
	public void RefreshGuildGold()
	{
		lb_GuildGold.text = GuildManager.Instance.GuildInfo.m_guildGold.ToString();
	}
	#endregion
	
	#region 工会战
	
	#region 直接绑定
	
	public UILabel lb_Guildame;
	public UILabel lb_GuildPoints;
	public UILabel lb_GuildRank;
	public UILabel lb_MyRank;
	public UILabel lb_MyPoints;
	public UIEventListener btn_SeasonAwards;
	public UIEventListener btn_Detail;
	public UIEventListener btn_War;
	public UIEventListener btn_GetDayReward;
	
	public UIEventListener GuildPKDayGiftIcon;//公会pk领取每日奖励的那个图标
	
	public UILabel lb_CombatTime;
	
	public UIGuildCombatInfo m_UIGuildCombatInfo;
	public UIPanel m_WarInfo_Content;
	
	public UIEventListener btn_help;
	public UIEventListener btn_ObtainWard;

	public GameObject obtainward;
	public UILabel lb_title;
	//公会战页面
	public UIEventListener btn_defendchallenge;
	public UISprite sp_award;
	public GameObject description;//规则文字描述

	public GameObject bottomobject;

	//防守奖励
	public UILabel lb_footholdname;
	public UILabel lb_revenue;
	
	public DefenseChallengeWindow defendchallengewindow;

	public GuildCastleItem[] GuildCastleItems;
	public UILabel lb_defendorfight;
	#endregion
	
	/// <summary>
	/// Castle picked in the war tab, set by ResetGuildWarFrameBottom; ProcessWarIsOpenFirst,
	/// ProcessWarIsOpenSecond and ShowDefendOrFightWindow read it.
	/// </summary>
	private GuildCastle guildCastleTemp;
	
	private void OnClickBtnWar(GameObject go)
	{
		GuildManager.Instance.ApplyOpenGuildPKListFrame();
	}
	
	private void OnClickBtnDetail(GameObject go)
	{
		GuildManager.Instance.ApplyOpenGuildPlayerPKListFrame();
	}
	
	private void OnClickBtnSeasonAward(GameObject go)
	{
		GuildManager.Instance.ApplyGuildPKSeasonGift();
	}

	/// <summary>
	/// The daily war reward is requested only while m_IsGetGuildPKDayReward is set; the same flag
	/// greys the button in SetGuildPKGetDayGiftState.
	/// </summary>
	private void OnClickBtnGetDayReward(GameObject go)
	{
		if (GuildManager.Instance.m_IsGetGuildPKDayReward)
		{
			NetLogic.Instance.CostMoneyAndOther(14,0,13,null);
		}
		else
		{
			UIFontEffectManager.AddFontEffect("NoGuildPKDayGiftGet");
		}
	}

	private void OnClickGuildPKDayGiftIcon(GameObject go)
	{
		if (GuildManager.Instance.m_IsGetGuildPKDayReward)
		{
			// The gift contents are shown in the bag content frame; OnShowGift fills it once the
			// frame is shown.
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowGift);
		}
		else
		{
			UIFontEffectManager.AddFontEffect("NoSeeGuildPKDayGift");
		}
	}

	private void OnShowGift()
	{
		// A gift id of 0 leaves the frame as it was.
		if (GuildManager.Instance.m_GuildPKDayGiftID != 0)
		{
			List<InvGameItem> items = GiftManager.MyGiftManager.GetItems(GuildManager.Instance.m_GuildPKDayGiftID);
			BagContentFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
			frame.Set(items, null, 0, new object[0]);
		}
	}

	public void SetGuildPKGetDayGiftState()
	{
		if (GuildManager.Instance.m_IsGetGuildPKDayReward)
		{
			NGUITools.GrayGameObject(btn_GetDayReward.gameObject,false);
		}
		else
		{
			NGUITools.GrayGameObject(btn_GetDayReward.gameObject,true);
		}
	}
	
	#region 顶部显示区
	/// <summary>
	/// The castles' holders have come (the war tab asked for them, OnClickBtnGuildWar): the tab shows them.
	/// </summary>
	void OnOpenGuildCastleFrame()
	{
		onChange(3);
		InitGuildWarFrame();
	}

	/// <summary>
	/// Fills the war tab's header from GuildManager: guild name, guild and player rank and score,
	/// and remaining combats, then sets the daily gift button and resets the castle list.
	/// </summary>
	public void InitGuildWarFrame()
	{
		lb_Guildame.text = Hero.MyHero.RoleLoginData.guildName;
		lb_GuildRank.text = GuildManager.Instance.m_nGuildPKRank.ToString();
		lb_GuildPoints.text = GuildManager.Instance.m_nGuildPKScore.ToString();
		
		lb_MyRank.text = GuildManager.Instance.m_nMyPKRank.ToString();
		lb_MyPoints.text = GuildManager.Instance.m_nMyPKScore.ToString();
		
		// Remaining combats = the GuildCombatTime define minus m_GuildCombatTime; for example 5 -
		// 2 = 3.
		int temp = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildCombatTime) - GuildManager.Instance.m_GuildCombatTime;
		lb_CombatTime.text = string.Format(Localization.Localize("GuildCombatTime"),temp.ToString());

		SetGuildPKGetDayGiftState();
		ResetWarFrame();
	}
	#endregion
	void ResetWarFrame()
	{
		// Each castle key from m_Castles is used directly as an index into GuildCastleItems, so
		// every key must fit that array. Each item gets a callback that fills the bottom panel
		// when it is selected.
		foreach (KeyValuePair<int,GuildCastle> item in GuildPKManager.MyManager.m_Castles)
		{
			
			GuildCastleItems[item.Key].GuildCastle = item.Value;
			GuildCastleItems[item.Key].ResetItem();
			GuildCastleItems[item.Key].OnResetGuildWarFrameBottom = ResetGuildWarFrameBottom;
		}
		
		if (GuildPKManager.MyManager.giftstatus == 1)
		{
			obtainward.SetActive(true);
		}
		else
		{
			obtainward.SetActive(false);
		}
		
		
		
		// The challenge window and the bottom panel are hidden and the rules text shown, until a
		// castle is picked.
		defendchallengewindow.gameObject.SetActive(false);
		description.SetActive(true);
		bottomobject.SetActive(false);
		// The player's own member entry, or null when absent; ProcessWarIsOpen* check m_duty on
		// it.
		myguildmemberinfo = GuildManager.Instance.dic_GuildMemberList.Values.Where(info => info.m_roleID == Hero.MyHero.RoleId)
			.FirstOrDefault();
		
		GuildPKManager.MyManager.m_Guildmemberinfors =GuildManager.Instance.dic_GuildMemberList.Values.ToList();
		// The shared member list is sorted by BattlePower from highest to lowest; the comparison
		// is negated to get descending order.
		GuildPKManager.MyManager.m_Guildmemberinfors.Sort(
			(info, memberInfo) => -info.BattlePower.CompareTo(memberInfo.BattlePower)
		);
		
		
		
	}
	/// <summary>
	/// The player's own guild member entry, set by ResetWarFrame.
	/// </summary>
	private Lite.Guild.GuildMemberInfo myguildmemberinfo;
	
	public void ShowGuldWarGift(bool isshow)
	{
		obtainward.SetActive(isshow);
	}
	
	#region 顶部
	
	
	/// <summary>
	/// Called by a castle item when it is picked. An open castle shows its holder, income and
	/// reward icon, sets the button to Defend for the player's own guild or Fight otherwise, and
	/// becomes guildCastleTemp. A closed castle brings back the rules text and shows a message.
	/// </summary>
	private void ResetGuildWarFrameBottom(GuildCastle guildCastle)
	{
		if (guildCastle.m_bIsOpen)
		{
			description.SetActive(false);
			
			bottomobject.SetActive(true);
			
			
			string iconName = guildCastle.m_RewardIcon;
			// The atlas lookup runs only when the sprite name differs; OnRewardIconLoased sets
			// both atlas and sprite name once the atlas arrives.
			if (sp_award.spriteName != iconName)
			{
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, OnRewardIconLoased);
			}

			
			
			lb_footholdname.text = guildCastle.m_GuildName;
			lb_revenue.text = guildCastle.m_nRewardNum.ToString();
			
			if (guildCastle.m_nGuildID == GuildManager.Instance.GuildInfo.m_guildID)
			{
				lb_defendorfight.text = Localization.Localize("Defend");
			}
			else
			{
				lb_defendorfight.text = Localization.Localize("Fight");
			}
			
			
			guildCastleTemp = guildCastle;
			
			defendchallengewindow.gameObject.SetActive(false);
		}
		else
		{
			description.SetActive(true);
			bottomobject.SetActive(false);
			
			UIFontEffectManager.AddFontEffect("GuildCastleClosedTip");
		}
		
		
	}
	private void OnRewardIconLoased(UIAtlas atlas, string spritename)
	{
		sp_award.atlas = atlas;
		sp_award.spriteName = spritename;
	}
	#endregion
	
	/// <summary>
	/// Fills the combat history with the newest entry first: row i shows m_GuildPKList[Count - 1 -
	/// i], so with three entries row 0 shows entry 2. Spare pooled rows are hidden; when the pool
	/// is too short, copies of the template are added 65 units apart and kept in list.
	/// </summary>
	public void SetCombatHistory()
	{
		
		SpringPanel.Begin(m_WarInfo_Content.gameObject, new Vector3(-128,-85,0), 13f);
		
		if (list.Count > GuildManager.Instance.m_GuildPKList.Count)
		{
			for (int i = 0; i < GuildManager.Instance.m_GuildPKList.Count;i++)
			{
				list[i].gameObject.SetActive(true);
				list[i].info = GuildManager.Instance.m_GuildPKList[GuildManager.Instance.m_GuildPKList.Count - 1 - i];
				list[i].Refresh();
			}
			for (int i = GuildManager.Instance.m_GuildPKList.Count; i < list.Count;i++)
			{
				list[i].gameObject.SetActive(false);
			}
		}
		else
		{
			for (int i = 0; i <list.Count;i++)
			{
				list[i].gameObject.SetActive(true);
				list[i].info = GuildManager.Instance.m_GuildPKList[GuildManager.Instance.m_GuildPKList.Count - 1 - i];
				list[i].Refresh();
			}
			for (int i = list.Count; i < GuildManager.Instance.m_GuildPKList.Count;i++)
			{
				// A new row is cloned from the template under the template's parent, offset
				// downward by 65 per index from it.
				UIGuildCombatInfo obj =  (UIGuildCombatInfo)Instantiate(m_UIGuildCombatInfo);
				obj.transform.parent = m_UIGuildCombatInfo.transform.parent;
				obj.transform.localScale = new Vector3(1,1,1);
				obj.transform.localPosition = new Vector3(m_UIGuildCombatInfo.transform.localPosition.x,
				                                          m_UIGuildCombatInfo.transform.localPosition.y - i * 65,
				                                          m_UIGuildCombatInfo.transform.localPosition.z);
				
				obj.info = GuildManager.Instance.m_GuildPKList[GuildManager.Instance.m_GuildPKList.Count - 1 - i];
				obj.gameObject.SetActive(true);
				list.Add(obj);
			}
		}
		// The scroll position and clip area are set after the rows, overriding the position set by
		// SpringPanel.Begin at the start.
		m_WarInfo_Content.transform.localPosition = new Vector3(-128,-85,0);
		m_WarInfo_Content.clipRange = new Vector4(1,-14,300,210);
	}
	/// <summary>
	/// Pool of combat history rows created by SetCombatHistory; the template m_UIGuildCombatInfo is
	/// not part of it.
	/// </summary>
	List<UIGuildCombatInfo> list = new List<UIGuildCombatInfo>();
	
	/// <summary>
	/// Opens the defend or challenge window. In defend mode the title is "DefendMember"; otherwise
	/// it is the picked castle's guild name. The window gets the manager's guardian and member
	/// lists, so guildCastleTemp must be set outside defend mode.
	/// </summary>
	public void ShowDefendOrFightWindow(bool isdefendtype)
	{
		defendchallengewindow.gameObject.SetActive(true);
		defendchallengewindow.lb_title.text = isdefendtype?Localization.Localize("DefendMember"):guildCastleTemp.m_GuildName;
		defendchallengewindow.isdefendtype = isdefendtype;
		defendchallengewindow.PlayerInfos = GuildPKManager.MyManager.m_GuardianInfo;
		defendchallengewindow.MemberInfos = GuildPKManager.MyManager.m_Guildmemberinfors;

		defendchallengewindow.ResetItems();
	}
	
	#endregion
	#region 工会狩猎
	/// <summary>
	/// Spawns a monster prefab from Resources/Monster/ under parentPosition and stores it in
	/// go_currentMonster, destroying the model held there before. If the prefab fails to load, the
	/// method returns and the old model stays.
	/// </summary>
	private  void ShowMonsterModel(ref GameObject go_Monster, ref GameObject go_currentMonster,
	                               Transform parentPosition, string prefabName)
	{
		//-------------------------显示人物--------------------------------------------
		var p = Resources.Load("Monster/" + prefabName);
		if (null == p)
		{
			return;
		}
		go_Monster = Instantiate(p) as GameObject;
		if (null == go_currentMonster)
		{
			go_currentMonster = go_Monster;
		}else
		{
			Destroy(go_currentMonster);
			go_currentMonster = go_Monster;
		}
		
		{
			// Disables the NavMeshAgent, if any, so the display model does not move on its own.
			var sc = go_currentMonster.GetComponentInChildren<NavMeshAgent>();
			if (null != sc)
			{
				sc.enabled = false;
			}
			
			// Only the root and its direct children go to layer 10; deeper children keep their own
			// layer.
			go_currentMonster.layer = 10;
			int n = go_currentMonster.transform.childCount;
			for (int i = 0; i < n; ++i)
			{
				go_currentMonster.transform.GetChild(i).gameObject.layer = 10;
			}
			go_currentMonster.transform.parent = parentPosition;
			go_currentMonster.transform.localScale = vc_MonsterScale;
			go_currentMonster.transform.localRotation = new Quaternion(0,180,0,0);
			go_currentMonster.transform.localPosition = Vector3.zero;
			// This looks for an Animation under the frame's own children, not only the spawned
			// model's.
			var anim = GetComponentInChildren<Animation>();
			if (null != anim)
			{
				anim.wrapMode = WrapMode.Loop;
			}
			go_currentMonster.transform.localPosition = Vector3.zero;
			// The prefab needs a direct child named "gedeng_01" with a renderer; otherwise this
			// line throws.
			go_currentMonster.transform.FindChild("gedeng_01").renderer.material.color = Color.white;
			
		}
		
	}
	#endregion
	
	
	#region 工会boss
	/// <summary>
	/// Opening the boss needs a guild duty other than 0. The first opening (count 0) is paid in
	/// guild gold, later ones in gems, and more than two openings are refused. The cost is read
	/// back from lb_CostGold, which InitGuildBoss fills, before the confirmation.
	/// </summary>
	void OnClickBtnOpen(GameObject go)
	{
		if (Hero.MyHero.RoleLoginData.guildDuty == 0)
		{
			UIFontEffectManager.AddFontEffect("NoOperateRight");
			return;
		}
		if (GuildManager.Instance.m_nGuildBossOpenTime == 0)
		{
			if (GuildManager.Instance.GuildInfo.m_guildGold < int.Parse(lb_CostGold.text.ToString()))
			{
				UIFontEffectManager.AddFontEffect("guildGoldInsufficient");
				return;
			}
			else
			{
				MessageBox.Show("tip", "ConfirmCostGoldOpenGuildBoss",new string[]{lb_CostGold.text.ToString()},null,OnOKCallBack);
			}
		}
		else
		{
			if (GuildManager.Instance.m_nGuildBossOpenTime > 2)
			{
				UIFontEffectManager.AddFontEffect("NotGuildBossOpenCount");
				return;
			}
			else if (Hero.MyHero.Gem < int.Parse(lb_CostGold.text.ToString()))
			{
				UIFontEffectManager.AddFontEffect("NotEnoughGem");
				return;
			}
			else
			{
				MessageBox.Show("tip", "ConfirmCostGemOpenGuildBoss",new string[]{lb_CostGold.text.ToString()},null,OnOKCallBack);
			}
		}
		
	}
	/// <summary>
	/// Confirm callback; sends the boss activation request, whatever the currency.
	/// </summary>
	private void OnOKCallBack(params object[] args)
	{
		GuildManager.Instance.ApplyActiveCurrentGuildBoss();
	}
	
	void OnClickBtnGetGift(GameObject go)
	{
		if (GuildManager.Instance.m_bHaveBossReward)
		{
			GuildManager.Instance.ApplyGetMyGuildBossReward();
		}
		else
		{
			UIFontEffectManager.AddFontEffect("NotInGuildBoss");
		}
		
	}
	void OnClickBtnGo(GameObject go)
	{
		if (GuildManager.Instance.m_bGuildBossActivated)
		{
			GuildManager.Instance.ApplyEnterGuildBoss();
		}
		else
		{
			UIFontEffectManager.AddFontEffect("GuildBossNotOpen");
		}
	}
	/// <summary>
	/// Redraws the boss tab from GuildManager. A negative rank shows "nothing" and other ranks are
	/// shown one-based (0 shows as 1). The cost icon and amount depend on the open count: 0 uses
	/// guild funds, 1 and 2 use diamonds. Above 2 the cost is blank and the open button grayed.
	/// </summary>
	void InitGuildBoss()
	{
		if (GuildManager.Instance.m_nMyGuildBossRank < 0)
		{
			lb_Ranking.text = string.Format(Localization.Localize("TheRanking"),Localization.Localize("nothing"));
		}
		else
		{
			lb_Ranking.text = string.Format(Localization.Localize("TheRanking"),(GuildManager.Instance.m_nMyGuildBossRank + 1).ToString());
		}
		if (GuildManager.Instance.m_nGuildBossOpenTime <= 2)
		{
			switch(GuildManager.Instance.m_nGuildBossOpenTime)
			{
			case 0:
				spr_CostIcon.spriteName = "GuildFunds";
				break;
			case 1:
				spr_CostIcon.spriteName = "Diamond";
				break;
			case 2:
				spr_CostIcon.spriteName = "Diamond";
				break;
			}
			
			// The cost is coefficient number m_nGuildBossOpenTime of the GuildOpenBoss define, so
			// each opening can have its own price.
			lb_CostGold.text = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildOpenBoss,
			                                                           GuildManager.Instance.m_nGuildBossOpenTime).ToString();
		}
		else
		{
			lb_CostGold.text = string.Empty;
			NGUITools.GrayGameObject(btn_Open.gameObject,true);
		}
		
		lb_GuildGold.text = GuildManager.Instance.GuildInfo.m_guildGold.ToString();
		
		
		// These steps only set button states and lists from manager data, so their order here does
		// not affect the result.
		SetOpenGuildBossState();
		SetGetGuildBossGiftState();
		SetBtnGoState();
		RefreshLotteryResult();
		InitGuildBossItem();
	}
	
	private void SetOpenGuildBossState()
	{
		// Beyond two openings the button stays grayed as InitGuildBoss left it, even if the boss
		// is not active.
		if (GuildManager.Instance.m_nGuildBossOpenTime > 2)
			return;
		if (GuildManager.Instance.m_bGuildBossActivated)
		{
			lb_btn_open.text = Localization.Localize("Opened");
			NGUITools.GrayGameObject(btn_Open.gameObject,true);
		}
		else
		{
			lb_btn_open.text = Localization.Localize("Open");
			NGUITools.GrayGameObject(btn_Open.gameObject,false);
		}
	}
	
	private void SetGetGuildBossGiftState()
	{
		if (GuildManager.Instance.m_bHaveBossReward)
		{
			NGUITools.GrayGameObject(btn_GetGift.gameObject,false);
		}
		else
		{
			NGUITools.GrayGameObject(btn_GetGift.gameObject,true);
		}
	}
	
	private void SetBtnGoState()
	{
		if (GuildManager.Instance.m_bGuildBossActivated)
		{
			NGUITools.GrayGameObject(btn_Go.gameObject,false);
		}
		else
		{
			NGUITools.GrayGameObject(btn_Go.gameObject,true);
		}
	}
	
	/// <summary>
	/// Gives each boss item its gift from m_BossGift by index and refreshes it; a non-empty
	/// m_BossGift needs at least as many entries as m_GuildBossItems. An empty list clears every
	/// item's gift.
	/// </summary>
	private void InitGuildBossItem()
	{
		for (int i = 0; i < m_GuildBossItems.Length; i++)
		{
			if (GuildManager.Instance.m_BossGift.Count > 0)
			{
				if (m_GuildBossItems[i] != null)
				{
					m_GuildBossItems[i].m_GuildBossGift = GuildManager.Instance.m_BossGift[i];
				}
			}
			else
			{
				m_GuildBossItems[i].m_GuildBossGift = null;
			}
			
			m_GuildBossItems[i].RefreshItem();
		}
	}

    /// <summary>
    /// Runs every second, started in Start.
    /// </summary>
    void UpdateCDTime()
    {
    	float curTime = GuildManager.Instance.m_nLeftSecond;
    	float  bossEndLeftTime = GuildManager.Instance.m_nBossEndLeftSecond;  //Boss结束倒计时
    	float  leftTime = GuildManager.Instance.m_nEnterLeftSecond ;     //进入Boss倒计时
    	

    	float GuildBosscurTime = 0;
    	
    	// Three countdowns share one 1-second tick, checked in a fixed order: entry window first,
    	// then the lottery countdown, then boss end. Each counter is decremented past zero to -1
    	// on its zero tick, so the zero branch's one-time work (deactivating the boss, resetting
    	// roll state, reopening the button) runs exactly once. Once the boss-end counter is below
    	// zero and the other two are at or below zero, the labels hide and nothing more is decremented.
    	if (curTime <= 0 && bossEndLeftTime < 0 && leftTime <= 0)
		{
			lb_Countdown.gameObject.SetActive(false);
			lb_CountdownTitle.gameObject.SetActive(false);
			return;
		}
		if (leftTime > 0)
		{
			// While the entry countdown runs the boss is marked active on every tick. On its zero
			// tick the boss is marked inactive and the Go button grayed.
			GuildManager.Instance.m_bGuildBossActivated = true;
			GuildBosscurTime = leftTime;
			lb_CountdownTitle.text = Localization.Localize("EnterLeftSecond");
			GuildManager.Instance.m_nEnterLeftSecond -= 1;
		}else if (leftTime == 0)
		{
			GuildManager.Instance.m_bGuildBossActivated = false;
			NGUITools.GrayGameObject(btn_Go.gameObject,true);
			GuildManager.Instance.m_nEnterLeftSecond -= 1;
		}
		else if (curTime > 0)
		{
			GuildBosscurTime = curTime;
			lb_CountdownTitle.text = Localization.Localize("LeftSecond");
			GuildManager.Instance.m_nLeftSecond -= 1;
		}else if (curTime == 0)
		{
			// On the lottery countdown's zero tick the player's own roll is reset to -1 and every
			// boss item redraws its lottery button.
			GuildManager.Instance.m_Self_CallRoll = -1;
			for (int i = 0;i < m_GuildBossItems.Length;i++)
			{
				m_GuildBossItems[i].SetBtnLotteryState();
			}
			GuildManager.Instance.m_nLeftSecond -= 1;
		}
		else if (bossEndLeftTime > 0)
		{
			// Beyond two openings the boss-end countdown is hidden, and its counter is not
			// decremented.
			if (GuildManager.Instance.m_nGuildBossOpenTime > 2)
			{
				lb_Countdown.gameObject.SetActive(false);
				lb_CountdownTitle.gameObject.SetActive(false);
				return;
			}
			GuildBosscurTime = bossEndLeftTime;
			lb_CountdownTitle.text = Localization.Localize("BossEndLeftSecond");
			GuildManager.Instance.m_nBossEndLeftSecond--;
		}else if (bossEndLeftTime == 0)
		{
			if (GuildManager.Instance.m_nGuildBossOpenTime > 2)
			{
				lb_Countdown.gameObject.SetActive(false);
				lb_CountdownTitle.gameObject.SetActive(false);
				return;
			}
			// When the boss-end countdown reaches zero the open button is enabled again and
			// labelled "Open".
			GuildManager.Instance.m_bGuildBossActivated = false;
			lb_btn_open.text = Localization.Localize("Open");
			NGUITools.GrayGameObject(btn_Open.gameObject,false);
			GuildManager.Instance.m_nBossEndLeftSecond--;
		}
		
		if (GuildBosscurTime > 0)
		{
			lb_Countdown.gameObject.SetActive(true);
			lb_CountdownTitle.gameObject.SetActive(true);
			TimeSpan ts = new TimeSpan(0,0,(int)GuildBosscurTime);
			// Same mm:ss formatting as the hunting timer; 75 seconds is shown as 01:15.
			lb_Countdown.text = System.Convert.ToDateTime(ts.ToString()).ToString("mm:ss");
		}
		
    }
	
	/// <summary>
	/// Rebuilds the lottery result text from m_RollResult, one line per result with a newline
	/// between entries, showing a one-based index, the player name and the rolled number. An empty
	/// list leaves the label empty.
	/// </summary>
	void RefreshLotteryResult()
	{
		lb_Reamke.text = string.Empty;
		foreach (GuildPlayerRollResult itemResult in GuildManager.Instance.m_RollResult)
		{
			if (lb_Reamke.text != string.Empty)
			{
				lb_Reamke.text += "\n";
			}
			
			lb_Reamke.text += string .Format(Localization.Localize("LotteryResult"), (itemResult.m_nIndex+1).ToString(),itemResult.m_PlayerName,itemResult.m_nResult.ToString());

		}
	}
	
	#endregion
}

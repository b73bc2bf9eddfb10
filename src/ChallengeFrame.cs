/*
 * Main challenge panel: tab buttons choose one of up to three challenge copies, and OnPage fills
 * that copy's title, level, rank, records, skip and double-reward state from CopyManager.
 * Activating the frame resets the selection, hides the panel and asks CopyManager for challenge
 * info. RefreshChallengeInfo then shows the panel again, either locked to the copy already entered
 * or with one tab per copy. The skip, start, list and exchange buttons all act on the shared index
 * field. Event subscriptions to CopyManager and Hero are added in OnLoad and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeFrame : IFrame {
	public UIEventListener btn_Skip;
	public UILocalize loc_TodayRecord;
	public UILocalize loc_HistoryRecord;
	public UILocalize loc_CurTitle;
	public UILocalize loc_CurLV;
	public UIEventListener btn_Ruler;
	public UIEventListener btn_Exchange;
	public UIEventListener btn_DoubleAward;
	public UILabel lb_MyRank;
	public UIEventListener btn_List;
	public UILocalize toNum;
	public UILocalize loc_Jump;
	public UIEventListener btn_Start;
	public GameObject go_Choice;
	public UICheckbox checkJump;
	public UIEventListener btn_Close;
	public UILabel lb_Courange;
	/// <summary>
	/// Selected challenge copy, -1 after activation until a tab or refresh sets it. It indexes
	/// CopyManager's per-copy arrays and picks the rank list type.
	/// </summary>
	private int index = -1;

	private int npcId;
	public UIEventListener[] btn_Menus;
	public UISprite[] sp_RedSprites;

	/// <summary>
	/// Store items of the exchange NPC grouped by page id; rebuilt by LoadSellItem.
	/// </summary>
	private Dictionary<int, List<SellItem>> SellList = new Dictionary<int, List<SellItem>> ();
	public UISprite icon;
	public UILocalize loc_Tip;
	public UIGrid grid;

	public GameObject go_SkipTip;
	public UILocalize loc_SkipNum;
	public UILocalize loc_Reward;
	public UIEventListener btn_SkipDouble;
	public UIEventListener btn_OK;
	public UIEventListener btn_Cancel;
	public UILocalize loc_SkipDouble;


	/// <summary>
	/// Last tab the player clicked, reopened by RefreshChallengeInfo when no copy is in progress.
	/// </summary>
	private int choosedTab;
	private bool Repostion;

	public override void OnLoad ()
	{
		// Each tab handler lights only its own marker sprite, remembers the tab and redraws
		// through OnPage.
		btn_Menus [0].onClick += delegate(GameObject a) {
			sp_RedSprites[0].enabled = true;
			choosedTab = 0;
			sp_RedSprites[1].enabled = false;
			sp_RedSprites[2].enabled = false;
			OnPage (0);
		};
		btn_OK.onClick += delegate(GameObject a) {
			// A jump value of -1 aborts silently. A current turn already at or past the jump
			// target shows a "no need" message instead of the confirmation box.
			if(index != -1)
			{
					if(CopyManager.MyCopyManager.MyChallengeJump[index] == -1)
					{
						return;
					}
					if(CopyManager.MyCopyManager.m_nCurrentTurn >= CopyManager.MyCopyManager.MyChallengeJump[index])
					{
						object[] _arg = {"ChallengeJumpNoNeed", null, true};
						Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, _arg);
						return;
					}
					if (go_SkipTip.activeSelf)
					{
						go_SkipTip.SetActive(false);
					}
					// OnSkipOk sends the skip request only if the player accepts this box.
					MessageBox.Show("tip", "SkipTip", new string[] {CopyManager.MyCopyManager.MyChallengeJump[index].ToString()}, null, OnSkipOk, null);
			}
		};
		btn_Cancel.onClick += delegate(GameObject a) {
			if (go_SkipTip.activeSelf)
			{
				go_SkipTip.SetActive(false);
			}
		};

		btn_SkipDouble.onClick += delegate(GameObject a) {
			CopyManager.MyCopyManager.ApplyOpenMultiReward();
		};
		btn_Menus [1].onClick += delegate(GameObject a) {
			sp_RedSprites[0].enabled = false;
			sp_RedSprites[1].enabled = true;
			choosedTab = 1;
			sp_RedSprites[2].enabled = false;
			OnPage (1);
		};
		btn_Menus [2].onClick += delegate(GameObject a) {
			sp_RedSprites[0].enabled = false;
			sp_RedSprites[1].enabled = false;
			sp_RedSprites[2].enabled = true;
			choosedTab = 2;
			OnPage (2);
		};
		btn_DoubleAward.onClick += delegate(GameObject a) {
			CopyManager.MyCopyManager.ApplyOpenMultiReward();
		};
		CopyManager.MyCopyManager.onRefreshChallengeInfo += RefreshChallengeInfo;
		btn_Start.onClick += OnStart;
		btn_Close.onClick += (go) => {
			CommonUIManager.Instance.HideAll(false);
		};
		btn_List.onClick += (go) => {
			// List types for the copies start at 3: copy 0 opens ListType 3 and copy 2 opens 5.
			ListManager.MyListManager.ApplyOpenUI((ListType)(3 + index));
		};
		// Sets the medal label once before subscribing, so it is correct before any attribute
		// change arrives.
		OnAttrUpdate (Hero.E_ATTR_DATA.GEM);
		Hero.onAttrDataChanged += OnAttrUpdate;
		CopyManager.MyCopyManager.onReceiveChallengePlayer += onReceiveChallengePlayer;

		btn_Ruler.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CHALLENGE_DES_FRAME);
		};
		btn_Exchange.onClick += delegate(GameObject go) {
			// The return handler reopens this frame, and the close handler opens the frame named
			// in OnCloseHandle.
			CommonUIManager.Instance.OnReturnHandle = OnReturnHandle;
			CommonUIManager.Instance.OnCloseHandle = OnCloseHandle;
			// Items are loaded for this NPC before the store opens, because OnStoreOpenCallBack
			// reads SellList.
			npcId = 1010;
			LoadSellItem ();
			CommonUIManager.Instance.ShowUI (ID_FRAME.ID_PACKAGE_FRAME);
			CommonUIManager.Instance.ShowUI (ID_FRAME.ID_STORE_FRAME, OnStoreOpenCallBack);
		};
		btn_Skip.onClick += delegate(GameObject go) {
				if(CopyManager.MyCopyManager.MyChallengeJump[index] == -1)
				{
					object[] _arg = {"ChallengeJumpNoNeed", null, true};
					Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, _arg);
					return;
				}
				if(CopyManager.MyCopyManager.m_nCurrentTurn >= CopyManager.MyCopyManager.MyChallengeJump[index])
				{
					object[] _arg = {"ChallengeJumpNoNeed", null, true};
					Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, _arg);
					return;
				}
				// Unlike btn_OK, this only opens the tip panel; the skip itself is requested from
				// the panel's OK button.
				go_SkipTip.SetActive(true);
				UpdateSkipUI();
		};
		base.OnLoad ();
	}

	private void OnCloseHandle()
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TORTCHHOTCH_FRAME);
	}

	private void OnReturnHandle()
	{
		CommonUIManager.Instance.ShowUI (ID_FRAME.ID_CHALLENGE_FRAME);
	}

	/// <summary>
	/// Fills the skip tip with the jump target and reward for the current index.
	/// RefreshChallengeInfo calls it again while the tip is open.
	/// </summary>
	private void UpdateSkipUI()
	{
		loc_SkipNum.RepacleText = new string[]{CopyManager.MyCopyManager.MyChallengeJump[index].ToString()};
		loc_SkipNum.Key = "SkipNum";
		loc_Reward.RepacleText = new string[]{"+" + CopyManager.MyCopyManager.GetChallengeReward(index)};
		loc_Reward.Key = "SkipAward";
		loc_SkipDouble.Key = "DoubleAward";
	}
	
	private void OnSkipOk(object[] arg)
	{
		CopyManager.MyCopyManager.ApplyJumpChallenge(index);
	}
	
	private void OnStoreOpenCallBack ()
	{
		StoreFrame Store = (CommonUIManager.Instance.GetFrame (ID_FRAME.ID_STORE_FRAME)) as StoreFrame;
		if (Store != null) {
			// Only the page-0 list is passed to the store.
			Store.UpdateItems (SellList [0], StoreFrame.STORE_TYPE.MY_LEVEL, npcId);
		}
	}	
	public void LoadSellItem ()
	{
		// Takes every NpcStore row of npcId and uses its first cost entry as the price. Rows
		// priced in MONEY_EXP are skipped, and the rest are grouped by PageId, with a page's list
		// created on first use.
		SellList.Clear ();
		foreach (int id in NpcStore.dic.Keys) {
			if (NpcStore.dic [id].NPCID == npcId) {
				NpcStore storeItem = NpcStore.dic [id];
				SellItem item = new SellItem ();
				item.CostType = storeItem.CostType;
				item.ItemCost = storeItem.CostNum [0]; 
				item.ItemID = storeItem.ItemId;
				if (item.CostType != (int)E_CONSUME_TYPE.MONEY_EXP) {
					if (SellList.ContainsKey (storeItem.PageId)) {
						if (SellList [storeItem.PageId] == null) {
							SellList [storeItem.PageId] = new List<SellItem> ();
						}
						SellList [storeItem.PageId].Add (item);
					} else {
						SellList.Add (storeItem.PageId, new List<SellItem> ());
						SellList [storeItem.PageId].Add (item);
					}
				}
			}
		}
	}	
	private void onReceiveChallengePlayer()
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CHALLENG_LIST_FRAME, OnShowChallengeListFrame);
	}

	private void OnShowChallengeListFrame()
	{
		ChallengeListFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_CHALLENG_LIST_FRAME) as ChallengeListFrame;
		// Titles the list with the copy currently selected in this frame.
		frame.loc_Title.Key = CopyManager.MyCopyManager.GetChallengeCopyName(index);
	}
	
	private void OnDestroy()
	{
		// Removes the handlers added in OnLoad so the static Hero event and CopyManager stop
		// calling this destroyed frame.
		CopyManager.MyCopyManager.onRefreshChallengeInfo -= RefreshChallengeInfo;
		Hero.onAttrDataChanged -= OnAttrUpdate;
		CopyManager.MyCopyManager.onReceiveChallengePlayer -= onReceiveChallengePlayer;
	}
	
	private void OnAttrUpdate(Hero.E_ATTR_DATA type)
	{
		lb_Courange.text = Hero.MyHero.CourageMedal.ToString();
	}
	
	private void OnStart(GameObject go)
	{
		bool checked1 = false;
		if (index >= 0)
		{
			CopyManager.MyCopyManager.ApplyStartChallenge(index,checked1);
		}
		
	
	}
	
	private void RefreshChallengeInfo()
	{
		// Ignored while inactive; OnActive requests the info that later raises this event.
		if (!bActive)
		{
			return;
		}
		if (go_SkipTip.activeSelf)
		{
			UpdateSkipUI();
			loc_SkipDouble.Key = "DoubleOpend";
		}
		// Shows the panel again after OnActive hid it while waiting for data.
		gameObject.SetActive(true);
		Repostion = true;
		
		CopyManager.MyCopyManager.UpdateCopy();
		
		// 显示进入过的副本.
		if (CopyManager.MyCopyManager.m_nCurrentChallenge >= 0) {
			
			// A copy is already in progress: the view is locked to it and the other two tabs are
			// hidden.
			index = CopyManager.MyCopyManager.m_nCurrentChallenge;
			btn_Menus[index].gameObject.SetActive(true);
			OnPage (index);
			
			for ( int m = 0; m < 3; ++m){
				if (m != index){
					btn_Menus[m].gameObject.SetActive(false);	
				}	
			}
			
			grid.repositionNow = true;
		} else {
			int count = CopyManager.MyCopyManager.GetChallengeCopyNum();
			// Only three tab buttons exist, so a count of 4 is cut to 3. With 2 copies, tabs 0 and
			// 1 are shown and tab 2 is hidden.
			if (count == 4)
			{
				count = 3;
			}
			int i = 0;
			for (; i < count; ++i) {
				if (null != btn_Menus[i]) {
					btn_Menus[i].gameObject.SetActive(true);
				}
			}
			for (int j = i; j < 3; ++j) {
				if (null != btn_Menus[j]) {
					btn_Menus[j].gameObject.SetActive(false);
				}
			}
			
			grid.repositionNow = true;
			OnPage(choosedTab);
		}
	}
	
	private void OnPage(int i)
	{
		if (CopyManager.MyCopyManager.MyChallengeLevel == null)
		{
			// Allocates the level array when no rank data has arrived yet, so the lookup below
			// reads 0.
			CopyManager.MyCopyManager.MyChallengeLevel = new int[CopyManager.MyCopyManager.ChallengeNum];
		}
		sp_RedSprites[i].enabled = true;
		index = i;
		loc_CurTitle.Key = CopyManager.MyCopyManager.GetChallengeCopyName(i);
		loc_CurLV.RepacleText = new string[] { CopyManager.MyCopyManager.GetChallengeCopyMinLv(i).ToString()};
		loc_CurLV.Key = "challengLV";
		int _level = CopyManager.MyCopyManager.MyChallengeLevel[index];
		// Negative levels are displayed as ">1000".
		if (_level <0)
		{
			lb_MyRank.text = ">1000";
		}else
		{
			lb_MyRank.text = _level.ToString();
		}
		
		
		if (CopyManager.MyCopyManager.m_bIsCanJump)
		{
			loc_Jump.RepacleText = new string[]{CopyManager.MyCopyManager.MyChallengeJump[index].ToString()};
			loc_Jump.Key = "JumpChallenge";
		}
		
		toNum.RepacleText = new string[] {CopyManager.MyCopyManager.TodayChallengeLeftTime.ToString()};
		toNum.Key = "challengToday";
		loc_TodayRecord.RepacleText = new string[] {CopyManager.MyCopyManager.MaxToday.ToString()};
		loc_TodayRecord.Key = "TodayRecord";
		loc_HistoryRecord.RepacleText = new string[] {CopyManager.MyCopyManager.MyChallengeRank[index].ToString() };
		loc_HistoryRecord.Key = "HistoryRecord";

		
		if (CopyManager.MyCopyManager.MyChallengeJump[index] != -1)
		{
			// The skip button is grayed when the copy's jump value is -1.
			NGUITools.GrayGameObject(btn_Skip.gameObject, false);
		}else
		{
			NGUITools.GrayGameObject(btn_Skip.gameObject, true);
		}
		
		
		loc_Tip.Key = "ChallengeTip";
		
		string iconName = CopyManager.MyCopyManager.GetChallengeCopyPic(index);
		// The atlas is looked up only when the sprite differs; OnIconLoaded then sets both atlas
		// and sprite name.
		if (icon.spriteName != iconName)
		{
			GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, OnIconLoaded);
		}
		// The double-reward button is grayed while the multi-reward is already open.
		if (CopyManager.MyCopyManager.IsOpenMultiRward)
		{
			NGUITools.GrayGameObject(btn_DoubleAward.gameObject, true);
		}else
		{
			NGUITools.GrayGameObject(btn_DoubleAward.gameObject, false);
		}
	}
	
	private void OnIconLoaded(UIAtlas atlas, string spName)
	{
		icon.atlas = atlas;
		icon.spriteName = spName;
	}
	
	private void Update()
	{
		if (Repostion)
		{
			Repostion = false;
		}
	}

	protected override void OnActive(bool active) {
		base.OnActive(active);
		if (active) { 
			// Clears the selection and hides the panel until RefreshChallengeInfo runs with the
			// requested data.
			index = -1;
			CopyManager.MyCopyManager.ApplyMyChallengeInfo ();
			gameObject.SetActive(false);
			go_SkipTip.SetActive(false);
		}
	}
}

/*
 * Keeps the client's treasure-chest state in one lazily created shared instance: per-chest status,
 * combine start times, owned piece counts, rob targets and the current chest-opening session.
 * Piece arrays are built when the TreasureConfig table finishes loading, which works only after
 * Init has subscribed to the CSV loader; names, icons and piece needs are read straight from
 * TreasureConfig. Apply methods check local conditions such as backpack space, gems or network,
 * often confirm through MessageBox, then send a NetLogic request and call onShaLou(true). Server
 * replies come back as game events to OnGameEventHander, which calls onShaLou(false), updates
 * status and timers and fires the UI delegates. Opening a chest is a session:
 * UseChest(InvGameItem) resets it, and ChestBeginRoll and GetItem advance pickNum, which limits
 * rolls and selects the gem price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using CSVHelper;
using CodeStage.AntiCheat.ObscuredTypes;

public class ChestManager
{
	public int nMenuIndex;
	public int nChestIndex;
	public InvGameItem invgameitem ;
	public bool sucess;
	float GetPlayerTime;
	/// <summary>
	/// Created on first access through MyChestManager, whose getter calls CreateInstance each time;
	/// construction also subscribes the instance to game events, so that subscription happens once.
	/// </summary>
	private static ChestManager mInstance;
	public static ChestManager MyChestManager
	{
		get
		{
			CreateInstance();
			return mInstance;
		}
	}
	public static void CreateInstance()
	{
		if (mInstance == null)
		{
			mInstance = new ChestManager();
		}
	}
	/// <summary>
	/// Reacts only to the TreasureConfig table. Sizes the status and combine-time arrays to the row
	/// count and appends one zeroed piece-count array per row, sized to that row's NeedItemID
	/// length. Arrays follow dictionary key order, while lookups such as m_ChestPieces[ID] index by
	/// position, so positions match config IDs when the keys run 0, 1, 2 and so on in that order.
	/// </summary>
	private void OnCSVLoadeded(string name)
	{
		if (!name.Contains("TreasureConfig"))
			return;

		m_ChestStatus = new ChestStatus[TreasureConfig.dic.Count];
		CombineBeginTime = new DateTime?[TreasureConfig.dic.Count];

		int i = 0;
		foreach (int key in TreasureConfig.dic.Keys)
		{
            // i is reused only as the piece count of the current row.
            i = TreasureConfig.dic[key].NeedItemID.Length;

			int[] Pieces = new int[i];
			m_ChestPieces.Add(Pieces);


		}

	}
	
    public bool mbAvoidBattle
    {
        get
        {
            return m_bIsAvoidBattle;
        }
        set
        {
            m_bIsAvoidBattle = value;
        }
    }

    public bool mbCombining
    {
        get
        {
            return m_bIsCombining;
        }
        set
        {
            m_bIsCombining = value;
        }
    }
	public int mCanBuyRobtime
	{
		get
		{
			// VIP allowance minus purchases already made: a VIP level allowing 5 with
			// m_nBuyRobTime 2 leaves 3.
			return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].ChestBuyTimes - m_nBuyRobTime;
		}
	}

	public delegate void voidDelgate();
    
	//ChestManager
	private bool m_bIsAvoidBattle;								//是否免战
	private bool m_bIsCombining;	

	public int boxID = -1;
	public int getDaoJuID = -1;
	public int m_nBuyAvoidTime = 0;							//已购买免战次数
	public int m_nLeftRobTime = 0;							//剩余掠夺次数
	public int m_nBuyRobTime = 0;							//已购买掠夺次数
	public ChestStatus[] m_ChestStatus;						//宝箱状态
    public DateTime?[] CombineBeginTime;					//开始合成时间
    public DateTime? AvoidTime;								//开始免战时间
    public int AvoidLastTime;								//免战时间
    /// <summary>
    /// One int array per chest row, each slot the owned count of one piece; GetChestCanCombineNum
    /// reads the smallest slot.
    /// </summary>
    public List<int[]> m_ChestPieces = new List<int[]>();	//碎片列表
	public List<PKPlayerInfo> m_RobPlayer = new List<PKPlayerInfo>{};	//掠夺目标

	public string RobPiece = string.Empty;
	/// <summary>
	/// Eight result slots for the current chest session, cleared by UseChest(InvGameItem) and read
	/// by GetChestDetail.
	/// </summary>
	public InvGameItem[] ItemInChest = new InvGameItem[8] ;
	public List<int> GotItem = new List<int>();
	public string  chestName = string.Empty;
	public voidDelgate onOpenUI;							//界面更新
	public voidDelgate onRefreshUI;
	public voidDelgate onRefreshPlayer;						//更新刷新列表
	float fRefreshTime;										//上次刷新玩家时间
	public bool GotPiece = false;							//是否抢到了碎片
    public voidDelgate onOpenChest;							//打开系统宝箱
	public voidDelgate onGotItemInChest;					//抽中了物品
	public voidDelgate onGotChestItem;
	public voidDelgate onChestBeginRoll;
	public InvGameItem chest;
	/// <summary>
	/// Eight config row IDs shared by GetChestItem, which fills it, and GetItem, which marks drawn
	/// slots with -1.
	/// </summary>
	int[] items = new int[8];									//当前箱子物品列表

	/// <summary>
	/// Counts rolls in the current chest session; m_bIsCanRoll caps it and GetOpenChestCost uses it
	/// as the price index.
	/// </summary>
	int pickNum =0;										//已经从箱子中挑选的物品，用于随机箱子
	public ChestManager()
	{
		// Every server reply about chests reaches this instance through OnGameEventHander.
		Game.Instance.onGameEvent += new Game.OnGameEventHandler(OnGameEventHander);
	}
    public void Init()
    {
		// Must run before the TreasureConfig CSV loads, or OnCSVLoadeded never builds the status
		// and piece arrays.
		CsvHelper.onCSVLoaded += new CsvHelper.OnCSVLoaded(OnCSVLoadeded);
    }

    public TimeSpan GetAvoidEndTime()
    {
        // AvoidTime is the start and AvoidLastTime the length in minutes. A start of 10:00 with 60
        // minutes ends at 11:00; at 10:45 this returns 15 minutes, and after 11:00, or with either
        // value unset, it returns zero.
        if (AvoidTime != null && AvoidLastTime != 0)
        {
            DateTime EndTime = ((DateTime)AvoidTime).AddMinutes(AvoidLastTime);
            TimeSpan timespan = EndTime - LocalTimeAdjustment.Localtimeadjustment.Now;
            if (timespan.TotalSeconds > 0)
                return timespan;
        }
        return TimeSpan.Zero;
    }

    public int GetAvoidLast(int nIndex)
    {
        // Maps option index 0, 1, 2 to 1, 8 and 24; any other index gives 0.
        switch (nIndex)
        {
            case 0:
				return 1;
            case 1:
				return 8;
            case 2:
                return 24;
            default:
                return 0;

        }
    }

    public int GetAvoidCost(int nIndex)
    {
        // Only option 0 scales with purchases: a base of 10 with m_nBuyAvoidTime 2 costs 10 × 3 =
        // 30; other options use the table value as is.
        int nCost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Chest_AvoidCostGem, nIndex);    
        if (nIndex == 0)
        {
            nCost = nCost * (m_nBuyAvoidTime + 1);
        }
        return nCost;
    }

    public TimeSpan GetCombineLeftTime(int ID)
    {
        // Time is left only for a chest in Chest_CoolDown with a recorded start; the end is the
        // start plus GameDefine_CoolingTime minutes, and any other case returns zero.
        if (m_ChestStatus[ID] == ChestStatus.Chest_CoolDown)
        {
            if (CombineBeginTime[ID] != null)
            {
                float fMinutes = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_CoolingTime, 0);
                DateTime EndTime = ((DateTime)CombineBeginTime[ID]).AddMinutes(fMinutes);
                TimeSpan timespan = EndTime - LocalTimeAdjustment.Localtimeadjustment.Now;
                if (timespan.TotalSeconds > 0)
                    return timespan;
            }
        }
        return TimeSpan.Zero;
    }


	public void OpenUI()
	{
		if(Game.Instance.NetWorkOk())
		{
			// onShaLou(true) stays on until the Chest_OpenUI reply turns it off in
			// OnGameEventHander.
			NetLogic.Instance.OpenChestUI();

			if (GlobalTools.Instance.onShaLou != null)
				GlobalTools.Instance.onShaLou(true);
		}
	}


	//得到宝箱数量
	public int GetChestNum()
	{
		return TreasureConfig.dic.Count;
	}

	//得到宝箱名称KEY
	public string GetChestNameKey(int ID)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
			return TreasureConfig.dic[ID].CaseName;

		return null;
	}

	//得到宝箱图标
	public string GetChestIcon(int ID)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
			return itemconfig.dic[(ObscuredInt)TreasureConfig.dic[ID].CaseID].iconName;
	
		return null;
	}

	//得到宝箱碎片数量
	public int GetChestPiecesNum(int ID)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
			return TreasureConfig.dic[ID].NeedItemID.Length;
	
		return 0;
	}

	//得到宝箱碎片名称KEY
	public string GetChestPiecesNameKey(int ID, int Index)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
		{
			if( Index < TreasureConfig.dic[ID].NeedItemID.Length)
			{
                // The name key is the prefix followed by the NeedItemID value at Index, the same
                // value GetChestPiecesNeedNum returns.
                string PieceName = "TreasurePiece" + TreasureConfig.dic[ID].NeedItemID[Index].ToString();
                return PieceName;
			}
		}

		return null;
	}

	//得到宝箱碎片图标
	public string GetChestPiecesIcon(int ID, int Index)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
		{
            // Index is not used: every piece of a chest shares the row's IconName.
            string PieceIcon = TreasureConfig.dic[ID].IconName;

            return PieceIcon;
		}
	
		return null;
	}

	//得到宝箱碎片需求数量
	public int GetChestPiecesNeedNum(int ID, int Index)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
		{
			if (Index < TreasureConfig.dic[ID].NeedItemID.Length)
			{
				return TreasureConfig.dic[ID].NeedItemID[Index];
			}
		}

		return 0;
	}

	//得到宝箱碎片拥有数量
	public int GetChestPiecesHaveNum(int ID, int Index)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
		{
			// No range check on Index here, unlike the name and need getters.
			return m_ChestPieces[ID][Index];
		}

		return 0;
	}

	//是否可以合并
	public bool IsCanCombineChest(int ID)
	{
		int num = GetChestCanCombineNum(ID);
		return num > 0;
	}

	//得到可以合并数量
	public int GetChestCanCombineNum(int ID)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
		{
			// The number of chests that can be combined is the smallest owned count over all
			// pieces: counts [3, 1, 2] give 1, and any zero gives 0. Mathf.Min returns 0 for an
			// empty array.
			int PieceNum = m_ChestPieces[ID].Length;
			int[] Pieces = new int[PieceNum];

			for (int i = 0; i < PieceNum;i++)
			{
				Pieces[i] = m_ChestPieces[ID][i];
			}

			return UnityEngine.Mathf.Min(Pieces);
		}

		return 0;
	}

	//得到拥有宝箱数量
	public int GetChestHaveNum(int ID)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
		{
			int ChestID = TreasureConfig.dic[ID].CaseID;
			return  Hero.MyHero.HeroBackpack.CountItemNum(ChestID);
		}

		return 0;
	}


	//使用宝箱
	public void UseChest(int ID)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
		{
			int ChestID = TreasureConfig.dic[ID].CaseID;
			InvGameItem gameItem = null;
			
			// Counting first skips the backpack search when none are owned; using the found item
			// is left to Hero.UseItem.
			if (GetChestHaveNum(ID) > 0)
			{
				gameItem = Hero.MyHero.HeroBackpack.FindItemById(ChestID);
			}

			if (gameItem != null)
			{
				Hero.MyHero.UseItem(gameItem);
			}
		}
	}

	//剩余一个宝箱
	public InvGameItem GetFirstChest(int ID)
	{
		if (TreasureConfig.dic.ContainsKey(ID))
		{
			int ChestID = TreasureConfig.dic[ID].CaseID;
			// Looks the item up by its config item ID. When nothing is
			// found, a fresh single item stands in so the UI has something to show.
			InvGameItem gameItem = Hero.MyHero.HeroBackpack.FindItemById(ChestID);

			if (gameItem != null)
			{
				return gameItem;
			}
			else
			{
				return InvGameItem.createNewItem(ChestID, 1);
			}
			
		}

		return null;
	}

	//申请合并
	public void ApplyCombine(int ID)
	{
		if(Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.CommbieChest((byte)ID);
		}
	}

	//申请快速获得
	public void ApplyQuickGet(int ID)
	{
		// A full backpack stops the request before any cost is worked out.
		if (Hero.MyHero.HeroBackpack.GetEmptySlotNum() == 0)
		{
			UIFontEffectManager.AddFontEffect("backpackFull");
			return;
		}

		int nCost = 0;

		if (Game.Instance.NetWorkOk())
		{
			// The price row index is ID / 3, so chests 0–2 use entry 0 and chests 3–5 entry 1. The
			// chest ID travels in p to OnUseGemCombine, which sends GetChest with the second
			// argument true.
			nCost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Chest_QuickGetCostGem, ID / 3);
			
			if (nCost > Hero.MyHero.Gem)
			{
				UIFontEffectManager.AddFontEffect("NotEnoughGem");
				return;
			}

			object[] p = { ID };
			MessageBox.Show(
				"tip",
				"UseGemCombine",
				new string[] { nCost.ToString() },
				p,
				OnUseGemCombine,
				null,
				false,
				MessageBox.MESSAGE_BOX_TYPE.OK_CANEL,
				MessageBox.MESSAGE_TYPE.TIP
			);
		
		}
	}

	private void OnUseGemCombine(object[] p)
	{
		if(Game.Instance.NetWorkOk())
		{
			int ID = (int)p[0];
			// Runs only after the player confirms the MessageBox; the network is checked again
			// because it may have dropped while the box was open.
			NetLogic.Instance.GetChest((byte)ID, true);
		}
	}

	//申请立即停止合成
	public void ApplyStopCooldown(int ID)
	{
		if (Game.Instance.NetWorkOk())
		{
			// Same price table and index as ApplyQuickGet; confirmation hands the ID to
			// OnStopCooldown.
			int nCost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Chest_QuickGetCostGem, ID / 3);

			if (nCost > Hero.MyHero.Gem)
			{  
				UIFontEffectManager.AddFontEffect("NotEnoughGem");
				return;
			}

			object[] p = { ID };
			MessageBox.Show(
				"tip",
				"UseGemCombine",
				new string[] { nCost.ToString() },
				p,
				OnStopCooldown,
				null,
				false,
				MessageBox.MESSAGE_BOX_TYPE.OK_CANEL,
				MessageBox.MESSAGE_TYPE.TIP
			);
		}
	}

	private void OnStopCooldown(object[] p)
	{
		if (Game.Instance.NetWorkOk())
		{
			int ID = (int)p[0];
			NetLogic.Instance.ChestStopCooldown((byte)ID);

			if (GlobalTools.Instance.onShaLou != null)
				GlobalTools.Instance.onShaLou(true);
		}
	}

    //申请购买掠夺
    public void ApplyBuyRobTime(int ID)
    {
        if (Game.Instance.NetWorkOk())
        {    
            int nCost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Chest_BuyChestCostGem, 0);
			// Each purchase costs more: a base of 20 with one purchase made costs 20 × 2 = 40.
			// Gems are checked before the VIP purchase limit.
			nCost = nCost * (m_nBuyRobTime + 1);

			if (nCost > Hero.MyHero.Gem)
			{
				UIFontEffectManager.AddFontEffect("NotEnoughGem");
				return;
			}

			if (VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].ChestBuyTimes <= m_nBuyRobTime)
			{
				UIFontEffectManager.AddFontEffect("NotEnoughBuyTime");
				return;
			}


			MessageBox.Show(
				"tip",
				"BuyRobTime",
				new string[] { nCost.ToString() },
				null,
				OnBuyRobTime,
				null,
				false,
				MessageBox.MESSAGE_BOX_TYPE.OK_CANEL,
				MessageBox.MESSAGE_TYPE.TIP
			);
        }
    }

	private void OnBuyRobTime (object[] p )
	{
		if (Game.Instance.NetWorkOk())
		{
			


			// Sends request code 33 with argument 0; the purchase count is updated from the server
			// side, not here.
			NetLogic.Instance.CostMoneyAndOther(33, 0);

			if (GlobalTools.Instance.onShaLou != null)
				GlobalTools.Instance.onShaLou(true);
		}
	}

	//申请抽取宝箱
	public void ApplyGetChest(int ID)
	{
		if (Hero.MyHero.HeroBackpack.GetEmptySlotNum() == 0)
		{
			UIFontEffectManager.AddFontEffect("backpackFull");
			return;
		}

		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.GetChest((byte)ID);

			if (GlobalTools.Instance.onShaLou != null)
				GlobalTools.Instance.onShaLou(true);
		}
	}

	//申请免战
	public void ApplyAvoid( bool open ,int type)
	{
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.Chest_AvoidWar(open , (byte)type );

			if (GlobalTools.Instance.onShaLou != null)
				GlobalTools.Instance.onShaLou(true);
		}
	}

	//是否可以刷新玩家
	public bool IsCanRefreshPlayer
	{
		get
		{
			// Three gates in order: hero level 25, never refreshed (fRefreshTime still 0), or more
			// than 3 seconds of Time.time since the last refresh. A refusal posts a
			// UI_ONFONTEFFECT event, so reading this property has side effects.
			if (Hero.MyHero.Level < 25)
			{
				object[] p1 = { "RefreshPlayerFail" ,null, true };
				Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p1);
				return false;
			}

			if (fRefreshTime == 0)
			{ 
				return true;
			}

			float seconds = UnityEngine.Time.time - fRefreshTime;
			if (seconds > 3f)
			{
				return true;
			}

			object[] p = { "RefreshPlayerTime", null, true };
			Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p);

			return false;
		}
	}


	//申请重新刷新玩家
	public void ApplyRefreshPlayerInfo(int ID, int Index)
	{
		if (!IsCanRefreshPlayer)
			return;

		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.RefreshChestTarget((byte)ID, (byte)Index);
			// The throttle timestamp is taken only after the request goes out, so a refusal or
			// offline call does not start the 3-second wait.
			fRefreshTime = UnityEngine.Time.time;
		
			if (GlobalTools.Instance.onShaLou != null)
				GlobalTools.Instance.onShaLou(true);
		}
	}

	//申请掠夺碎片
	public void ApplyRobChestPiece(long PlayerID, int ID, int index)
	{
		// No rob attempts left means no server call at all.
		if (m_nLeftRobTime <= 0)
		{
			object[] p2 = { "NotEnoughChestRobTime" ,null, true };
			Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p2);
			return;
		}


		foreach (PKPlayerInfo player in m_RobPlayer)
		{
			if (player.m_nPlayerID == PlayerID)
			{
				// Minutes since the target list arrived (GetPlayerTime); the rob is refused while
				// the target's m_nAvoidTime is still larger than that figure.
				float Time = (UnityEngine.Time.time - GetPlayerTime) / 60;
				if (player.m_nAvoidTime > Time)
				{
                    object[] p1 = { "RobMetAvoid", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p1);
					return;
				}
				break;
			}
		}

		if (Game.Instance.NetWorkOk())
		{
            // While this player's own avoid flag is on, a PKMetAvoid confirmation comes first; p
            // holds the player, mode 3, chest and piece index for OnRobChestPiece.
            if (m_bIsAvoidBattle)
            {
                object[] p = { PlayerID, (byte)3, (byte)ID, (byte)index };
                MessageBox.Show(
                        "tip",
                        "PKMetAvoid",
                        null,
                        p,
                        OnRobChestPiece,
                        null,
                        false,
                        MessageBox.MESSAGE_BOX_TYPE.OK_CANEL,
                        MessageBox.MESSAGE_TYPE.TIP
                );
            }
            else
            {
                NetLogic.Instance.NetWork_PkStart(PlayerID, 3, (byte)ID, (byte)index);

                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
		}
	}

    public void OnRobChestPiece(object[] p)
    {
		// Unpacks p in the order packed in ApplyRobChestPiece: player ID, mode byte, chest byte,
		// index byte.
		NetLogic.Instance.NetWork_PkStart((long)p[0], (byte)p[1], (byte)p[2], (byte)p[3]);
    }



    //得到宝箱中指定物品
    public string GetChestDetail(int nIndex)
    {
		if (nIndex < ItemInChest.Length && ItemInChest[nIndex] != null)
		{
			return ItemInChest[nIndex].baseItem.Detail;
		}

		return null;
    }


	//挑选宝箱
	public void UseChest(InvGameItem item)
	{
		// Starts a new chest session: remembers the chest, resets pickNum and empties the eight
		// result slots and GotItem.
		chestName = item.baseItem.name;
		chest = item;
		pickNum = 0;

		for (int i = 0; i < ItemInChest.Length; i++)
		{
			ItemInChest[i] = null;
		}

		GotItem.Clear();
	}

	//从宝箱挑选物品
	public void ChestBeginRoll( ChestType type = ChestType.Type_Normal)
	{
		// Refused once m_bIsCanRoll turns false, or when gems fall short of the price for the
		// current pickNum.
		if (!m_bIsCanRoll)
			return;
	
		if (Hero.MyHero.Gem < GetOpenChestCost())
		{
			object[] p1 = { "NotEnoughGem" ,null, true };
			Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p1);
			return;
		}

		if (Game.Instance.NetWorkOk())
		{
			// Only the first roll of a session sends request 34 with the chest's UID and type;
			// later rolls only advance pickNum and fire onChestBeginRoll.
			if (pickNum == 0)
			{
				NetLogic.Instance.CostMoneyAndOther(34, chest.ItemUID, (int)type);
				pickNum++;
			}
			else
			{
					pickNum++;
					if (onChestBeginRoll != null)
						onChestBeginRoll();
			}
		}
	}

	private void OnUseGemRoll(object[] p)
	{
		if (Game.Instance.NetWorkOk())
		{
			pickNum++;
			if (onChestBeginRoll != null)
				onChestBeginRoll();

			
		}
	}

	/// <summary>
	/// Normal chests allow pickNum 0 to 4, five rolls; other types allow 0 to 8.
	/// </summary>
	public bool m_bIsCanRoll
	{
		get 
		{
			if (TreasureFrame.type == ChestType.Type_Normal)
			{
				return pickNum <= 4;
			}
			else
			{
				return pickNum <= 8;
			}
		}
	}

	/// <summary>
	/// Returns -1 once no roll is allowed. Otherwise the price comes from the Chest_GetItemCostGem
	/// row for normal chests or the SkillBook_Exchange row for others, indexed by pickNum, so each
	/// roll can cost differently.
	/// </summary>
	public int GetOpenChestCost()
	{
		if (m_bIsCanRoll)
		{
			int cost = 0;
			if (TreasureFrame.type == ChestType.Type_Normal)
			{
				cost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Chest_GetItemCostGem, pickNum);
			}
			else
			{
				cost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SkillBook_Exchange, pickNum);
			}
			
			return cost;
		}
		return -1;
		
	}

	public void ApplyGetChestItem(ChestType type = ChestType.Type_Normal)
	{
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.CostMoneyAndOther(35, chest.ItemUID, (int)type);
		}
	}

	public void ApplyGetChestItemIndex ()
	{
		if (Game.Instance.NetWorkOk() )
		{
			NetLogic.Instance.AskForChestRewardIndex(TreasureFrame.type);
		}
	}

	/// <summary>
	/// Collects every CaseConfig row for this chest, then fills eight slots. Each slot draws 0–9999
	/// and subtracts the rows' TotalChance in dictionary order; the first row to reach zero or
	/// below wins. With chances 6000 and 4000 a draw of 7000 leaves 1000 after the first row and
	/// -3000 after the second, so the second row wins. A row can fill several slots, and a draw
	/// above the chance total leaves the slot's old value.
	/// </summary>
	public int[] GetChestItem(int ChestID)
	{
		List<CaseConfig> chestConfig = new List<CaseConfig>();

		foreach (int key in CaseConfig.dic.Keys)
		{
			if (CaseConfig.dic[key].CaseID == ChestID)
			{ 
				chestConfig.Add(CaseConfig.dic[key]);
			}
		}
		
		for (int j = 0; j < 8; j++)
		{
			int num = UnityEngine.Random.Range(0, 10000);
			foreach (CaseConfig entry in chestConfig)
			{
				num -= entry.TotalChance;
				if (num <= 0)
				{
					items[j] = (int)entry.ID;
					break;
				}
			}
		}
		return items;
	}

	/// <summary>
	/// Weighted draw over the slots still holding a row ID. With chances 100 and 300 the total is
	/// 400; a draw of 150 becomes 50, then -250, so the second slot wins. A draw of 0 takes the
	/// first live slot. The winner is set to -1 so it cannot be drawn again, and its ItemID, not
	/// the row ID, is returned. With no live slots the total is 0 and the result is 0. pickNum
	/// advances in every case.
	/// </summary>
	public int GetItem()
	{
		int total = 0;
		int itemID = 0;	

		foreach(int item in items)
		{			
			if (item == -1)
			{
				continue;
			}
			if (CaseConfig.dic.ContainsKey(item))
			{
				total += CaseConfig.dic[item].TotalChance;
			}
		}
		int num = UnityEngine.Random.Range(0, total);
		
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] == -1)
			{
				continue;
			}

			if (CaseConfig.dic.ContainsKey(items[i]))
			{
				
				num -= CaseConfig.dic[items[i]].TotalChance;
				if (num <= 0) 
				{
					itemID = CaseConfig.dic[items[i]].ItemID;
					items[i] = -1;
					break;
				}
			}
		}
		pickNum++;
		return itemID;
	}

	/// <summary>
	/// Each reply first calls onShaLou(false) where a request had turned it on, then updates state,
	/// then fires the UI delegates.
	/// </summary>
	private void OnGameEventHander(GameEventArgs args)
	{
		int ID;
		switch (args.Type)
		{
			case GameETypes.Chest_OpenUI:
				//沙漏关闭
				if (GlobalTools.Instance.onShaLou != null)
					GlobalTools.Instance.onShaLou(false);
				//打开界面
				if (onOpenUI != null)
					onOpenUI();

				break;
			case GameETypes.Chest_GetChest:
				//沙漏关闭
				if (GlobalTools.Instance.onShaLou != null)
					GlobalTools.Instance.onShaLou(false);

                //更新时间
                 ID = (byte)args.args[1];

                // args[0] is the success flag and args[1] the chest ID byte; success starts the
                // cooldown clock that GetCombineLeftTime reads.
                if ((bool)args.args[0])
                {
                    object[] p1 = { "CombineSuccess", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p1);

                    m_ChestStatus[ID] = ChestStatus.Chest_CoolDown;
                    CombineBeginTime[ID] = LocalTimeAdjustment.Localtimeadjustment.Now;
                }
                else
                {
                    object[] p1 = { "CombineFail", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p1);
                }
                //刷新界面
                if (onRefreshUI != null)
                    onRefreshUI();

                break;
			case GameETypes.Chest_Combine:
				//沙漏关闭
				if (GlobalTools.Instance.onShaLou != null)
					GlobalTools.Instance.onShaLou(false);

                //更新
                 ID = (byte)args.args[1];

                if ((bool)args.args[0])
                {
                    object[] p1 = { "CombineBegin", null, true };
                    CombineBeginTime[ID] = LocalTimeAdjustment.Localtimeadjustment.Now;
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p1);
                    m_ChestStatus[ID] = ChestStatus.Chest_CoolDown;
                }
                else
                {
                    object[] p1 = { "BeginCombineFail", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p1);
                }
				break;
			case GameETypes.Chest_Refresh:
				//沙漏关闭
				if (GlobalTools.Instance.onShaLou != null)
					GlobalTools.Instance.onShaLou(false);

				//更新界面
				if (onRefreshUI != null)
					onRefreshUI();
				break;
			case GameETypes.Chest_RefreshPlayer:		
				//刷新玩家列表
				ExitGames.Client.Photon.Hashtable hs = (ExitGames.Client.Photon.Hashtable)args.args[0];
                if (hs != null)
                {
                    int nCount = hs.Count;
                    MyChestManager.m_RobPlayer.Clear();
                    for (byte k = 0; k < nCount; k++)
                    {
                        ExitGames.Client.Photon.Hashtable hs2 = (ExitGames.Client.Photon.Hashtable)hs[k];

                        long PlayerID = (long)hs2[(byte)4];
                        int nLevel = (int)hs2[(byte)1];
                        int FightPower = (int)hs2[(byte)3];
                        string PlayerName = (string)hs2[(byte)2];
                        byte PlayerType = (byte)hs2[(byte)5];
                        byte PlayerSex = (byte)hs2[(byte)6];
                        int AvoidTime = (int)hs2[(byte)7];

                        PKPlayerInfo player = new PKPlayerInfo();
                        player.m_nPlayerID = PlayerID;
                        player.m_PlayerName = PlayerName;
                        player.m_nPlayerLevel = nLevel;
                        player.m_nPlayerType = PlayerType;
                        player.m_nFightPower = FightPower;
                        player.m_nSex = PlayerSex;
                        // The avoid value is stored multiplied by 60.
                        player.m_nAvoidTime = AvoidTime * 60;

                        MyChestManager.m_RobPlayer.Add(player);
                    }
                    GetPlayerTime = UnityEngine.Time.time;
                    
                }
                //沙漏关闭
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(false);

                //刷新界面
                if (onRefreshPlayer != null)
                    onRefreshPlayer();
				break;
			case GameETypes.Chest_PKResult:
				// RobPiece becomes the piece name key when a piece was taken and empty otherwise;
				// the arena end-battle callback then gets Result_Win in both cases.
				GotPiece = (bool)args.args[0];
				if(GotPiece)
				{
					int ChestID = (byte)args.args[1];
					int index = (byte)args.args[2];
					
					RobPiece = GetChestPiecesNameKey(ChestID, index);
				}
				else
				{
					RobPiece = string.Empty;
				}
				if(ArenaManager.MyArenaManager.onEndBattle != null)
					ArenaManager.MyArenaManager.onEndBattle(PkResult.Result_Win);
				break;
				
			case GameETypes.Chest_GetItemInChest:
				//沙漏关闭
				if (GlobalTools.Instance.onShaLou != null)
					GlobalTools.Instance.onShaLou(false);
				//抽中了一个物品

				if (TreasureFrame.type == ChestType.Type_Normal)
				{
					if (onGotItemInChest != null)
						onGotItemInChest();

					if (onChestBeginRoll != null)
						onChestBeginRoll();
				}
				else
				{
					if (onOpenChest != null)
						onOpenChest();
				}
				
					
				break;
			case GameETypes.Chest_GetItem:
				
				if (onGotChestItem != null)
					onGotChestItem();
				break;
		}
	}
}

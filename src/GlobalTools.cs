/*
 * GlobalTools is a lazily created singleton that acts as a hub for game-wide callbacks and for
 * applying server-sent values to client state. Other code subscribes to its public delegate
 * fields, and the update methods (UpdateHeroData, CostAndReturn, GiftEventReturn) switch on a type
 * code, write the values into Hero.MyHero or a manager singleton, then queue UI refreshes through
 * Game.Instance.AddNewEvent. Network effects follow a two-step path: CreateEffectFromNet starts an
 * asynchronous prefab load, the load callback spawns the object and stores it in m_EffectOther by
 * index, and DelEffectFromNet later destroys it by that index. CheckNeedToSend filters message ids
 * by scene type, and DropItem turns drop lists into world drops.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GlobalTools
{

	public delegate void chatEvent(int type, int channel, int ntime, byte[] byBagData, short nLen);

	public delegate void UseItemDelegate(short nIndex, short nNumber, short nTargetIndex);

	public delegate void GotItemDelegate(bool bVisible, int nNum);

	/// <summary>
	/// Scratch position reused by every CreateEffectFromNet call; Vector3 is a struct, so copying
	/// it into the request argument leaves later calls free to overwrite it.
	/// </summary>
	private Vector3 m_tmpPos = Vector3.zero;
	public int productID;
	public bool isEndBossAppear;
	public GameReConnectDelegate OnGameReconnect;
	public GameReConnectDelegate onShaLou;
	public VoidDelegate onUpdateRefreshCost;
	public FrameShowDelegate onShowUI;
	/// <summary>
	/// Static, unlike the other callbacks here, so it can be subscribed to without going through
	/// Instance.
	/// </summary>
	public static VoidDelegate onHideUIAll;
	public SystemSetDelegate OnSystemSetChange;
	public MarqueeDelegate OnMaquee;
	public MonsterDelegate OnEndBoosApear;
	public MonsterDelegate OnMonsterApear;
	public MonsterDelegate OnPetApear;
	public GameReConnectDelegate OnResourceCome;
	public ItemDelegate OnGotItem;
	public ItemDelegate OnEquipItem;
	public RefershSinaShare onRefershSinaShare;
	public RefershFBShare onRefershFBShare;
	public RefreshFBinivte onRefreshFBinivte;
	public RefreshInivteCode onRefreshInivteCode;
	public RefreshPhoneFrame onRefreshPhoneFrame;
    public RefreshDebrisActivitiesFrame onRefreshDebrisActivitiesFrame;
	public CSV_ReloadedDelegate OnCsvReloaded;
	
	public static GlobalTools mInstance;	
	
	/// <summary>
	/// Spawned network effects keyed by the server's effect index; filled when a load completes and
	/// cleared one key at a time by DelEffectFromNet.
	/// </summary>
	public Dictionary<int,NetEffectObj> m_EffectOther;
	/// <summary>
	/// Scratch rotation reused by CreateEffectFromNet, copied by value into each request just like
	/// m_tmpPos.
	/// </summary>
	private Quaternion m_tmprot;
	
	/// <summary>
	/// Cached scene component, filled lazily by the MonsterManager property.
	/// </summary>
	private RegionManager m_MonsterManager;
	public bool bShowOthers = true;
	public VoidDelegate OnRefreshSoulUI;//刷新底部栏魂精灵
	public intDelegate OnSoulEQLvUP;//灵魂装备有升级，显示升级标识
	public VoidDelegate OnRefreshFuWenUI;//刷新底部栏符纹
	public UIACtiveDelegate OnUIActive;
	public ChatDelegate OnChat;
	public ChatDelegate OnGuildChat;
	public VoidDelegate OnReturnLogin;
	public ItemDelegate OnShowLink;
	public VoidDelegate OnRefreshDistantUI;
	public bool Deal;
	private CopyStatus mTemp;
	public VoidDelegate OnShowTarget;
	public VoidDelegate OnShowHolyGrail;
	//外部使用数据
	public RoleDataRaw m_Global_RoleDataW;
	public List<chatInfor> chatRecordList = new List<chatInfor>();
	public List<chatInfor> GuildchatRecordList = new List<chatInfor> ();
	
	
	/// <summary>
	/// Name of the scene GameObject that MonsterManager searches for.
	/// </summary>
	private string m_RegionManagerName = "MonsterCacheManager";

	
	private Dictionary<int,string> mErrorList = new Dictionary<int, string>();
	
	/// <summary>
	/// Each construction adds another subscription to Game.Instance.onGameEvent, so Game.Instance
	/// must exist first, and building instances outside CreateInstance would register the handler
	/// again.
	/// </summary>
	public GlobalTools()
	{
		Game.Instance.onGameEvent += OnGameEventHander;
		
		m_EffectOther = new Dictionary<int, NetEffectObj>();
		m_tmprot = new Quaternion();
		m_Global_RoleDataW = new RoleDataRaw();

	}
	
	/// <summary>
	/// Every read goes through CreateInstance, so the first access anywhere builds the singleton
	/// and later reads return the same object.
	/// </summary>
	public static GlobalTools Instance
	{
		get
		{
			CreateInstance();
			return mInstance;
		}
	}
	
	public static void CreateInstance()
	{
		if( mInstance == null )
		{
			mInstance = new GlobalTools();
		}
	}
	
	/// <summary>
	/// The argument is ignored; the method only sends the game back to login with true.
	/// </summary>
	void OnReturn( System.Object obj )
	{
		Game.Instance.GoLogin( true );
	}
	
	/// <summary>
	/// Resets several manager singletons in turn; the assistant manager only has its active state
	/// cleared.
	/// </summary>
	public static void CleanManagers()
	{		
		CopyManager.MyCopyManager.Clean();
		MineManager.MyMineManager.Clean();
		ArenaManager.MyArenaManager.Clean();
		AssistantManager.MyAssistantManager.CleanActive();
		ExchangeManager.MyExchangeManager.Clean();
		MailBoxManager.MyMailBoxManager.Clean();
		FashionManager.MyFashionManager.Clean();
		
	}
	
	/// <summary>
	/// A null item or a gift id of 0 leaves the item untouched. The item's base uid selects a
	/// GiftItemEx row, and attributes are added only if nGiftId appears in that row's nGiftId
	/// array. For example, with a row holding {5,7}, a call with 7 appends one ExtraAttr per nIndex
	/// entry, while a call with 6 adds nothing. Attributes are appended rather than replaced, so a
	/// second call adds them again.
	/// </summary>
	public static void MakeItemExattr(InvGameItem item,int nGiftId = 0)
	{
		if(item == null)
			return;
		if(nGiftId == 0)
			return;
		int nItemId = (int)item.baseItem.uid;
		GiftItemEx GiftItem = null;
		if(GiftItemEx.dic.TryGetValue(nItemId,out GiftItem))
		{
			int nLen = GiftItem.nGiftId.Length;
			bool isNeedCreate = false;
			for(int i = 0; i< nLen;i++)
			{
				if(GiftItem.nGiftId[i] == nGiftId)
					isNeedCreate = true;
			}
			if(isNeedCreate ==false)
				return;
			int nLength = GiftItem.nIndex.Length;
			for(int i = 0; i < nLength; i++)
			{
				ExtraAttr ex = new ExtraAttr();
				// nQuality and nParam are read at the same index as nIndex, so both must be at
				// least as long as nIndex.
				ex.m_Index = (ItemAddAttr)GiftItem.nIndex[i];
				ex.m_nQuality = GiftItem.nQuality[i];
				ex.m_Attr = GiftItem.nParam[i];
				// The item's CreateRule must be a key in ItemCreate.dic, because the indexer
				// throws when the key is missing.
				ex.m_nItemLv = ItemCreate.dic[(int)item.baseItem.CreateRule].Level1;
				item.m_ExAttr.Add(ex);
			}
		}
	}

	public	RegionManager MonsterManager
	{
		get
		{
			// A failed lookup is not cached, so GameObject.Find runs again on each access until
			// the object exists. Unity's overloaded null check also treats a destroyed component
			// as null, which triggers a new search.
			if( m_MonsterManager == null )
			{
				GameObject RegionObject = GameObject.Find( m_RegionManagerName );
				if( RegionObject )
				{
					m_MonsterManager = RegionObject.GetComponent<RegionManager>();
				}
			}
			return m_MonsterManager;
		}
	}
	
	public DateTime? doTime;
	
	/// <summary>
	/// Packs a skill and sub id as skillid*100+subid, e.g. (12,3) gives 1203. Sub ids of 100 or
	/// more would overlap the next skill's range.
	/// </summary>
	public int MakeSkillId(int skillid,int subid)
	{
		return (skillid*100+subid);
	}
	/// <summary>
	/// Builds ids for three consecutive skills with the same sub id, e.g. (12,3) gives
	/// {1203,1303,1403}.
	/// </summary>
	public int[] MakeNormalSkillId(int skillid,int subid)
	{
		int[] nBack = new int[3];
		for(int i = 0; i < 3; i++)
		{
			nBack[i] = MakeSkillId(skillid+i,subid);
		}
		return nBack;
	}
	
	/// <summary>
	/// Decides whether a message id belongs in the current scene type. In a copy IsMultiCopy names,
	/// the scene type is first normalised to multi or single copy, so the checks below see one of
	/// those two types.
	/// </summary>
	public bool CheckNeedToSend(SCENETYPE type,byte msgId,bool isSend)
	{
		if(Game.Instance.IsMultiCopy())
		{
			if(type == SCENETYPE.SCENETYPE_WORLD_BOSS ||
				type == SCENETYPE.SCENETYPE_GUID_BATTLE)
				type = SCENETYPE.SCENETYPE_MULTIPLAY_COPY;
			else
			{
				// For other scene types inside a multi copy, the room decides: any member present
				// means multiplayer, an empty room means single copy.
				int nPlayerCnt = MultiplayManager.Instance.MembersInRoom.Count;
				if(nPlayerCnt > 0)
					type = SCENETYPE.SCENETYPE_MULTIPLAY_COPY;
				else
					type = SCENETYPE.SCENETYPE_SINGLE_COPY;
			}
		}
		// Outside a multi copy the type arrives unchanged, so a world scene, for instance, fails
		// the multiplayer-only and copy-only groups below.
		switch (msgId) {
		case 101:
		case 102:
		case 103:
		case 104:
		case 110:
		case 111:
		case 112:
		case 113:
		case 115:
		case 116:
		case 117:
		case 118:
		case 119:
		case 120:
		case 121:
		case 129:
		case 130:
		case 131:
		case 182:
		case 183:
		case 208:
		case 209:
		case 211:
		case 212:
		case 213:
		case 214:
		case 215:
		case 216:
		case 219:
		case 221:
		case 222:
		case 225:
		case 250:
			// This group passes only in a multiplayer copy.
			if(type == SCENETYPE.SCENETYPE_MULTIPLAY_COPY)
				return true;
			else
				return false;
		case 134:
		case 135:
		case 153:
		case 192:
			// This group passes in every scene type except a single copy.
			if(type != SCENETYPE.SCENETYPE_SINGLE_COPY)
				return true;
			else
				return false;
		// This group passes in either copy type and fails elsewhere.
		case 125:
		case 133:
			if(type == SCENETYPE.SCENETYPE_MULTIPLAY_COPY || type == SCENETYPE.SCENETYPE_SINGLE_COPY)
				return true;
			else
				return false;
		// This group passes whatever the scene type.
		case 100:
		case 105:
		case 106:
		case 107:
		case 109:
		case 138:
		case 142:
		case 143:
		case 152:
		case 154:
		case 155:
		case 156:
		case 157:
		case 158:
		case 159:
		case 160:
		case 162:
		case 163:
		case 164:
		case 165:
		case 167:
		case 189:
		case 193:
		case 197:
		case 204:
		case 206:
		case 218:
		case 224:
		case 228:
		case 232:
		case 237:
		case 242:
		case 244:
		case 245:
		case 246:
		case 247:
			return true;
		// This group passes only in a single copy.
		case 108:
		case 144:
		case 145:
		case 166:
		case 168:
		case 169:
		case 170:
		case 171:
		case 172:
		case 173:
		case 174:
		case 175:
		case 176:
		case 177:
		case 178:
		case 179:
		case 180:
		case 194:
		case 200:
		case 201:
		case 202:
		case 203:
		case 205:
		case 207:
		case 217:
		case 223:
		case 230:
		case 231:
		case 234:
		case 239:
		case 240:
		case 243:
			if(type == SCENETYPE.SCENETYPE_SINGLE_COPY)
				return true;
			else
				return false;
		// Ids not listed are allowed, and both branches return true, so isSend has no effect on
		// the result.
		default:
			if(!isSend){
				return true;
			}
			return true;
		}
	}
	/// <summary>
	/// itemList and MoneyList must not be null, since foreach over null throws.
	/// </summary>
	public void DropItem(DropInfo[] itemList, DropInfo[] MoneyList, int Money, int MoneyId, float[] pos)
	{
		Vector3 DropPos = Vector3.zero;
		// When a monster creator exists with wave creation off, pos is read as x, z, y and must
		// hold three values. Otherwise only pos[0] and pos[1] are used and the drop sits at height
		// 0.
		if(CopyManager.MyCopyManager.m_MonsterCreator != null && 
			CopyManager.MyCopyManager.m_MonsterCreator.canCreateMonsterWave == false)
			DropPos = new Vector3(pos[0],pos[2],pos[1]);
		else
			DropPos = new Vector3(pos[0], 0,pos[1]);
		foreach(DropInfo item in itemList)
		{
			DropRuleManager.DropItem(item.ItemId,DropPos, item.DropId);
		}
		foreach(DropInfo money in MoneyList)
		{
			// Money entries whose id has no money item are logged and skipped, so the rest of the
			// list still drops.
			ItemBase item = GameConfig.Instance.ItemDatabase.GetMoneyItem(money.ItemId);
			if(item == null)
			{
				UTools.__LogInfo ("gold no drop Item"+money.ItemId);
				continue;
			}
			DropRuleManager.DropItem((int)item.uid,DropPos, false, -1,money.ItemId,0, money.DropId);
		}
		// Money is used both as the lookup key and as the amount argument; if no item matches, the
		// method logs and returns, which only skips this final drop.
		if(Money > 0)
		{
			ItemBase item = GameConfig.Instance.ItemDatabase.GetMoneyItem(Money);
			
			if(item == null)
			{
				UTools.__LogInfo ("gold no drop Item"+Money);
				
				return;
			}
			DropRuleManager.DropItem((int)item.uid,DropPos, false, -1,Money,0,MoneyId);
		}
	}

	/// <summary>
	/// Dispatches on nType cast to ItemOPType; unlisted types change nothing. Most cases store
	/// nValue2 as the new total. Where a floating tip is shown, its number comes from nValue1,
	/// nValue2, nparam2 or a computed difference, depending on the case.
	/// </summary>
	public void UpdateHeroData(byte nType,int nValue1,int nValue2,int nparam = 0,int nparam2 = 0)
	{
		switch(nType)
		{
		// nValue1 and nValue2 index the chest-piece table and nparam is the stored count; the tip
		// appears only when nparam2 is positive.
		case (byte)ItemOPType.IOT_CHESTPIECE:
			//宝箱碎片	
			if(nparam2 > 0)
			{
				string[] param = new string[2];
				string nameKey = ChestManager.MyChestManager.GetChestPiecesNameKey(nValue1,nValue2);
				param[0] = Localization.instance.Get(nameKey);
				param[1] = nparam2.ToString();
				object[] args = new object[]{"GetChestPiece",param,true};
				Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT,args);
			}
			ChestManager.MyChestManager.m_ChestPieces[nValue1][nValue2] = nparam;
			break;
		case (byte)ItemOPType.IOT_CHEST_ROB:
			//剩余寻龙次数
			if(Hero.MyHero.myRoleData == null)
				break;
			// Remaining robs equal the VIP row's ChestRobTime (10 if the level has no row) minus
			// the used count in nValue1, floored at 0. For example, a limit of 15 with 18 used
			// gives 0.
			int vipLevel = Hero.MyHero.myRoleData.mVIPLevel;
			VIP viplevel;
			int num = 10;
			if(VIP.dic.TryGetValue(vipLevel,out viplevel))
			{
				num = viplevel.ChestRobTime;
			}
			ChestManager.MyChestManager.m_nLeftRobTime = num-nValue1;
			if(ChestManager.MyChestManager.m_nLeftRobTime < 0)
			{
				ChestManager.MyChestManager.m_nLeftRobTime = 0;
			}
			ChestManager.MyChestManager.m_nBuyRobTime = nValue2;
			if(onShaLou != null)
				onShaLou(false);
			break;	
		case (byte)ItemOPType.IOT_GEM:
			Hero.MyHero.Gem = nValue2;
			break;
		case (byte)ItemOPType.IOT_GOLD_02:
			Hero.MyHero.Gold = nValue2;
			break;
		case (byte)ItemOPType.IOT_EXP:
			Hero.MyHero.AddExp(nValue1,nValue2);
			break;
		case (byte)ItemOPType.IOT_GOLD:
			Hero.MyHero.GoldNoTip = nValue2;
			break;
		case (byte)ItemOPType.IOT_SILVER:
			Hero.MyHero.Gold = nValue2;
			break;
		case (byte)ItemOPType.IOT_COURAGE:
			Hero.MyHero.CourageMedal = nValue2;
			break;
		case (byte)ItemOPType.IOT_VIPLIGHT:
			// The VIP action cases write fixed slots 6, 5, 7 and 0 of m_VIPActionTimes, so that
			// array needs at least eight entries.
			Hero.MyHero.myRoleData.m_VIPActionTimes[6] = nValue2;
			break;
		case (byte)ItemOPType.IOT_VIPSHADOW:
			Hero.MyHero.myRoleData.m_VIPActionTimes[5] = nValue2;
			break;
		case (byte)ItemOPType.IOT_VIPWATER:
			Hero.MyHero.myRoleData.m_VIPActionTimes[7] = nValue2;
			break;
		case (byte)ItemOPType.IOT_SSOUL:	
			 SoulManager.MySoulManager.m_Splinter = nValue2;
			if(nValue1 > 0)
			{
				string[] param = new string[1];
				param[0] = nValue1.ToString();
				object[] args = new object[3]{"GetSoulSplinterTip",param,true};
				Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT,args);
			}
			break;
		case (byte)ItemOPType.IOT_SPIRIT:	
			Hero.MyHero.Spirit = nValue2;	
			break;
		case (byte)ItemOPType.IOT_VIPLOCKCAPTURE:	
			Hero.MyHero.myRoleData.m_VIPActionTimes[0] = nValue2;
			break;
		case (byte)ItemOPType.IOT_ENERGY:
			Hero.MyHero.Energy = nValue2;	
			break;
		case (byte)ItemOPType.IOT_HERO_PEERAGE_EXP:
			Hero.MyHero.myRoleData.mHeroPeerage.m_nExp = nValue2;
			Game.Instance.AddNewEvent(GameETypes.UI_PEERAGE,null);
			break;
		case (byte)ItemOPType.IOT_HERO_PEERAGE_LEVEL:
			// The level-up events are queued only when the level actually changes, so repeating
			// the same value is silent.
			if(Hero.MyHero.myRoleData.mHeroPeerage.m_nLevel != nValue2)
			{
				
				Hero.MyHero.myRoleData.mHeroPeerage.m_nLevel = nValue2;
				Game.Instance.AddNewEvent(GameETypes.Peerage_LvUp,null);
				Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr,null);
			}		
			break;
		case (byte)ItemOPType.IOT_GETHERO_PEERAGE_EXP:
			if(nValue2 > 0)
			{
				Game.Instance.AddNewEvent(GameETypes.UI_PEERAGE,null);
				string[] param = new string[1];
				param[0] = nValue2.ToString();
				object[] args = new object[3]{"GetPeerageTip",param,true};
				Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT,args);
			}
			break;
		case (byte)ItemOPType.REFRESH_EXCHANGE_TIME:
			Hero.MyHero.ExchangeTime = nValue2;	
			Game.Instance.AddNewEvent(GameETypes.UI_EXCHANGEUI,null);
			break;
		case (byte)ItemOPType.REFERSH_PEERAGE_ADDTIME:
			PeeragesManager.MyPeeragesManager.mPeerageAddTime = nValue2;
			break;
		case (byte)ItemOPType.GAMEPOINT02:
			int deta = nValue2 - Hero.MyHero.GamePoint02;
			// Negative totals are stored as 0.
			Hero.MyHero.GamePoint02 = nValue2 >= 0 ? nValue2 : 0;
			if (CopyManager.MyCopyManager.onUseGP != null)
			{
				CopyManager.MyCopyManager.onUseGP();
			}
			break;
		case (byte)ItemOPType.BACKPACKTIME :
			Hero.MyHero.HeroBackpack.m_nOpened = nValue2;
			Game.Instance.AddNewEvent(GameETypes.Item_TempPackToBasePack,null);
			break;
		case (byte)ItemOPType.MINE_ROB_TIME:
			// The comparison runs before RobTime is overwritten, so the tip shows the gain; old 2
			// and new 5 shows 3. A decrease shows no tip.
			if(MineManager.MyMineManager.RobTime < nValue2)
			{
				string sNum = (nValue2- MineManager.MyMineManager.RobTime).ToString();
				string[] param = new string[1];
				param[0] = sNum;
				object[] args = new object[3]{"Robtime",param,true};
				Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT,args);
			}
			MineManager.MyMineManager.RobTime = nValue2;
			Game.Instance.AddNewEvent(GameETypes.UI_MineInfo,null);
			break;
		case (byte)ItemOPType.MINE_BUY_TIME:
			MineManager.MyMineManager.BuyRobTime = nValue2;
			Game.Instance.AddNewEvent(GameETypes.UI_MineInfo,null);
			break;
		case (byte)ItemOPType.VIP_LEVEL_GIFT:	
			VIPManager.MyVIPManager.m_nGotVIPGift = nValue2;
			Game.Instance.AddNewEvent(GameETypes.VIP_RefreshGift);
			break;
		case (byte)ItemOPType.VIP_DAILY_GIFT:	
			// A value of 0 means the daily gift can be claimed; any other value means it cannot.
			VIPManager.MyVIPManager.m_bIsCanGetDailyGift = nValue2 == 0;
			Game.Instance.AddNewEvent(GameETypes.VIP_RefreshDailyGift);
			break;
		case (byte)ItemOPType.VIP_LEVEL:	
			// nValue2 becomes mVIPLevel and appears in the tip, while nValue1 is stored as
			// mVIPRealLevel.
			Hero.MyHero.myRoleData.mVIPLevel = nValue2;
			Hero.MyHero.myRoleData.mVIPRealLevel = nValue1;
			string[] param1 = new string[1];
			param1[0] = nValue2.ToString();
			object[] args1 = new object[3]{"GetVIPLevelTip",param1,true};
			Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT,args1);
			break;
		case (byte)ItemOPType.VIP_BUY_GAMEPOINT_TIME:
			VIPManager.MyVIPManager.BuyGamePointTime = nValue2;
			break;
		case (byte)ItemOPType.GET_MULTIPLAY_TIME:	
			CopyManager.MyCopyManager.mMultiCopyTime = nValue2;
			break;
		case (byte)ItemOPType.GET_ACTIVITY_TIME:	
			CopyManager.MyCopyManager.mLimitCopyTime = nValue2;
			break;
		case (byte)ItemOPType.GET_MULTIPLAY_BUY_TIME:	
			CopyManager.MyCopyManager.mMultiCopyBuyTime = nValue2;
			break;
		case (byte)ItemOPType.TYPE_INHERITCRYSTAL:	
			Hero.MyHero.InheritCrystal = nValue2;
			break;
		case (byte)ItemOPType.TYPE_VIPEXP://VIP经验
			VIPManager.MyVIPManager.m_nVIPEXP = nValue2;
			string[] paramExp = new string[1];
			paramExp[0] = nValue1.ToString();
			object[] argsExp = new object[3]{"GetVIPExpTip",paramExp,true};
			Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT,argsExp);
			Game.Instance.AddNewEvent(GameETypes.VIP_RefreshDailyGift);
			break;
		case (byte)ItemOPType.TYPE_REFRESH_WORLDTREE:	
			ExchangeManager.MyExchangeManager.m_nWorldTreeTime = nValue2;
			// Reaching the maximum count clears the cooldown start; below it, the cooldown
			// restarts from the current Time.time.
			if(nValue2 >= ExchangeManager.MyExchangeManager.m_nWorldTreeMaxTime)
			{
				ExchangeManager.MyExchangeManager.m_fWorldTreeCDBegin = 0;
			}
			else
			{
				ExchangeManager.MyExchangeManager.m_fWorldTreeCDBegin = Time.time;
			}
			Game.Instance.AddNewEvent(GameETypes.UI_EXCHANGEUI,null);
			break;
		case (byte)ItemOPType.TYPE_FIRSTPAY_GIFT://首冲礼包状态
			PayGiftManager.MyPayGiftManager.m_FirstPayState = (GiftStatus)nValue2;
			Game.Instance.AddNewEvent(GameETypes.PayGift_OnUpdateFirstPayGift);
			break;
		case (byte)ItemOPType.GUTOR_GAMBLE_TIME://博彩今日免费次数
			GambleManager.MyGambleManager.TodayGambleTime = nValue2;
			Game.Instance.AddNewEvent(GameETypes.Gamble_FreeTime);
			break;
		case (byte)ItemOPType.IOT_PURE_EXP://洗练经验
			RefreshManager.MyRefreshManager.m_nPureExp = nValue2;
			Game.Instance.AddNewEvent(GameETypes.RefreshEQ_RefreshPureExp);	
			break;
		case (byte)ItemOPType.IOT_PURE_LEVEL://洗练等级
			// The difference is taken before m_nPureLevel is updated, so a rise from 4 to 6 shows
			// 2 and a drop shows nothing.
			int tempIndex = nValue2 - RefreshManager.MyRefreshManager.m_nPureLevel;
			if(tempIndex > 0)
			{
				string[] param = new string[1];
				param[0] = tempIndex.ToString();
				UIFontEffectManager.AddFontEffect("PureNum", param, true, 3.0f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
			}
			RefreshManager.MyRefreshManager.m_nPureLevel = nValue2;
			Game.Instance.AddNewEvent(GameETypes.RefreshEQ_RefreshPureExp);
			break;
		case (byte)ItemOPType.IOT_PKSCORE://pk分
			int score = nValue2;
			Hero.MyHero.ArenaPoint = score;
			UTools.__LogInfo("pkscore = "+nValue1.ToString()+" = "+nValue2.ToString());
			break;
		case (byte)ItemOPType.IOT_GUILD_CONTRIBUTION:
			Hero.MyHero.RoleLoginData.GuildcCrrency = nValue2;
			if(nValue1 > 0)
			{
				UIFontEffectManager.AddFontEffect("GetGuildMerit", new string[]{nValue1.ToString()}, true, 3.0f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
			}
			if(Hero.onAttrDataChanged != null) Hero.onAttrDataChanged(Hero.E_ATTR_DATA.GEM);
			break;
		case (byte)ItemOPType.IOT_PET_PIECE:
			PetManager.MyPetManager.m_PetAllPiece = nValue2;
			if(nValue1 > 0)
			{
				UIFontEffectManager.AddFontEffect("GetPetAllPiece", new string[]{nValue1.ToString()}, true, 3.0f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
			}
			if(PetManager.MyPetManager.onRefreshPetPieceUI!=null)
				PetManager.MyPetManager.onRefreshPetPieceUI();
			break;
		case (byte)ItemOPType.IOT_WISHING_DATA:
			int ScoreNum= nValue2;
		    int id = nValue1;
			// Every activity whose id matches nValue1 has its first temp value set, not only the
			// first match.
			foreach(SingleActivity activity in ActivityManager.MyActivityManager.m_Activities)
			{
				if(activity.m_nID == id)
				{
					activity.m_TempValue[0] = ScoreNum;
				}
			}
			if(WishingScoreStoreFrame.My != null)
			{
				WishingScoreStoreFrame.My.RefreshScore(ScoreNum);
			}
			break;
		case (byte)ItemOPType.TYPE_BRANCH_TASK:
			int EXP = nValue2;
			BranchMissionManager.MyManager.curBranchEXP = EXP;
			// UpdatePeerage runs only when the experience equals exactly 150 times the current
			// group, e.g. 300 for group 2, and never at 0.
			if(EXP == BranchMissionManager.MyManager.curBranchGroup*150 && EXP != 0)
			{
				BranchMissionManager.MyManager.UpdatePeerage();
				
			}
			break;
		}
	}
	
	public void UpdateHeroRoleData(byte nType,int nValue1,int nValue2)
	{
	}



	/// <summary>
	/// arg is the NetEffeacArg built in CreateEffectFromNet. Assigning through the indexer replaces
	/// any entry already stored under the same index.
	/// </summary>
	void OnCreateEffectFromNetLoaded(UnityEngine.Object go,System.Object arg)
	{
		NetEffeacArg tmp = (NetEffeacArg)arg;
		GameObject effec = ObjectPool.poolHandle.CreateObject((GameObject)go,tmp.pos,tmp.qua);
		NetEffectObj tmpData = new NetEffectObj();
		tmpData.id = tmp.nIndex;
		tmpData.obj = effec;
		
		m_EffectOther[tmp.nIndex] = tmpData;
	}
	
	/// <summary>
	/// fData must hold five values: [0] and [1] are the x and z position, with y fixed at 0, and
	/// [2], [3], [4] are the rotation's x, z and w, with y set to 0. effid must exist in
	/// SkillPrefabConfig.dic. The effect only enters m_EffectOther when the load callback runs, so
	/// a delete before that finds nothing.
	/// </summary>
	public void CreateEffectFromNet(int effid,float[] fData,int nIndex)
	{
		m_tmpPos.x = fData[0];
		m_tmpPos.y = 0;
		m_tmpPos.z = fData[1];
		m_tmprot.x = fData[2];
		m_tmprot.y = 0;
		m_tmprot.z = fData[3];
		m_tmprot.w = fData[4];
	
		NetEffeacArg tmp = new NetEffeacArg();
		tmp.pos = m_tmpPos;
		tmp.qua = m_tmprot;
		tmp.nIndex = nIndex;
		string modelName = SkillPrefabConfig.dic[effid].m_Name;
		
		ResourceManager.MyResMgr.AddRequest(modelName,"Effect",
			new ResourceManager.RequestDelegate(OnCreateEffectFromNetLoaded),tmp,false,true);
	}
	
	/// <summary>
	/// Indexes never registered, or already removed, are ignored.
	/// </summary>
	public void DelEffectFromNet(int effIndex)
	{
		if(!m_EffectOther.ContainsKey(effIndex))
			return;
		NetEffectObj tmp = m_EffectOther[effIndex];
		MonoBehaviour.Destroy(tmp.obj);
		m_EffectOther.Remove(effIndex);
	}

	/// <summary>
	/// Dispatches on a result type code. Codes 1, 6, 39, 42, 43 and any unlisted code change
	/// nothing.
	/// </summary>
	public void CostAndReturn(byte type,int nParam,int nValue)
	{
		switch(type)
		{
		case 2:
			// nValue packs the star in its low three bits and the level above them. num is the
			// change in level*5+star; for example, old level 3 star 2 (17) and nValue 33 (level 4,
			// star 1, so 21) gives 4.
			int sp = nValue&7;
			int realnum = nValue >> 3;
			
			int num = realnum * 5 +sp
				- (Hero.MyHero.myRoleData.mSoulUpdate[nParam] * 5 + Hero.MyHero.myRoleData.mSoulUpdateStar[nParam]);
			Hero.MyHero.myRoleData.mSoulUpdate[nParam] = realnum;
			Hero.MyHero.myRoleData.mSoulUpdateStar[nParam] = sp;	
			int[] sTemp = Hero.MyHero.myRoleData.mSoulUpdate;
			int[] sStar = Hero.MyHero.myRoleData.mSoulUpdateStar;
			// The arrays are replaced by fresh seven-entry copies; entries past index 6 are
			// dropped, and a source shorter than seven would throw.
			Hero.MyHero.myRoleData.mSoulUpdate = new int[7];
			Hero.MyHero.myRoleData.mSoulUpdateStar = new int[7];
			for(int i = 0;i<7; ++i)
			{
				Hero.MyHero.myRoleData.mSoulUpdate[i] = sTemp[i];
				Hero.MyHero.myRoleData.mSoulUpdateStar[i] =sStar[i];
			}
			object[] args = new object[1]{num};
			Game.Instance.AddNewEvent(GameETypes.UI_SOULLEVEL,args);
		
			Hero.MyHero.UpdateAttrData();
			if(Instance.onShaLou != null)
				Instance.onShaLou(false);
			Game.Instance.AddNewEvent(GameETypes.SOUL_LvUp_Return,args);
			break;
		case 4:
			if(Instance.onShaLou != null)
				Instance.onShaLou(false);
			Hero.MyHero.myRoleData.mSkillTraining[nParam] = nValue;
			int[] msMastery =Hero.MyHero.myRoleData.mSkillTraining;
			// The new array is sized by SkillTraining.dic.Count; the old array must not be longer
			// than that, and a shorter one leaves the extra slots at 0.
			Hero.MyHero.myRoleData.mSkillTraining = new int[SkillTraining.dic.Count];
			for(int i = 0; i < msMastery.Length; ++i)
			{
				Hero.MyHero.myRoleData.mSkillTraining[i] =  msMastery[i];
			}
			Hero.MyHero.RefreshMainFrameAttr();
			if(Hero.onTrainningLevelUp != null)
			{
				Hero.onTrainningLevelUp(nParam);
			}

			break;
		case 6:
			break;
		case 5:
			UTools.__LogInfo("activesoul = " + nParam.ToString()+ " value  =" + nValue.ToString());
			// Any positive nValue marks the soul circle at nParam as active.
			SoulManager.MySoulManager.SoulCircleActive[nParam] = (nValue > 0 );
			Game.Instance.AddNewEvent(GameETypes.UI_SOUL_UPDATE);
			break;
		case 24:
			ArenaManager.MyArenaManager.m_fCDBeginTime = 0;
			break;
		case 32:
			RevertHeroCopyInfo(nParam,nValue);
			break;
		
		
		case 14:
			
			// The arguments are passed in the reverse order: nValue becomes the gift type and
			// nParam its parameter.
			GiftEventReturn(nValue,nParam);
			break;
		case 1:
			break;
		case 39:
			break;
		case 17:
			ExchangeCriticalInfo info = new ExchangeCriticalInfo();
			info.m_nTimes = nParam;
			info.m_nGolds = nValue;
			// Each result is appended, so the list grows with every critical exchange until
			// something clears it.
			ExchangeManager.MyExchangeManager.m_CriInfo.Add(info);
			if(ExchangeManager.MyExchangeManager.onExchangeCritical != null)
				ExchangeManager.MyExchangeManager.onExchangeCritical();
			break;
		case 42:
			break;
		case 43:
			break;
		case 41:
			// Only values 2 and 4 show a tip; onShaLou(false) is invoked for every value.
			switch(nValue)
			{
			case 2:
				UIFontEffectManager.AddFontEffect("NotEnoughGem",null, true, 3.0f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
				break;
			case 4:
				UIFontEffectManager.AddFontEffect("HeroCopyBuyMaxTime",null, true, 3.0f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
				break;
			}
			if(onShaLou != null)
				onShaLou(false);
			break;
		}
	}
	
	/// <summary>
	/// type is an int compared against GiftEventType values cast to byte; unmatched types do
	/// nothing.
	/// </summary>
	public void GiftEventReturn(int type,int param)
	{
		switch(type)
		{
			
			case (byte)GiftEventType.TYPE_FIRST_PAY_GIFT://首冲礼包状态
			int tempStatus = param;
			PayGiftManager.MyPayGiftManager.m_FirstPayState = (GiftStatus)tempStatus;
			Game.Instance.AddNewEvent(GameETypes.PayGift_OnUpdateFirstPayGift);
			break;
			case (byte)GiftEventType.TYPE_TOTAL_PAY_GIFT://累冲礼包状态
			// The low two bits are the status and the rest is the gift index; for example, 13
			// gives status 1 at index 3.
			int tempStatus1 = param & 3;
			int tempType = param >> 2;
			PayGiftManager.MyPayGiftManager.m_Status[tempType] = (GiftStatus)tempStatus1;
			Game.Instance.AddNewEvent(GameETypes.PayGift_OnUpdateTotalPayGift);
			break;
		
		case (byte)GiftEventType.GEMGIFT_RETURN://整点钻石发放,返回可以领取或消息
			if(onShaLou != null)
			onShaLou(false);
			// A param of -1 shows the not-active tip; any other value is forwarded as the
			// claimable amount.
			if(param == -1){
				object[] param2 = new object[3]{"GemGiftNotActive",null,true};
				Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT,param2);
			}
			else
			{
				object[] args = new object[1]{param};
				Game.Instance.AddNewEvent(GameETypes.GemGift_CanGet,args);
			}
		
			break;
		case (byte)GiftEventType.TYPE_GUILD_DAY_GIFT:
			// Both guild cases only queue a Guild_Combat event with a fixed argument set; no state
			// is written here.
			object[] args_0 = new object[3]{Lite.Guild.GuildEventEnum.GetGuildCombatDayGift, false, 0};
			Game.Instance.AddNewEvent (GameETypes.Guild_Combat, args_0);
			break;
		case (byte)GiftEventType.TYPE_GUILD_SESSION_GIFT:
			object[] args_1 = new object[4]{Lite.Guild.GuildEventEnum.GetGuildCombatSeasonGift, false, 0, 0};
			Game.Instance.AddNewEvent (GameETypes.Guild_Combat, args_1);
			break;
		}
	}

}

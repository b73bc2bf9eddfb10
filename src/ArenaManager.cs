/*
 * Runs the client side of PK fights, both one-on-one duels and fights against several opponents.
 * One lazily created shared instance holds the timers, ranks, opponent role data and spawned
 * GameObjects, sends requests through NetLogic, and raises delegate callbacks for the UI. A fight
 * is built in steps. ApplyOpponentsInfo requests role data one ID at a time. GetOtherRoleData
 * takes each reply from a game event, stores it and calls ApplyOpponentsInfo again until nothing
 * is left, and then PKReady prepares the hero and spawns the fighters. StartPK attaches
 * Playerskillai AI and starts the 150-second clock, SendPkResult reports the outcome and strips
 * the AI, and EndPK destroys what was spawned and restores the hero. The flags pkEnd, SendResult
 * and applying guard this sequence against re-entry, and rank-challenge floors, buffs and gifts
 * are tracked alongside it, with costs read from SceneDefine coefficients.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public partial class ArenaManager
{
    /// <summary>
    /// The one shared instance. It is created on first access through MyArenaManager or
    /// CreateInstance, and those two members never replace it once it exists.
    /// </summary>
    private static ArenaManager mInstance;	//单例模式
	private const int HeroNum = 10;
	public const int m_nCleanTimeCost = 3;
	/// <summary>
	/// Daily cap on arena duels. m_nTodayLeftTime counts down from it, and PKReady clamps
	/// m_nTodayPKTime so the count never exceeds it.
	/// </summary>
	public const int m_nMaxTodayPKTime = 10;
	public const int m_nPKTimeCost = 10;
	public const int m_nChangePlayerCost = 5;
	/// <summary>
	/// PKReady saves skills and fight power to the server only for heroes above this level, so a
	/// level-5 hero does not trigger the save but a level-6 hero does.
	/// </summary>
	public const int m_nMinLevel = 5;
	public const int m_MaxBuffSlot = 9;
	/// <summary>
	/// Time.time at which the current fight started. -1 means no fight is running, which
	/// m_fPKLeftTime passes on as -1. StartNormalPK and StartRankChallenge set it; EndPK and Clean
	/// put it back to -1.
	/// </summary>
	public float m_fPKBeginTime = -1;
	/// <summary>
	/// Time.time at which the arena cooldown began. A value of 0 or less means no cooldown.
	/// SendPkResult sets it after an arena loss, and CleanReviveTime zeroes it when offline.
	/// </summary>
	public float m_fCDBeginTime;

    public int m_nTodayPKTime;
    /// <summary>
    /// The player's current rank. AwardNum treats both -1 and 0 as unranked and gives no reward for
    /// them.
    /// </summary>
    public int m_nCurrentRank = -1;
    /// <summary>
    /// The rank the last settled reward is based on. AwardNum reads it instead of m_nCurrentRank
    /// while that reward can still be claimed.
    /// </summary>
    public int m_nLastRank = -1;
    /// <summary>
    /// Holds a GiftStatus value as an int. GetAward writes 2 right after asking the server, without
    /// waiting for a reply.
    /// </summary>
    public int m_nGotPKReward;
    /// <summary>
    /// Seconds until the next settlement. GetCanGetAwardTime shows negative values as zero.
    /// </summary>
    public float m_nGotWardLeftTime;
    public int m_nBuyPKTime = 10;
    public int m_nContinueWinning;
	/// <summary>
	/// Set by SetAutobattle and ApplyChallengePlayer. When true, StartNormalPK runs the fight at
	/// time scale 3.
	/// </summary>
	private bool m_bAutoBattle;
    /// <summary>
    /// Every read goes through CreateInstance, so the first access builds the manager, including
    /// its constructor's scene lookup and event subscription.
    /// </summary>
    public static ArenaManager MyArenaManager  {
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
			mInstance = new ArenaManager();
		}
	}
    #region function for property
    /// <summary>
    /// Seconds left in a 180-second cooldown counted from m_fCDBeginTime. For example, a cooldown
    /// started at 100 s and read at 130 s gives 150. The value is not clamped and goes negative
    /// once the window passes, so callers only treat values above 0 as an active cooldown. It
    /// returns -1 when no cooldown has begun.
    /// </summary>
    public float m_fReviveTime {
        get
		{
			if (m_fCDBeginTime > 0)
			{
				return 180 - (Time.time - m_fCDBeginTime);
			}
			return -1;
        }
    }
	/// <summary>
	/// Seconds left of a 150-second fight, clamped at 0. For example, a fight begun at 20 s and
	/// read at 200 s gives 0, which SendPkResult treats as a timeout loss. It returns -1 while
	/// m_fPKBeginTime is unset.
	/// </summary>
	public float m_fPKLeftTime {
        get
		{
			if (m_fPKBeginTime > 0)
			{
				float temp = 150 - (Time.time - m_fPKBeginTime);
				return temp > 0 ? temp : 0;
			}
			return -1;
        }
    }

	/// <summary>
	/// Duels left today, never below 0. With the cap of 10 and 12 recorded duels it returns 0
	/// instead of -2.
	/// </summary>
	public int m_nTodayLeftTime {
		get
		{
			return m_nMaxTodayPKTime - m_nTodayPKTime > 0 ? m_nMaxTodayPKTime - m_nTodayPKTime : 0;
		}
	}

	/// <summary>
	/// True for the rank, guild, angel and mine modes. These modes fight several opponents held in
	/// m_MultiOpponents and RankOpponents instead of the single opponentObj. The type is read
	/// through the shared MyArenaManager instance.
	/// </summary>
	public bool IsControlPK {
		get
		{
			return MyArenaManager.m_PkType == PKType.PK_Rank || MyArenaManager.m_PkType == PKType.PK_Guild || MyArenaManager.m_PkType == PKType.PK_Angell || MyArenaManager.m_PkType == PKType.PK_Mine;
		}
	}
    #endregion
	/// <summary>
	/// Where the hero stood before CreateMyself moved him to the arena spot. EndPK moves him back
	/// here.
	/// </summary>
	private UnityEngine.Vector3 heropos = UnityEngine.Vector3.zero;
    //声明观察者事件
	public delegate void voidDelgate();
	public voidDelgate onUpdateChallengePlayer;
	public voidDelgate onGetHeroPlayer;
	public voidDelgate onUpdateMyHeroInfo;
	public voidDelgate onUpdateChallengeInfo;
	public voidDelgate onOpenPK;
	public voidDelgate onShowInBattle;
	public voidDelgate onReceiveOpponentComplete;
	public voidDelgate onEnterArena;

    /// <summary>
    /// Signature of onEndBattle. SendPkResult passes Result_Lost or Result_Win to it.
    /// </summary>
    public delegate void ResultDelgate(PkResult r);
	public voidDelgate onStartPK;
	public voidDelgate onLeaveArena;
	public ResultDelgate onEndBattle;

    public List<PKInfo> m_BattleRecord = new List<PKInfo>();
    public List<PKPlayerInfo> m_ChallengePlayer = new List<PKPlayerInfo>();
    public PKPlayerInfo[] m_HeroPlayer = new PKPlayerInfo[10];

	/// <summary>
	/// Role data of the opponent being spawned or fought. In multi-opponent modes it is overwritten
	/// with each entry as the fighters are created, so afterwards it points at the last one.
	/// </summary>
	public RoleDataRaw m_Opponent;
	public RoleDataRaw m_Myself;
	/// <summary>
	/// Role data of the hero's helper. StartPK drops it for modes other than mine and rank, and
	/// EndPK always clears it.
	/// </summary>
	public RoleDataRaw m_Sidekick;
	/// <summary>
	/// Spawned sidekick. PKReady creates it only in mine and rank modes and sets it to null
	/// otherwise, so the start methods use its presence to choose the opponents' target.
	/// </summary>
	private GameObject SidekickObj;

    //几个关卡比武的人
    public List<RoleDataRaw> m_MultiOpponents = new List<RoleDataRaw>(); 

    /// <summary>
    /// The spawned single opponent. While it is non-null, PKReady refuses to start another fight.
    /// </summary>
    private GameObject opponentObj;
	/// <summary>
	/// Fighters spawned in multi-opponent modes, in m_MultiOpponents order. UpdateOpponentAttrData
	/// indexes them together with that list, and EndPK destroys and clears them.
	/// </summary>
	public List <GameObject> RankOpponents; 

	/// <summary>
	/// The mode of the current or last fight. PKReady sets it before anything reads it through
	/// IsControlPK.
	/// </summary>
	public PKType m_PkType = PKType.PK_Arena;
	/// <summary>
	/// Cached usePhoton component. Each Create method looks it up again when it is null, and
	/// without it they spawn nothing.
	/// </summary>
	private usePhoton m_Photon;

    public delegate void MinePkRewardHandle(byte type,int num);

    public MinePkRewardHandle OnMinePkRewardHandle;

    #region PK时该召唤的物品，以便PK时清除
	/// <summary>
	/// Objects summoned during a fight. SendPkResult removes their Playerskillai, and EndPK
	/// destroys them (Trap objects through DistroySelf) and empties the list.
	/// </summary>
	public List<GameObject> ObjInPK = new List<GameObject>();
	#endregion
	
    #region 城战保存的相关参数
	public int m_nCastleID = -1;
	public int m_nIndex = -1;
	/// <summary>
	/// Saved HP of a castle opponent; -1 means none. StartNormalPK applies it in castle fights, and
	/// a castle loss reports it to the server.
	/// </summary>
	public int m_nLeftHP = -1;
	public int CastleScore = -1;
	#endregion

    /// <summary>
    /// False from PKReady until EndPK runs. While it is false, PKReady will not start another
    /// fight.
    /// </summary>
    public bool pkEnd = true;

    /// <summary>
    /// Time of the last refresh request that ApplyRefreshPlayer let through. It is null until the
    /// first one.
    /// </summary>
    DateTime? RefreshClickTime;
	
	/// <summary>
	/// Looks for the PhotonScripts object once; if the scene lacks it, the Create methods retry
	/// later. It also subscribes OnGameEventHander to Game's event stream, so game events reach the
	/// UI delegates from construction on.
	/// </summary>
	public ArenaManager()
	{
		GameObject obj = GameObject.Find("PhotonScripts");
		if (obj)
		{
			m_Photon = obj.GetComponent<usePhoton>();
		}
        Game.Instance.onGameEvent += new Game.OnGameEventHandler(OnGameEventHander);
	}

	/// <summary>
	/// Returns per-player arena state to its defaults. Spawned objects are not destroyed here, only
	/// their references dropped. m_Photon is cleared so the next spawn looks it up again. Setting
	/// applying to false also restarts its timer through the setter.
	/// </summary>
	public void Clean()
	{
		m_fCDBeginTime = 0;
		m_fPKBeginTime = -1;
		m_nCurrentRank = -1;
		m_nLastRank = -1;
		m_nTodayPKTime = 0;
		m_nBuyPKTime = 10;
		m_nGotPKReward = 0;
		m_bAutoBattle = false;
		m_PkType = PKType.PK_Arena;
		m_Opponent = null;
		m_Sidekick = null;
		m_Myself = null;
		opponentObj = null;
		heropos = UnityEngine.Vector3.zero;
		m_Photon = null;
		applying = false;
		m_CurrentBuffSlot = 1;
		bcantmove = false;
		pkEnd = true;
	}

	//设置自动战斗
	public void SetAutobattle(bool auto)
	{
		m_bAutoBattle = auto;
	}
	
	//请求领取对战奖励
	public void GetAward()
	{
        // Only acts when online. It asks the server through CostMoneyAndOther, shows the busy
        // indicator through onShaLou, and marks the reward as got (2) without waiting for the
        // reply.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(14, 0, 5, null, -1);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
            m_nGotPKReward = 2;
        }
	}

	//请求消除冷却时间
	public void CleanReviveTime()
	{
        // Online, the server is asked to clear the cooldown and m_fCDBeginTime is left for the
        // reply to change. Offline, the cooldown is cleared locally at once.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(24, 0, -1, null, -1);
        }
        else
        {
            m_fCDBeginTime = 0;
        }
	}
	
	public int GetMyFightPower()
	{
		return Hero.MyHero.mFightPower;

	}

	public int GetMyRank()
	{
		return m_nCurrentRank;
	}
	
	/// <summary>
	/// Number of reward tiers in pkward.dic.
	/// </summary>
	public int ArenaWardNum
	{
		get
		{
			return pkward.dic.Count;
		}
	}
	
	/// <summary>
	/// Walks pkward.dic in its enumeration order and returns the tier at position index. max gets
	/// that tier's key, min gets one past the previous key (0 for the first tier), and the result
	/// is the tier's pkPoint times 48. For keys 10 and 50 and index 1, this gives min 11 and max
	/// 50. An index past the end returns 0, with min one past the last key and max 0.
	/// </summary>
	public int ArenaWard(int index, ref int min, ref int max)
	{
		int i = 0;
		min = 0;
		max = 0;
		foreach (int key in pkward.dic.Keys)
		{
			if (i == index)
			{
				max = key;
				return pkward.dic[key].pkPoint * 48;
			}
			min = key + 1;
			i++;
		}
		return 0;
	}
	
	/// <summary>
	/// Fills the time left to the next settlement; true while the settled reward waits to be
	/// claimed (m_nGotPKReward holds a GiftStatus: 1 can get, 2 got).
	/// </summary>
	public bool GetCanGetAwardTime(ref TimeSpan left)
	{
		// Negative remaining times are shown as zero. The return value depends only on the reward
		// status, not on the time.
		left = TimeSpan.FromSeconds(Mathf.Max(0f, m_nGotWardLeftTime));
		return m_nGotPKReward == (int)GiftStatus.Gift_CanGet;
	}

	/// <summary>
	/// Finds the reward tier for a rank. With a claimable reward it uses m_nLastRank, otherwise
	/// m_nCurrentRank. Ranks -1 and 0 leave all three outputs at 0.
	/// </summary>
	public void AwardNum(ref int nGold, ref int nPeerage, ref int pkpoint)
	{
		TimeSpan tm = new TimeSpan();
		bool bGet = GetCanGetAwardTime(ref tm);
		nGold = 0;
		nPeerage = 0;
		pkpoint = 0;
		
		if (bGet)
		{
            // Takes the first tier in enumeration order whose nLevel is at least the rank. If none
            // matches, the fields of the last tier enumerated remain. For example, nLevels 10 and
            // 100 with rank 50 pick the second tier, and rank 500 also ends on the second tier.
            if (m_nLastRank != -1 && m_nLastRank != 0)
            {
                foreach (int key in pkward.dic.Keys)
                {
                    if (m_nLastRank - pkward.dic[key].nLevel <= 0)
                    {
                        nGold = pkward.dic[key].nMoney;
                        nPeerage = pkward.dic[key].reputation;
                        pkpoint = pkward.dic[key].pkPoint;
                        break;
                    }
                    nGold = pkward.dic[key].nMoney;
                    nPeerage = pkward.dic[key].reputation;
                    pkpoint = pkward.dic[key].pkPoint;
                }
            }
		}
		else
		{
            // Same first-match lookup on the current rank, but with no fallback: a rank beyond
            // every tier leaves all three outputs at 0.
            if (m_nCurrentRank != -1 && m_nCurrentRank != 0)
            {
                foreach (int key in pkward.dic.Keys)
                {
                    if (m_nCurrentRank - pkward.dic[key].nLevel <= 0)
                    {
                        nGold = pkward.dic[key].nMoney;
                        nPeerage = pkward.dic[key].reputation;
                        pkpoint = pkward.dic[key].pkPoint;
                        break;
                    }
                }
            }
		}
	}
	
	//获取竞技信息
	public void ApplyArenaInfo()
	{
        // Online only. The reply arrives through NetLogic and is not handled here.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_GetPkInfo();
        }
    }

	//请求购买竞技场次数
	public void ApplyBuyPKTime()
	{
	}
	
	//请求刷新对战列表
	public void ApplyRefreshPlayer()
	{
        // Throttles refresh requests. A click within 3 seconds of the last accepted one shows the
        // RefreshPlayerTime font effect and sends nothing. Rejected clicks do not restart the
        // window: a click accepted at 0 s makes clicks at 2 s fail and a click at 4 s pass. The
        // first click only records the time and goes through. The time is recorded even when the
        // network check below then fails.
        DateTime now = LocalTimeAdjustment.Localtimeadjustment.Now;
        if (RefreshClickTime == null)
        {
            RefreshClickTime = LocalTimeAdjustment.Localtimeadjustment.Now;
        }
        else
        {
            TimeSpan d;
            d = now - RefreshClickTime.Value;
            if (d.TotalSeconds > 3)
            {
                RefreshClickTime = LocalTimeAdjustment.Localtimeadjustment.Now;
            }
            else
            {
                object[] param = { "RefreshPlayerTime", null, true };
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                return;
            }
        }

        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_GetPkPlayerInfo();
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
        }
	}

	public void ApplyHeroPlayer()
	{
        if (Game.Instance.NetWorkOk())
        {
        }
	}
	/// <summary>
	/// 请求挑战，玩家ID，打完是不是自己玩
	/// </summary>
	/// <param name="PlayerID"></param>
	/// <param name="bIsAutoBattle"></param>
	public void ApplyChallengePlayer(long PlayerID, bool bIsAutoBattle = false)
	{
		// Challenging oneself is silently ignored.
		if (Hero.MyHero.myRoleData.RoleID == PlayerID)
		{
			return;
		}
		
		// Only arena fights honour the cooldown; other modes may challenge during it.
		if (m_fReviveTime>0 && m_PkType == PKType.PK_Arena)
		{
			object[] param = { "PKCD", null, true };
			Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);

			return;
		}

        if (Game.Instance.NetWorkOk())
        {
            // With no free duels left, a confirmation box is shown instead. Its OK handler,
            // ApplyChallengePlayerOK, receives PlayerID as args[0].
            if (m_nTodayLeftTime <= 0)
            {
                object[] param = { PlayerID };
                MessageBox.Show("tip", "TournamentButCount", new string[] { 10.ToString() }, param, ApplyChallengePlayerOK, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP);
            }
            else
            {
                NetLogic.Instance.NetWork_PkStart(PlayerID);
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou.Invoke(true);
                }
            }
            // The auto-battle choice is stored whether the request was sent or the box was shown;
            // StartNormalPK reads it later. It is not stored when offline.
            m_bAutoBattle = bIsAutoBattle;
        }
	}
	//请求挑战层主
	public void ApplyChallengeGuardian(int castle, long playerid)
	{
        // Castle guardian challenges skip the cooldown and daily-count checks and always name
        // PK_Castle as the type.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.Castle_ChallengeGuardian(castle, playerid, PKType.PK_Castle);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
        }
	}
	
    //请求竞技场第二次挑战回应
    void ApplyChallengePlayerOK(object[] args)
    {
        // Checks locally that the hero has at least 10 gems before sending the start request. The
        // player ID is unboxed from args[0] as a long, so the array must carry a long there. This
        // method only checks the balance and deducts nothing.
        if (Hero.MyHero.Gem < 10)
        {
            MessageBox.Show("tip", "NotEnoughDimand", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP);
        }
        else
        {
            NetLogic.Instance.NetWork_PkStart((long)args[0]);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
        }
    }

	//请求更换对手
	public void ApplyChangeChallengePlayer()
	{
	}
	
	/// <summary>
	/// Fills the reward shown for a result. All outputs stay 0 for other PK types and for results
	/// other than win or loss. Arena wins read the coefficients at index (int)result, and losses at
	/// index 1. Mine wins take gold from MineManager keyed by the opponent's name, so m_Opponent
	/// must be set; AP stays 0 for mine fights.
	/// </summary>
	public void GetPkResultAward(PkResult result, out int nGold, out int nPeerage, out int nAP)
	{
		nGold = 0;
		nPeerage = 0;
		nAP = 0;
        if (m_PkType == PKType.PK_Arena)
        {
            if (result == PkResult.Result_Win)
            {
                nGold = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ArenaEnd_Gold, (int)result);
                nPeerage = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ArenaEnd_Peerage, (int)result);
                nAP = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ArenaEnd_AP, (int)result);
            }

            if (result == PkResult.Result_Lost)
            {
                nGold = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ArenaEnd_Gold, 1);
                nPeerage = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ArenaEnd_Peerage, 1);
                nAP = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ArenaEnd_AP, 1);
            }
        }

        if (m_PkType == PKType.PK_Mine)
        {
            if (result == PkResult.Result_Win)
            {
                nGold = MineManager.MyMineManager.GetResultAward(m_Opponent.RoleName);
                nPeerage = 0;
            }
            else
            {
                nGold = 0;
                nPeerage = 0;
            }
        }
	}
    //检查PK已经失败
    bool PKLost()
    {
        if (m_Sidekick != null)
        {
        	return Hero.MyHero.HP == 0 && m_Sidekick.HP == 0;
        }
        else
        {
            return Hero.MyHero.HP == 0;
        }
    }
    //发送PK结果
	public bool SendResult = true;
    /// <summary>
    /// Defeated opponents in rank and mine fights, reset by StartRankChallenge. SendPkResult counts
    /// a win once it reaches RankOpponents.Count.
    /// </summary>
    public int m_nKilledPlayer;
    /// <summary>
    /// Whole seconds the last reported fight lasted, never less than 1.
    /// </summary>
    public int m_nPKTime;
    /// <summary>
    /// Reports the outcome only while online and while SendResult is false, then resets the time
    /// scale and strips Playerskillai from every fighter. A loss (hero side dead, or the clock at
    /// 0) is checked before a win. Rank and mine fights count as won only when every RankOpponents
    /// entry is killed; until then the method returns early. The guild, angel and castle paths also
    /// return early. Every early return skips the AI cleanup at the end.
    /// </summary>
    public void SendPkResult()
    {
        if (Game.Instance.NetWorkOk() && !SendResult)
        {
			// Truncated to whole seconds. A fight started at 10.0 s and reported at 10.4 s gives
			// 0, which is raised to 1.
			m_nPKTime = (int)(Time.time - m_fPKBeginTime);
			m_nPKTime = m_nPKTime <= 0 ? 1 : m_nPKTime;
            if (PKLost() || m_fPKLeftTime<=0)
            {               
                if (m_PkType == PKType.PK_Rank)
                {
                    // A rank loss reports the floor and time with outcome 0, then falls through to
                    // the shared loss handling below. Only arena losses start the cooldown there.
                    NetLogic.Instance.rankchallenge_endlayer((byte)m_nCurrentRankFloor, m_nPKTime, 0);
                }
                else if (m_PkType == PKType.PK_Guild)
                {
                    NetLogic.Instance.GuildPKEnd(m_MultiOpponents[0].RoleID, 0,m_MultiOpponents[0].RoleName);
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou.Invoke(true);
                    }
                    return;
                }
                else if (m_PkType == PKType.PK_Angell)
                {
                    NetLogic.Instance.ApplyAngellCombatEnd(0);
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou.Invoke(true);
                    }
                    return;
                }
                else if (m_PkType == PKType.PK_Castle)
                {
                    NetLogic.Instance.Castle_ChallengeGuardianEnd(m_Opponent.RoleID, Hero.MyHero.myRoleData.RoleID, GuildPKManager.MyManager.CastleID, GuildPKManager.MyManager.pkplayerinfex, m_nLeftHP);
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou.Invoke(true);
                    }
                    SendResult = true;
                    return;
                }
                else if (m_PkType == PKType.PK_Mine)
                {
                    // Mine losses send the first queued opponent's ID first and the hero's second.
                    // Other modes do the same with m_Opponent. The win paths below swap this
                    // order.
                    NetLogic.Instance.NetWork_PkEnd(m_MultiOpponents[0].RoleID, Hero.MyHero.myRoleData.RoleID, (byte)m_PkType);
                }
                else
                {
                    NetLogic.Instance.NetWork_PkEnd(m_Opponent.RoleID, Hero.MyHero.myRoleData.RoleID, (byte)m_PkType);
                }

                if (m_PkType == PKType.PK_Arena)
                {
                    // Only arena losses start the 180-second cooldown read by m_fReviveTime.
                    m_fCDBeginTime = Time.time;
                }
                if (onEndBattle != null)
                {
                    onEndBattle(PkResult.Result_Lost);
                }
            }
            else if (m_PkType == PKType.PK_Rank)
            {
                // A rank win needs every spawned opponent killed. Until then nothing is sent and
                // the method returns before the cleanup, so it can be called repeatedly during the
                // fight. A rank win raises no onEndBattle.
                if (m_nKilledPlayer >= RankOpponents.Count)
                {
                    NetLogic.Instance.rankchallenge_endlayer((byte)m_nCurrentRankFloor, m_nPKTime, 1);
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou.Invoke(true);
                    }
                }
                else
                {
                    return;
                }
            }
            else if (m_PkType == PKType.PK_Mine)
            {
                if (m_nKilledPlayer >= RankOpponents.Count)
                {
                    // Mine win: hero ID first, opponent ID second, then onEndBattle with
                    // Result_Win.
                    NetLogic.Instance.NetWork_PkEnd(Hero.MyHero.myRoleData.RoleID, m_MultiOpponents[0].RoleID, (byte)m_PkType);
                    if (onEndBattle != null && m_PkType != PKType.PK_Chest)
                    {
                        onEndBattle(PkResult.Result_Win);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
               if (m_PkType == PKType.PK_Guild)
               {
                   NetLogic.Instance.GuildPKEnd(m_MultiOpponents[0].RoleID, 1, m_MultiOpponents[0].RoleName);
                   if (GlobalTools.Instance.onShaLou != null)
                   {
                       GlobalTools.Instance.onShaLou.Invoke(true);
                   }
                   return;
               }
               else if (m_PkType == PKType.PK_Angell)
               {
                   NetLogic.Instance.ApplyAngellCombatEnd(1);
                   if (GlobalTools.Instance.onShaLou != null)
                   {
                       GlobalTools.Instance.onShaLou.Invoke(true);
                   }
                   return;
               }
               else if (m_PkType == PKType.PK_Castle)
               {
                   NetLogic.Instance.Castle_ChallengeGuardianEnd(Hero.MyHero.myRoleData.RoleID, m_Opponent.RoleID, GuildPKManager.MyManager.CastleID, GuildPKManager.MyManager.pkplayerinfex, 0);
                   if (GlobalTools.Instance.onShaLou != null)
                   {
                       GlobalTools.Instance.onShaLou.Invoke(true);
                   }
                   SendResult = true;
                   return;
               }
               else
               {
                   NetLogic.Instance.NetWork_PkEnd(Hero.MyHero.myRoleData.RoleID, m_Opponent.RoleID, (byte)m_PkType);
                   if (onEndBattle != null && m_PkType != PKType.PK_Chest)
                   {
                       onEndBattle(PkResult.Result_Win);
                   }
               }
            }
            // Marks the result as sent for the rank, mine, arena and other paths that reach this
            // point.
            SendResult = true;
        }
        // Runs even when nothing was sent, for example offline. It resets any speed-up and removes
        // the Playerskillai components but leaves the GameObjects for EndPK to destroy.
        Time.timeScale = 1;
        Playerskillai obj = Hero.MyHero.heroObj.GetComponent<Playerskillai>();
        if (obj != null)
        {
        	GameObject.Destroy(obj);
        }
        if (opponentObj != null)
        {
            Playerskillai opponent = opponentObj.GetComponent<Playerskillai>();
            if (opponent != null)
            {
            	GameObject.Destroy(opponent);
            }
        }
        if (RankOpponents != null)
        {
        	foreach (GameObject ot in RankOpponents)
        	{
        		if (ot != null)
        		{
		            Playerskillai rankot = ot.GetComponent<Playerskillai>();
		            if (rankot != null)
		            {
		            	GameObject.Destroy(rankot);
		            }
        		}
        	}
        }
        if (ObjInPK != null)
        {
            foreach (GameObject ot in ObjInPK)
            {
                if (ot != null)
                {
                    Playerskillai rankot = ot.GetComponent<Playerskillai>();
                    if (rankot != null)
                    {
                        GameObject.Destroy(rankot);
                    }
                }
            }
        }
    }
	
	/// <summary>
    /// PK 加速
	/// </summary>
    public void SetPKTimeScale()
    {
        if (SendResult)
        {
            return;
        }
        Time.timeScale += 1.05f;
        if (Time.timeScale > 3.1f)
        {
            Time.timeScale = 1;
        }
    }

	//创建对手和他的宠物
	public GameObject CreateOpponent()
	{
        if (GameSceneManager.s_LoadScene)
        {
        	return null;
        }

		if (m_Photon == null)
		{
			GameObject obj = GameObject.Find("PhotonScripts");
			if (obj)
			{
				m_Photon = obj.GetComponent<usePhoton>();
			}
		}

        if (m_Photon != null)
        {
            if (MyArenaManager.IsControlPK && m_MultiOpponents.Count > 0)
            {
                m_Opponent = m_MultiOpponents[0];
                m_MultiOpponents.RemoveAt(0);
            }
			// here rarely
			GameObject positionA = GameObject.Find("PositionA");
			GameObject positionB = GameObject.Find("PositionB");
			
			if (MyArenaManager.IsControlPK)
			{
				if (m_MultiOpponents.Count == 1)
				{
					// if 2
					positionB = GameObject.Find("PositionC");
				}
				else if (m_MultiOpponents.Count == 0)
				{
					// if 3
					positionB = GameObject.Find("PositionD");
				}
			}
			// end here
			int nTeamIndex = (m_Opponent.RoleType-1)*2 + m_Opponent.Sex;
            if (nTeamIndex < 0 || nTeamIndex > usePhoton.PlayerModels.Length)
			{
				nTeamIndex = 0;                
			}
			//创建按职业和性别初始化的角色
			Transform deputy = GameObject.Instantiate(usePhoton.PlayerModels[nTeamIndex],positionB.transform.position, Quaternion.identity) as Transform;
			PlayerController deputyCtrl = deputy.gameObject.GetComponent<PlayerController>();

			//数据设置移动到StartPK
			//创建对手和设置角色属性
			deputyCtrl.UpdateNoMasterRoleData(m_Opponent);
			deputyCtrl.ResetRoledataW(m_Opponent);
			deputyCtrl.RefreshEquipment();
			deputyCtrl.UpdatePlayerSkill();
			
			//创建对手人物属性
			m_Opponent.m_AttrData.m_Controller = deputyCtrl;
			m_Opponent.m_AttrData.InitHeroAttrData(m_Opponent.RoleType);
			m_Opponent.m_AttrData.UpdatePlayerBaseAttr();

			for (int i = 0; i<(int)FinalAttrIndex.PLAYER_ATTR_COUNT; i++) 
			{
				m_Opponent.m_AttrData.UpdatePlayerAdvanceAttr((FinalAttrIndex)i);
			}
			m_Opponent.m_AttrData.DataMove();
            // The opponent starts with full MP at the computed maximum.
            m_Opponent.MP = m_Opponent.m_AttrData.GetHeroMaxSp();
			Health health = deputy.gameObject.GetComponent<Health>();
			if (health)
			{
				// Health takes the computed max HP. defs indices 0 to 4 hold armour class and
				// cold, fire, light and poison resistance, in that order.
				health.MaxHP = m_Opponent.m_AttrData.GetHeroMaxHp();
				
				health.defs[0] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_ARMOR_CLASS, true);
				health.defs[1] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_COLD_RES, true);
				health.defs[2] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_FIRE_RES, true);
				health.defs[3] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_LIGHT_RES, true);
				health.defs[4] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_POISON_RES, true);
			}
			
			PlayerAnimation ph = deputy.gameObject.GetComponent<PlayerAnimation>();
			if (ph != null)
			{
			    ph.m_bIsOpponent = true;
			}
			
			//处理其宠物
			if (m_Opponent.m_Pets[0] != null)
			{
				m_Opponent.m_Pets[0].m_Master = deputyCtrl;
				m_Opponent.m_Pets[0].CallPet();
			}
            return deputy.gameObject;
        }
        return null;
	}

	/// <summary>
	/// Spawns the sidekick from m_Sidekick at PositionE and flags it as a sidekick on both the
	/// controller and Health. Returns null while loading, without usePhoton, or without sidekick
	/// data. Unlike CreateOpponent, it binds the pet to the controller but does not call it out.
	/// </summary>
	public GameObject CreateSidekick()
	{
        if (GameSceneManager.s_LoadScene)
        {
        	return null;
        }
		if (m_Photon == null)
		{
			GameObject obj = GameObject.Find("PhotonScripts");
			if (obj)
			{
				m_Photon = obj.GetComponent<usePhoton>();
			}
		}

        if (m_Photon != null && m_Sidekick != null)
        {
			// here rarely
			GameObject positionA = GameObject.Find("PositionA");
			GameObject positionE = GameObject.Find("PositionE");
			// end here
			int nTeamIndex = (m_Sidekick.RoleType-1)*2 + m_Sidekick.Sex;
            if (nTeamIndex < 0 || nTeamIndex > usePhoton.PlayerModels.Length)
			{
				nTeamIndex = 0;                
			}
			//创建按职业和性别初始化的角色
			Transform sidekick = GameObject.Instantiate(usePhoton.PlayerModels[nTeamIndex],positionE.transform.position, Quaternion.identity) as Transform;
			PlayerController sidekickCtrl = sidekick.gameObject.GetComponent<PlayerController>();
			//数据设置移动到StartPK
			//创建对手和设置角色属性
			sidekickCtrl.UpdateNoMasterRoleData(m_Sidekick);
			sidekickCtrl.ResetRoledataW(m_Sidekick);
			sidekickCtrl.RefreshEquipment();
            sidekickCtrl.SetFaceDir(positionE.transform.position - sidekick.position, true);
			sidekickCtrl.UpdatePlayerSkill();
            sidekickCtrl.m_bsidekick = true;
			//创建对手人物属性
			m_Sidekick.m_AttrData.m_Controller = sidekickCtrl;
			m_Sidekick.m_AttrData.InitHeroAttrData(m_Sidekick.RoleType);
			m_Sidekick.m_AttrData.UpdatePlayerBaseAttr();
			for (int i = 0; i<(int)FinalAttrIndex.PLAYER_ATTR_COUNT; i++) 
			{
				m_Sidekick.m_AttrData.UpdatePlayerAdvanceAttr((FinalAttrIndex)i);
			}
			m_Sidekick.m_AttrData.DataMove();
            m_Sidekick.MP = m_Sidekick.m_AttrData.GetHeroMaxSp();
			Health health = sidekick.gameObject.GetComponent<Health>();
			if (health)
			{
				health.MaxHP = m_Sidekick.m_AttrData.GetHeroMaxHp();
				
				health.defs[0] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_ARMOR_CLASS, true);
				health.defs[1] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_COLD_RES, true);
				health.defs[2] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_FIRE_RES, true);
				health.defs[3] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_LIGHT_RES, true);
				health.defs[4] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_POISON_RES, true);
			    health.m_bIsSidekick = true;
			}
			
			PlayerAnimation ph = sidekick.gameObject.GetComponent<PlayerAnimation>();
			if (ph != null)
			{
			    ph.m_bIsOpponent = true;
			}
			
			//处理其宠物
			if (m_Sidekick.m_Pets[0] != null)
			{
				m_Sidekick.m_Pets[0].m_Master = sidekickCtrl;
			}
            return sidekick.gameObject;
        }
        return null;
	}

    /// <summary>
    /// Variant of CreateSidekick that spawns at the hero's current position. It does not check for
    /// scene loading, gives the controller its own new ActionManager, and sets neither sidekick
    /// flag. The attribute and Health setup is the same.
    /// </summary>
    public  GameObject CreateSidekickCopy()
    {
        if (m_Photon == null)
        {
            GameObject obj = GameObject.Find("PhotonScripts");
            if (obj)
            {
                m_Photon = obj.GetComponent<usePhoton>();
            }
        }

        if (m_Photon != null && m_Sidekick != null)
        {
            int nTeamIndex = (m_Sidekick.RoleType - 1) * 2 + m_Sidekick.Sex;
            if (nTeamIndex < 0 || nTeamIndex > usePhoton.PlayerModels.Length)
            {
                nTeamIndex = 0;
            }
            //创建按职业和性别初始化的角色
            Transform sidekick = GameObject.Instantiate(usePhoton.PlayerModels[nTeamIndex], Hero.MyHero.heroObj.transform.position, Quaternion.identity) as Transform;
            PlayerController sidekickCtrl = sidekick.gameObject.GetComponent<PlayerController>();
            //数据设置移动到StartPK
            //创建对手和设置角色属性
            sidekickCtrl.UpdateNoMasterRoleData(m_Sidekick);
            sidekickCtrl.ResetRoledataW(m_Sidekick);
            sidekickCtrl.RefreshEquipment();
            sidekickCtrl.UpdatePlayerSkill();
            //创建对手人物属性
            sidekickCtrl.m_ActionManager = new ActionManager();
            m_Sidekick.m_AttrData.m_Controller = sidekickCtrl;
            m_Sidekick.m_AttrData.InitHeroAttrData(m_Sidekick.RoleType);
            m_Sidekick.m_AttrData.UpdatePlayerBaseAttr();
            for (int i = 0; i < (int)FinalAttrIndex.PLAYER_ATTR_COUNT; i++)
            {
                m_Sidekick.m_AttrData.UpdatePlayerAdvanceAttr((FinalAttrIndex)i);
            }
            m_Sidekick.m_AttrData.DataMove();
            m_Sidekick.MP = m_Sidekick.m_AttrData.GetHeroMaxSp();
            Health health = sidekick.gameObject.GetComponent<Health>();
            if (health)
            {
                health.MaxHP = m_Sidekick.m_AttrData.GetHeroMaxHp();

                health.defs[0] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_ARMOR_CLASS, true);
                health.defs[1] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_COLD_RES, true);
                health.defs[2] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_FIRE_RES, true);
                health.defs[3] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_LIGHT_RES, true);
                health.defs[4] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_POISON_RES, true);
            }

            PlayerAnimation ph = sidekick.gameObject.GetComponent<PlayerAnimation>();
            if (ph != null)
            {
                ph.m_bIsOpponent = true;
            }

            //处理其宠物
            if (m_Sidekick.m_Pets[0] != null)
            {
                m_Sidekick.m_Pets[0].m_Master = sidekickCtrl;
            }
            return sidekick.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Spawns every entry of m_MultiOpponents in order, at PositionB, PositionC and PositionD for
    /// indices 0, 1 and 2, tags each one Enemy, and returns them in the same order. m_Opponent is
    /// left pointing at the last entry. Returns null while loading, and an empty list without
    /// usePhoton.
    /// </summary>
    public List<GameObject> CreateRankOpponents()
    {
        if (GameSceneManager.s_LoadScene)
        {
            return null;
        }

        if (m_Photon == null)
        {
            GameObject obj = GameObject.Find("PhotonScripts");
            if (obj)
            {
                m_Photon = obj.GetComponent<usePhoton>();
            }
        }
        List<GameObject> opponents = new List<GameObject>();
        if (m_Photon != null)
		{
			for (int i = 0; i < m_MultiOpponents.Count; i++)
			{
				m_Opponent = m_MultiOpponents[i];
				// here rarely
				GameObject positionA = GameObject.Find("PositionA");
                GameObject positionB = null;
                if (MyArenaManager.IsControlPK)
                {
                    if (i==2)
                    {
                        // if 3
                        positionB = GameObject.Find("PositionD");
                    }
                    else if (i==1)
                    {
                        // if 2
                        positionB = GameObject.Find("PositionC");
                    }
                    else if (i==0)
                    {
                        positionB = GameObject.Find("PositionB");
                    }
                }
				// end here
			
				int nTeamIndex = (m_Opponent.RoleType-1)*2 + m_Opponent.Sex;
	            if (nTeamIndex < 0 || nTeamIndex > usePhoton.PlayerModels.Length)
				{
					nTeamIndex = 0;                
				}
				
				//创建按职业和性别初始化的角色
				Transform deputy = GameObject.Instantiate(usePhoton.PlayerModels[nTeamIndex],positionB.transform.position, Quaternion.identity) as Transform;
	            PlayerController deputyCtrl = deputy.gameObject.GetComponent<PlayerController>();
				
				//数据设置移动到StartPK
				//创建对手和设置角色属性
				deputyCtrl.UpdateNoMasterRoleData(m_Opponent);
				deputyCtrl.ResetRoledataW(m_Opponent);
				deputyCtrl.RefreshEquipment();
				deputyCtrl.UpdatePlayerSkill();
				
				//创建对手人物属性
				m_Opponent.m_AttrData.m_Controller = deputyCtrl;
				m_Opponent.m_AttrData.InitHeroAttrData(m_Opponent.RoleType);
				m_Opponent.m_AttrData.UpdatePlayerBaseAttr();
	
				for (int j = 0; j<(int)FinalAttrIndex.PLAYER_ATTR_COUNT; j++) 
				{
					m_Opponent.m_AttrData.UpdatePlayerAdvanceAttr((FinalAttrIndex)j);
				}
				m_Opponent.m_AttrData.DataMove();
                m_Opponent.MP = m_Opponent.m_AttrData.GetHeroMaxSp();
				Health health = deputy.gameObject.GetComponent<Health>();
				if (health)
				{
					// m_MainHealth is linked here because StartRankChallenge sets MaxHP through
					// it.
					deputyCtrl.m_MainHealth = health;
					health.MaxHP = m_Opponent.m_AttrData.GetHeroMaxHp();
					
					health.defs[0] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_ARMOR_CLASS, true);
					health.defs[1] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_COLD_RES, true);
					health.defs[2] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_FIRE_RES, true);
					health.defs[3] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_LIGHT_RES, true);
					health.defs[4] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_POISON_RES, true);
				}
				
				PlayerAnimation ph = deputy.gameObject.GetComponent<PlayerAnimation>();
				if (ph != null)
				{
				    ph.m_bIsOpponent = true;
				}
				
				//处理其宠物
				if (deputyCtrl.mRoleData.DataRaw.m_Pets[0] != null)
				{
					deputyCtrl.mRoleData.DataRaw.m_Pets[0].m_Master = deputyCtrl;
					deputyCtrl.mRoleData.DataRaw.m_Pets[0].CallPet();
				}

                deputy.gameObject.tag = "Enemy";
                opponents.Add(deputy.gameObject);
			}
        }
        return opponents;
	}
	
	//设置自己的参赛状态
	public GameObject CreateMyself()
	{
		if (m_Photon == null)
		{
			GameObject obj = GameObject.Find("PhotonScripts");
			if (obj)
			{
				m_Photon = obj.GetComponent<usePhoton>();
			}
		}

        if (m_Photon != null)
		{
			// here rarely
			GameObject positionA = GameObject.Find("PositionA");
			GameObject positionB = GameObject.Find("PositionB");
			// end here
			
			int nTeamIndex = (Hero.MyHero.RoleType-1)*2 + Hero.MyHero.Sex;
            if (nTeamIndex < 0 || nTeamIndex > usePhoton.PlayerModels.Length)
			{
				nTeamIndex = 0;                
			}
			
			Hero.MyHero.HP = Hero.MyHero.MaxHP;
			Hero.MyHero.MP = Hero.MyHero.MaxMP;
			heropos = Hero.MyHero.heroObj.transform.position;
			Hero.MyHero.heroObj.transform.position = positionA.transform.position;
			Hero.MyHero.m_Controller.SetFaceDir(positionB.transform.position-Hero.MyHero.heroObj.transform.position, true);
            if (Hero.MyHero.m_Controller.PetOutside != null && Hero.MyHero.m_Controller.PetOutside.PetObj != null)
            {
                Hero.MyHero.m_Controller.PetOutside.PetObj.transform.position = Hero.MyHero.m_Controller.PetPosition[0].transform.position;
                Hero.MyHero.m_Controller.PetOutside.PetObj.transform.LookAt (positionB.transform.position);
            }
			// Buffs are cleared before the mode buff is applied. HP is topped up again afterwards,
			// so the hero enters the fight full even when the buff changes HP or MaxHP.
			Hero.MyHero.m_Controller.CleanBuff();
			if (m_PkType == PKType.PK_Rank)
			{
				Hero.MyHero.m_Controller.PefromBuff(10000);
				if (Hero.MyHero.HP != Hero.MyHero.MaxHP)
				{
					Hero.MyHero.HP = Hero.MyHero.MaxHP;
				}
			}
			else if (m_PkType == PKType.PK_Arena || m_PkType == PKType.PK_Chest || m_PkType == PKType.PK_Mine)
			{
				Hero.MyHero.m_Controller.PefromBuff(10001);
				if (Hero.MyHero.HP != Hero.MyHero.MaxHP)
				{
					Hero.MyHero.HP = Hero.MyHero.MaxHP;
				}
			}
			else if (m_PkType == PKType.PK_Guild || m_PkType == PKType.PK_Angell)
			{
				// Guild and angel fights read the hero's buff ID from coefficient 0 of
				// GameDefine_GuildPKBuff. A value of -1 applies none and skips the refill.
				int buffid = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildPKBuff, 0);
				if (buffid != -1)
				{
					Hero.MyHero.m_Controller.PefromBuff(buffid);
					if (Hero.MyHero.HP != Hero.MyHero.MaxHP)
					{
						Hero.MyHero.HP = Hero.MyHero.MaxHP;
					}
				}
			}
            return Hero.MyHero.heroObj;
        }
        return null;
	}
	
	//开战前计算属性状态
	public void UpdateOpponentAttrData()
	{
		
        if (!MyArenaManager.IsControlPK)
		{
    		if (m_Opponent.m_AttrData == null)
            {
                return;
            }
            m_Opponent.m_AttrData.UpdatePlayerBaseAttr();

    		for (int i = 0; i<(int)FinalAttrIndex.PLAYER_ATTR_COUNT; i++) 
    		{
    			m_Opponent.m_AttrData.UpdatePlayerAdvanceAttr((FinalAttrIndex)i);
    		}

            if (opponentObj != null)
            {
	            Health health = opponentObj.GetComponent<Health>();
	            if (health)
	            {
			       health.MonsterLevel = m_Opponent.Level;
					
					health.defs[0] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_ARMOR_CLASS, true);
					health.defs[1] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_COLD_RES, true);
					health.defs[2] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_FIRE_RES, true);
					health.defs[3] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_LIGHT_RES, true);
					health.defs[4] = m_Opponent.m_AttrData.GetUIAttr(AttrForUI.UI_POISON_RES, true);
	            }
            }
            opponentObj.transform.LookAt(Hero.MyHero.heroObj.transform.position);
		}
		else
		{
			for (int i = 0; i < m_MultiOpponents.Count; i++)
			{
			    if (m_MultiOpponents[i].m_AttrData == null)
	            {
	                return;
	            }
	            m_Opponent.m_AttrData.UpdatePlayerBaseAttr();
	
	    		for (int j = 0; j<(int)FinalAttrIndex.PLAYER_ATTR_COUNT; j++) 
	    		{
	    			m_MultiOpponents[i].m_AttrData.UpdatePlayerAdvanceAttr((FinalAttrIndex)j);
	    		}
	
	            if (opponentObj != null)
	            {
		            Health health = RankOpponents[i].GetComponent<Health>();
		            if (health)
		            {
				       health.MonsterLevel = m_MultiOpponents[i].Level;
						
						health.defs[0] = m_MultiOpponents[i].m_AttrData.GetUIAttr(AttrForUI.UI_ARMOR_CLASS, true);
						health.defs[1] = m_MultiOpponents[i].m_AttrData.GetUIAttr(AttrForUI.UI_COLD_RES, true);
						health.defs[2] = m_MultiOpponents[i].m_AttrData.GetUIAttr(AttrForUI.UI_FIRE_RES, true);
						health.defs[3] = m_MultiOpponents[i].m_AttrData.GetUIAttr(AttrForUI.UI_LIGHT_RES, true);
						health.defs[4] = m_MultiOpponents[i].m_AttrData.GetUIAttr(AttrForUI.UI_POISON_RES, true);
		            }
	            }
	            RankOpponents[i].transform.LookAt(Hero.MyHero.heroObj.transform.position);
			}
		}
	}
	//开战前计算属性状态
	public void UpdateSidekickAttrData()
	{
        if (m_Sidekick == null)
        {
            return;
        }
        if (m_Sidekick.m_AttrData == null)
        {
            return;
        }
        m_Sidekick.m_AttrData.UpdatePlayerBaseAttr();

		for (int i = 0; i<(int)FinalAttrIndex.PLAYER_ATTR_COUNT; i++) 
		{
			m_Sidekick.m_AttrData.UpdatePlayerAdvanceAttr((FinalAttrIndex)i);
		}

        if (SidekickObj != null)
        {
            Health health = SidekickObj.GetComponent<Health>();
            if (health)
            {
		       health.MonsterLevel = m_Sidekick.Level;
				
				health.defs[0] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_ARMOR_CLASS, true);
				health.defs[1] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_COLD_RES, true);
				health.defs[2] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_FIRE_RES, true);
				health.defs[3] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_LIGHT_RES, true);
				health.defs[4] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_POISON_RES, true);
            }
        }
        SidekickObj.transform.LookAt(Hero.MyHero.heroObj.transform.position);
	}
    //开战前计算属性状态,副本
    public void UpdateSidekickAttrDataCopy()
    {
        if (m_Sidekick.m_AttrData == null)
        {
            return;
        }
        m_Sidekick.m_AttrData.UpdatePlayerBaseAttr();

        for (int i = 0; i < (int)FinalAttrIndex.PLAYER_ATTR_COUNT; i++)
        {
            m_Sidekick.m_AttrData.UpdatePlayerAdvanceAttr((FinalAttrIndex)i);
        }

        if (Hero.MyHero.m_Controller.m_Sidekick != null)
        {
            Health health = Hero.MyHero.m_Controller.m_Sidekick.GetComponent<Health>();
            if (health)
            {
                health.MonsterLevel = m_Sidekick.Level;

                health.defs[0] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_ARMOR_CLASS, true);
                health.defs[1] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_COLD_RES, true);
                health.defs[2] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_FIRE_RES, true);
                health.defs[3] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_LIGHT_RES, true);
                health.defs[4] = m_Sidekick.m_AttrData.GetUIAttr(AttrForUI.UI_POISON_RES, true);
            }
            Hero.MyHero.m_Controller.m_Sidekick.transform.LookAt(Hero.MyHero.heroObj.transform.position);
        }
    }
	//开始PK场景
	public void PKReady(PKType type = PKType.PK_Arena)
	{
        if (!Hero.MyHero.InCity)
        {
        	return;
        }
		if (opponentObj != null)
		{
			return;
		}
       
		if (m_fReviveTime > 0 && type == PKType.PK_Arena)
		{
			object[] param = { "PKCD", null, true };
			Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
			return;
		}
		
		if (!pkEnd)
		{
			return;
		}
        pkEnd = false;
        SendResult = false;
        Hero.MyHero.m_Controller.StopAutoPath();
        Hero.MyHero.m_Controller.StopMove();
		
		// m_PkType must be set before CreateMyself and IsControlPK read it, since both branch on
		// it.
		m_PkType = type;
		
		GameObject myobj = CreateMyself();
		if (MyArenaManager.IsControlPK)
		{
			RankOpponents = CreateRankOpponents();
		}
		else
		{
			opponentObj = CreateOpponent();
		}
		if (m_PkType == PKType.PK_Mine || m_PkType == PKType.PK_Rank)
		    {
		        SidekickObj = CreateSidekick();
			    UpdateSidekickAttrData();
		}
		else
		{
		    SidekickObj = null;
		}
        UpdateOpponentAttrData();
		if (!MyArenaManager.IsControlPK)
		{
			Hero.MyHero.m_Controller.Invoke("OnBeginPK", 3f);
		}
		// Only arena fights count against the daily limit, and the count is clamped to the cap of
		// 10.
		if (type == PKType.PK_Arena)
		{
			m_nTodayPKTime++;
		}
		if (m_nTodayPKTime > m_nMaxTodayPKTime)
		{
			m_nTodayPKTime = m_nMaxTodayPKTime;
		}
		
        GameObject gameEnd = GameObject.Find("GameEndMgr");
        if (gameEnd)
        {
            GameEnd end = gameEnd.GetComponent<GameEnd>();
            if (end)
            {
                end.OnMsgPKStart();
            }
        }

        // Online heroes above level 5 save their skills and current fight power to the server at
        // every fight start.
        if (Game.Instance.NetWorkOk() && Hero.MyHero.Level > ArenaManager.m_nMinLevel)
        {
            NetLogic.Instance.NetWork_SaveSkill();
            NetLogic.Instance.NetWork_UpdatePow(Hero.MyHero.myRoleData.GetMyFP());
        }
		MessageBox.ClearAll();
		if (onEnterArena != null)
		{
			onEnterArena();
		}
	}

    /// <summary>
    /// Starts a multi-opponent fight. Each opponent gets Playerskillai targeting the sidekick if
    /// one exists, otherwise the hero, receives its mode buffs and computed max HP, and attacks.
    /// The sidekick targets the first opponent. The clock then starts and the selected
    /// rank-challenge buffs go to the hero. The hero gets no Playerskillai here, unlike in
    /// StartNormalPK.
    /// </summary>
    public void StartRankChallenge()
    {
		m_nKilledPlayer = 0;
        for (int i = 0; i < RankOpponents.Count; i++)
        {
        	// Opponents and their pets are put on layer 9, as StartNormalPK does for the single
        	// opponent.
        	RankOpponents[i].layer = 9;
            if (RankOpponents[i] != null)
            {
                Playerskillai rankob = RankOpponents[i].AddComponent<Playerskillai>();
                PlayerController mrController = RankOpponents[i].GetComponent<PlayerController>();
                rankob.m_target = SidekickObj != null?SidekickObj.transform : Hero.MyHero.heroObj.transform;
                mrController.Target = SidekickObj != null?SidekickObj : Hero.MyHero.heroObj;
                mrController.targetPos = SidekickObj != null?SidekickObj.transform.position : Hero.MyHero.heroObj.transform.position; 
                if (mrController.PetOutside != null && mrController.PetOutside.PetObj != null)
				{
					mrController.PetOutside.PetObj.layer = 9;
				}
                if (m_PkType == PKType.PK_Guild || m_PkType == PKType.PK_Angell)
                {
                    int buffid = 0;
                    // Guild and angel modes apply every configured guild buff, skipping -1
                    // entries; other modes apply buff 10000.
                    for (int j = 0, n = SceneDefine.instance.DefineNum(GameDefineNum.GameDefine_GuildPKBuff); j < n; j++)
                    {
                        buffid = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildPKBuff,j);
                        if (buffid != -1)
                        {
                            mrController.PefromBuff(buffid);
                        }
                    }
                }
                else
                {
                    mrController.PefromBuff(10000);
                }
                mrController.m_MainHealth.MaxHP = mrController.mRoleData.DataRaw.m_AttrData.GetHeroMaxHp();
                rankob.DoAttack();
            }
        }

        if (SidekickObj != null)
        {
            Playerskillai rankob = SidekickObj.AddComponent<Playerskillai>();
            PlayerController mrController = SidekickObj.GetComponent<PlayerController>();
            // The sidekick attacks the first opponent, so RankOpponents must not be empty when a
            // sidekick exists.
            rankob.m_target = RankOpponents[0].transform;
            mrController.Target = RankOpponents[0];
            mrController.targetPos = RankOpponents[0].transform.position;
            if (m_PkType == PKType.PK_Guild || m_PkType == PKType.PK_Angell)
            {
                int buffid = 0;
                for (int j = 0, n = SceneDefine.instance.DefineNum(GameDefineNum.GameDefine_GuildPKBuff); j < n; j++)
                {
                    buffid = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildPKBuff, j);
                    if (buffid != -1)
                    {
                        mrController.PefromBuff(buffid);
                    }
                }
            }
            else
            {
                mrController.PefromBuff(10000);
            }
            mrController.m_MainHealth.MaxHP = mrController.mRoleData.DataRaw.m_AttrData.GetHeroMaxHp();
            rankob.DoAttack();
        }

		m_fPKBeginTime = Time.time;
		// Selected buff IDs without a RankChallengeBuff entry are skipped; known ones apply their
		// nBuffID to the hero.
		foreach (var buff in m_CurrentBuff)
		{
			if (RankChallengeBuff.dic.ContainsKey(buff))
			{
				Hero.MyHero.m_Controller.PefromBuff(RankChallengeBuff.dic[buff].nBuffID);
			}
		}
		
		if (Hero.MyHero.HP != Hero.MyHero.MaxHP)
		{
			Hero.MyHero.HP = Hero.MyHero.MaxHP;
		}
		if (onStartPK != null)
		{
			onStartPK();
		}
    }
	//开始PK
	public void StartPK()
	{
		if (applying)
		{
			applying = false;
		}
		if (m_PkType != PKType.PK_Mine && m_PkType != PKType.PK_Rank)
		{
			Hero.MyHero.myRoleData.m_nSidekickID = -1;
			m_Sidekick = null;
		}
		if (!MyArenaManager.IsControlPK)
		{
			StartNormalPK();
		}
		else
			StartRankChallenge();
	}

    /// <summary>
    /// Pairs the hero with the single opponent. Both get Playerskillai; the opponent targets the
    /// sidekick when there is one, the hero targets the opponent, and both attack at once. Arena,
    /// chest and mine fights apply buff 10001 to the opponent, and castle fights with a saved
    /// m_nLeftHP start the opponent at that HP. The clock starts here, and auto battle sets time
    /// scale 3.
    /// </summary>
    public void StartNormalPK()
    {
        opponentObj.layer = 9;
        if (opponentObj != null && Hero.MyHero.heroObj!=null)
        {
            Playerskillai ob = opponentObj.AddComponent<Playerskillai>();
            Playerskillai mainHero = Hero.MyHero.heroObj.AddComponent<Playerskillai>();
            PlayerController mrController = opponentObj.GetComponent<PlayerController>();
            ob.m_target = SidekickObj != null ? SidekickObj.transform:Hero.MyHero.heroObj.transform;
            mrController.Target = SidekickObj != null ? SidekickObj : Hero.MyHero.heroObj;
            mrController.targetPos =SidekickObj != null ? SidekickObj.transform.position : Hero.MyHero.heroObj.transform.position;
            mainHero.m_target = opponentObj.transform;
            Hero.MyHero.m_Controller.Target = opponentObj;
            Hero.MyHero.m_Controller.targetPos = opponentObj.transform.position;
			if (mrController.PetOutside != null && mrController.PetOutside.PetObj != null)
			{
				mrController.PetOutside.PetObj.layer = 9;
			}
            ob.DoAttack();
            mainHero.DoAttack();

            if (m_PkType == PKType.PK_Arena || m_PkType == PKType.PK_Chest || m_PkType == PKType.PK_Mine)
            {
                mrController.PefromBuff(10001);
            }
            mrController.m_MainHealth.MaxHP = mrController.mRoleData.DataRaw.m_AttrData.GetHeroMaxHp();
            if (m_PkType == PKType.PK_Castle && m_nLeftHP > -1)
            {
                mrController.mRoleData.DataRaw.HP = m_nLeftHP;
            }
            m_fPKBeginTime = Time.time;
            if (onStartPK != null)
            {
                onStartPK();
            }
            if (m_bAutoBattle)
            {
                Time.timeScale = 3;
            }
        }
        // The sidekick gets its own AI aimed at the opponent and the same mode buff.
        if (SidekickObj != null)
        {
            Playerskillai sidekicker = SidekickObj.AddComponent<Playerskillai>();
            PlayerController sidekickCtrl = SidekickObj.GetComponent<PlayerController>();
            sidekicker.m_target = opponentObj.transform;
            sidekickCtrl.Target = opponentObj;
            sidekickCtrl.targetPos = opponentObj.transform.position;
            sidekicker.DoAttack();
            if (m_PkType == PKType.PK_Arena || m_PkType == PKType.PK_Chest || m_PkType == PKType.PK_Mine)
            {
                sidekickCtrl.PefromBuff(10001);
            }
            sidekickCtrl.m_MainHealth.MaxHP = sidekickCtrl.mRoleData.DataRaw.m_AttrData.GetHeroMaxHp();
           
        }
    }
	
	//逐出玩家离线
	public void LeavePK()
	{
		EndPK();
	}
	
	//结束PK
	public void EndPK()
	{
        if (bcantmove)
        {
            bcantmove = false;
        }
		if (applying)
		{
			applying = false;
		}
		Hero.MyHero.m_Controller.RealRelive();
		Hero.MyHero.m_Controller.m_bIsMaster = true;
		Hero.MyHero.m_Controller.CleanBuff();
		Hero.MyHero.m_Controller.AttackWalkEnd();
		Hero.MyHero.HP = Hero.MyHero.MaxHP;
		Hero.MyHero.heroObj.transform.position = heropos;
        ActionManager.Instance.CleanCD();
        // Sets CopyManager's m_nUsePotionTime to 9 after every fight.
        CopyManager.MyCopyManager.m_nUsePotionTime = 9;

		if (opponentObj != null)
		{
            PlayerController ctrl = opponentObj.GetComponent<PlayerController>();
            if (ctrl != null)
			{
                ctrl.DestroyPet();
			}
            GameObject.Destroy(opponentObj);
		}
		if (SidekickObj != null)
		{
            GameObject.Destroy(SidekickObj);
		}
        if (RankOpponents != null)
        {
            for (int i = 0; i < RankOpponents.Count; i++)
            {
                if (RankOpponents[i] != null)
                {
					PlayerController ctrl = RankOpponents[i].GetComponent<PlayerController>();
					if (ctrl != null)
					{
						ctrl.DestroyPet();
					}
                    GameObject.Destroy(RankOpponents[i]);
                }
            }
			RankOpponents.Clear();
        }
		if (ObjInPK.Count > 0)
        {
            foreach (GameObject obj in ObjInPK)
            {
                if (obj != null)
                {
                    Trap pPk = obj.GetComponent<Trap>();
                    if (pPk != null)
                    {
                        pPk.DistroySelf();
                    }
                    else
                    {
                        GameObject.Destroy(obj);
                    }
                }
            }
            ObjInPK.Clear();
        }

        pkEnd = true;

        GameObject gameEnd = GameObject.Find("GameEndMgr");
        if (gameEnd)
        {
            GameEnd end = gameEnd.GetComponent<GameEnd>();
            if (end)
            {
                end.OnMsgPKEnd();
            }
        }
		// With -1, m_fPKLeftTime reports that no fight is running.
		m_fPKBeginTime = -1;
		Hero.MyHero.m_Controller.PetCD = 0;	//上次结束PK时，宠物死亡状态不会改变，这里作强制处理
		// The pet is called out again after 0.5 s only when none is out or its object is gone.
		if (Hero.MyHero.m_Controller.PetOutside == null)
		{
			Hero.MyHero.m_Controller.Invoke("CallPetOut", 0.5f);
		}
		else if (Hero.MyHero.m_Controller.PetOutside.PetObj == null)
		{
			Hero.MyHero.m_Controller.Invoke("CallPetOut", 0.5f);
		}
        
        // Sidekick data is dropped for every mode, and SidekickManager clears its own copy.
        m_Sidekick = null;
        SidekickManager.MyManager.CleanSidekick();
        if (onLeaveArena != null)
        {
            onLeaveArena();
        }
    }
	
    /// <summary>
    /// Deep copy made by serialising to a memory stream with BinaryFormatter and reading it back. T
    /// and everything it references must be serializable, or Serialize throws.
    /// </summary>
    public static T CloneOf<T>(T serializableObject)
    {
        BinaryFormatter serializer = new BinaryFormatter();
        object result = null;
        MemoryStream sourceStream = new MemoryStream();
        serializer.Serialize(sourceStream, serializableObject);
        sourceStream.Position = 0;
        result = serializer.Deserialize(sourceStream);
        sourceStream.Close();
        return (T)result;
    }
	
	/// <summary>
	/// Pending-request flag that expires on its own. The getter reports false, and stores false,
	/// once more than 10 seconds have passed since the last set; for example, set true at 5 s and
	/// read at 16 s gives false. Setting either value restarts the timer.
	/// </summary>
	public bool applying
	{
		get 
		{
			if ((Time.time - apptime) > 10)
			{
				app = false;
			}
			return app;
		}
		set 
		{
			apptime = Time.time;
			app = value;
		}
	}
	
	/// <summary>
	/// Counts FloorInfo entries before the first one with m_nTime of -1. For example, times 30, 45,
	/// -1, 20 give 2. Entries with a time of 0 still count.
	/// </summary>
	public int m_nHighestRankFloor
	{
		get
		{
			int floor = 0;
			foreach (RankFloorInfo info in FloorInfo)
			{
				if (info.m_nTime == -1)
				{
					break;
				}
				floor++;
			}
			return floor;
		}
	}
	
	/// <summary>
	/// Sum of all floor times, or -1 as soon as any floor has a time of 0 or less. Times 30 and 45
	/// give 75, times 30 and 0 give -1, and an empty list gives 0.
	/// </summary>
	public int allTime
	{
		get
		{
			int time = 0;
			foreach (RankFloorInfo info in FloorInfo)
			{
				if (info.m_nTime > 0)
				{
					time += info.m_nTime;
				}
				else
				{
					return -1;
				}
			}
			return time;
		}
	}
	
	/// <summary>
	/// Floor of the current rank challenge. SendPkResult casts it to byte when reporting.
	/// </summary>
	public int m_nCurrentRankFloor = 0;
	/// <summary>
	/// Gift statuses checked by ApplyGetChallengeGift: m_RankGift for type 2 and m_ClearGift for
	/// type 1.
	/// </summary>
	public GiftStatus m_RankGift = GiftStatus.Gift_IsIneligible;
	public GiftStatus m_ClearGift = GiftStatus.Gift_IsIneligible;
	/// <summary>
	/// Per-floor time and gift status, indexed by floor. ClearFloor, allTime and
	/// m_nHighestRankFloor all read m_nTime from it.
	/// </summary>
	public List<RankFloorInfo> FloorInfo = new List<RankFloorInfo>();
	public int m_CurrentTimeScore = 0;
	public int m_CurrentRankScore = 0;
	public int m_nMyRank = 0;
	public int m_nRankScore = 0;
	private bool app;
	private float apptime;
	/// <summary>
	/// Selected rank-challenge buff IDs. StartRankChallenge applies them to the hero, and
	/// ApplyAddBuff and ApplyDeleteBuff check their count.
	/// </summary>
	public List<int> m_CurrentBuff = new List<int>();
	/// <summary>
	/// Number of open buff slots, starting at 1. ApplyOpenBuffSlot stops at 8, and AddSlotCost
	/// reads the coefficient after it.
	/// </summary>
	public int m_CurrentBuffSlot = 1;
	/// <summary>
	/// Buffs offered for selection. ApplyAddBuff refuses indices at or past its length.
	/// </summary>
	public int[] m_CurrentAddBuff;
    /// <summary>
    /// ID of a role to request after the current opponent's data arrives. GetOtherRoleData queues
    /// it once and sets it to -1, and only values above 0 trigger this.
    /// </summary>
    public long m_SidekickTemp;

	/// <summary>
	/// Coefficient 0 of GameDefine_Pet_RankChallenge.
	/// </summary>
	public int RefreshBuffCost
	{
		get
		{
			return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_RankChallenge, 0);
		}
	}
	
	/// <summary>
	/// Coefficient 9 of the same table.
	/// </summary>
	public int AddChallengeTimeCost
	{
		get
		{
			return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_RankChallenge, 9);
		}
	}
	
	/// <summary>
	/// Coefficient at index slot + 1, so with 1 slot open the next slot costs entry 2. Since
	/// ApplyOpenBuffSlot stops at 8 slots, the highest index it reads is 8 (with 7 slots open).
	/// </summary>
	public int AddSlotCost
	{
		get
		{
			return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_RankChallenge, 1 + m_CurrentBuffSlot);
		}
	}
	
	/// <summary>
	/// The busy indicator is shown even when offline, when no request is sent.
	/// </summary>
	public void ApplyOpenRankChallengeUI()
	{
        if (Game.Instance.NetWorkOk())
        {
        	Game.Instance.GetRankChallengeInfo();
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou.Invoke(true);
        }
	}
	
	public List<RankPlayerInfo> m_RankChallengePlayer = new List<RankPlayerInfo>();

    /// <summary>
    /// Queue of role IDs whose data is still to be requested. ApplyOpponentsInfo removes the front
    /// entry each time it sends a request.
    /// </summary>
    public List<long> m_OppoIDs = new List<long>();
    /// <summary>
    /// Cleared by EndPK and Clean.
    /// </summary>
    public bool bcantmove;
	

    /// <summary>
    /// Returns null for IDs missing from RankChallengeBuff, and BuffDesc does the same.
    /// </summary>
    public string BuffIcon(int buffid)
    {
        if (RankChallengeBuff.dic.ContainsKey(buffid))
        {
            return RankChallengeBuff.dic[buffid].Icon;
        }
        return null;
    }
    public string BuffDesc(int buffid)
    {
        if (RankChallengeBuff.dic.ContainsKey(buffid))
        {
            return RankChallengeBuff.dic[buffid].Desc;
        }
        return null;
    }
	
	/// <summary>
	/// index points into the offered buffs. The request is refused when the index is out of range
	/// or when more buffs are chosen than slots are open; for example, 3 chosen with 2 slots is
	/// refused. The add is sent with flag 1, whereas ApplyDeleteBuff sends 0.
	/// </summary>
	public void ApplyAddBuff(byte index)
	{
        if (index >= m_CurrentAddBuff.Length)
        {
            return;
        }
		if (m_CurrentBuff.Count > m_CurrentBuffSlot)
		{
			return;
		}
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.rankchallenge_selectbuff(1, index);
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou.Invoke(true);
        }
	}
	
	
	/// <summary>
	/// index points into the buffs already chosen.
	/// </summary>
	public void ApplyDeleteBuff(byte index)
	{
		if (index >= m_CurrentBuff.Count)
		{
			return;
		}
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.rankchallenge_selectbuff(0, index);
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou.Invoke(true);
        }
	}
	
	public voidDelgate onOpenRankChalleneFrame;
	public voidDelgate onRefreshRankFrame;
	public voidDelgate onOpenBuffSlot;
	public voidDelgate onRefreshBuff;
	public voidDelgate onRefreshAddBuff;
	
	/// <summary>
	/// At most 8 slots can be opened. When a positive cost exceeds the gem count, NotEnoughGem is
	/// shown; otherwise a confirmation box shows the cost and balance, and ApplyOpenBuffSlotOK
	/// sends the request.
	/// </summary>
	public void ApplyOpenBuffSlot()
	{
		if (m_CurrentBuffSlot >= 8)
		{
			return;
		}
		
		if (AddSlotCost > 0 && Hero.MyHero.Gem < AddSlotCost)
		{
			MessageBox.Show("tip", "NotEnoughGem");
			return;
		}
		else
		{
			MessageBox.Show("tip", "RankAddBuffSlot", new string[] { MyArenaManager.AddSlotCost.ToString(), Hero.MyHero.Gem.ToString() }, null, ApplyOpenBuffSlotOK, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP);
		}
        
	}
	
	void ApplyOpenBuffSlotOK(object[] args)
	{
        if (Game.Instance.NetWorkOk())
        {
        	NetLogic.Instance.rankchallenge_openslot();
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou.Invoke(true);
        }
	}
	
	//刷新Buff
	public void ApplyRefreshBuff()
	{
		// A cost equal to the gem count is enough. The confirmation box shows cost and balance,
		// and RefreshBuffOK sends the request.
		if (RefreshBuffCost <= Hero.MyHero.Gem)
		{
			MessageBox.Show("tip", "RefreshBuffTip", new string[]{(RefreshBuffCost).ToString(), Hero.MyHero.Gem.ToString()}, null, RefreshBuffOK, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP);
		}
		else
		{
			UIFontEffectManager.AddFontEffect("NotEnoughGem");
		}
	}
	
	
	void RefreshBuffOK(object[] param)
	{
        if (Game.Instance.NetWorkOk())
        {
        	NetLogic.Instance.rankchallenge_randbuff();
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou.Invoke(true);
        }
	}
	
	/// <summary>
	/// Key of the first RankChallengeWard entry whose range contains m_nMyRank, inclusive at both
	/// ends. For example, with ranges 1–10 and 11–50, rank 11 gives the second key. It returns -1
	/// for ranks of 0 or below, or when no range matches.
	/// </summary>
	public int MyRankGiftId
	{
		get
		{
			if (m_nMyRank > 0)
			{
				foreach (int key in RankChallengeWard.dic.Keys)
				{
					if (m_nMyRank >= RankChallengeWard.dic[key].nMinRank && m_nMyRank <= RankChallengeWard.dic[key].nMaxRank)
						return key;
				}
			}
			return -1;
		}
	}
	
	/// <summary>
	/// Items of the gift named by ward entry id. Returns an empty list when id is not a key or its
	/// gift is not in GiftConfig.
	/// </summary>
	public List<InvGameItem> RankChallengeGift(int id)
	{
		List<InvGameItem> ret = new List<InvGameItem>();
		foreach (int key in RankChallengeWard.dic.Keys)
		{
			if (key == id)
			{
				int giftid = RankChallengeWard.dic[key].nGiftID;
				if (GiftConfig.dic.ContainsKey(giftid))
				{
					return GiftManager.MyGiftManager.GetItems(giftid);
				}
			}
		}
		return ret;
	}


    public List<InvGameItem> RankChallengeGiftNull() //返回数量为0的物品
    {
        List<InvGameItem> ret = new List<InvGameItem>();
        // Reads the ward entry with key 0 directly, so the dictionary indexer throws if that key
        // is missing. Each returned item's count is then set to 0.
        int giftid = RankChallengeWard.dic[0].nGiftID;
        if (GiftConfig.dic.ContainsKey(giftid))
        {
            ret = GiftManager.MyGiftManager.GetItems(giftid);
        }
        foreach (InvGameItem item in ret)
        {
            item.m_ItemNum = 0;
        }
        return ret;
    }
	
	/// <summary>
	/// Index of the first floor whose time is 0 or less. Times 30, 0, 25 give 1. It returns 10 when
	/// every listed floor has a positive time.
	/// </summary>
	private int ClearFloor
	{
		get
		{
			int Floor = 10;
			for (int i = 0; i < FloorInfo.Count; i++)
			{
				if (FloorInfo[i].m_nTime <= 0)
				{
					Floor = i;
					break;
				}
			}
			return Floor;
		}
	}
	
	/// <summary>
	/// Floor held between ApplyStartRankChallenge and SendRankChallengeStart.
	/// </summary>
	private byte floortemp;
	
	/// <summary>
	/// Refused while a start request is pending or when the floor is above ClearFloor. A floor
	/// equal to ClearFloor is allowed, so with times 30, 0 floors 0 and 1 can start. Queued
	/// opponent IDs are cleared, and online the start is sent through SendRankChallengeStart.
	/// </summary>
	public void ApplyStartRankChallenge(byte floor = 0)
	{
        if (applying)
        {
        	return;
        }
		if (floor > ClearFloor)
		{
			UIFontEffectManager.AddFontEffect("NotClearLowStage");
			return;
		}

		m_OppoIDs.Clear();
        if (Game.Instance.NetWorkOk())
        {
        	
			floortemp = floor;
            SendRankChallengeStart();
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou.Invoke(true);
        }
	}
	
	/// <summary>
	/// Empties m_MultiOpponents before the new floor's opponents arrive and sets applying, which
	/// then blocks further starts for up to 10 seconds.
	/// </summary>
	private void SendRankChallengeStart()
	{
		m_MultiOpponents.Clear();
		NetLogic.Instance.rankchallenge_start(floortemp);
		applying = true;
	}
	
	/// <summary>
	/// Type 0 checks FloorInfo[layer].m_Gift, type 1 checks m_ClearGift, and type 2 checks
	/// m_RankGift. Each must be Gift_CanGet, and some refusals show a font effect. layer must be a
	/// valid FloorInfo index for type 0. Other type values skip every check and go to the server.
	/// </summary>
	public void ApplyGetChallengeGift(byte type, byte layer = 0)
	{
		if (type == 0 && FloorInfo[layer].m_Gift != GiftStatus.Gift_CanGet)
		{
			if (FloorInfo[layer].m_Gift == GiftStatus.Gift_IsIneligible)
			{
				UIFontEffectManager.AddFontEffect("NotClear");
			}
            return;
		}
		
		if (type == 1 && m_ClearGift != GiftStatus.Gift_CanGet)
		{
			if (m_ClearGift == GiftStatus.Gift_IsIneligible)
			{
				UIFontEffectManager.AddFontEffect("NotClear");
			}
			if (m_ClearGift == GiftStatus.Gift_Got)
			{
				UIFontEffectManager.AddFontEffect("Obtained");
			}

			return;
		}
		
		if (type == 2 && m_RankGift != GiftStatus.Gift_CanGet)
		{
			return;
		}
        if (Game.Instance.NetWorkOk())
        {
        	NetLogic.Instance.rankchallenge_getgift (type, layer);
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou.Invoke(true);
        }
	}
	
	/// <summary>
	/// A duel against the one opponent a server reply named (guild war, angel altar): his data is
	/// asked for, and the duel is fought with it.
	/// </summary>
	public void ApplyDuel(long roleID, PKType type)
	{
		// The type is recorded and both lists are reset, so only this one ID is fetched.
		// ApplyOpponentsInfo sends the request.
		m_PkType = type;
		m_MultiOpponents.Clear();
		m_OppoIDs.Clear();
		m_OppoIDs.Add(roleID);
		ApplyOpponentsInfo(type);
	}

	/// <summary>
	/// One step of the data-gathering loop. It requests the next queued opponent ID if there is
	/// one, otherwise the hero's sidekick if m_nSidekickID is set. With neither, it clears the
	/// pending flag, hides the busy indicator and calls PKReady. Each request first resets
	/// GlobalTools' m_Global_RoleDataW to a fresh RoleDataRaw for the reply to fill.
	/// GetOtherRoleData calls back here after handling a reply, so the loop ends once the queue is
	/// empty and the sidekick ID is -1. Offline, nothing is sent and the loop stops.
	/// </summary>
	public void ApplyOpponentsInfo(PKType type = PKType.PK_Rank)
	{
		if (m_OppoIDs.Count > 0)
		{
			if (Game.Instance.NetWorkOk())
            {
			    GlobalTools.Instance.m_Global_RoleDataW = new RoleDataRaw();
			    NetLogic.Instance.GetOtherDataInfo(m_OppoIDs[0], (byte)type);
			    m_OppoIDs.RemoveAt(0);
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou.Invoke(true);
                }
            }
		}
		else
		{
			if (Hero.MyHero.myRoleData.m_nSidekickID > -1)
			{
				if (Game.Instance.NetWorkOk())
				{
			        GlobalTools.Instance.m_Global_RoleDataW = new RoleDataRaw();
					NetLogic.Instance.GetOtherDataInfo(Hero.MyHero.myRoleData.m_nSidekickID, (byte)type);
					if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou.Invoke(true);
                    }
				}
			}
			else
			{
				if (applying)
				{
					applying = false;
				}
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou.Invoke(false);
                }
				PKReady(type);
			}
		}
	}
	
	/// <summary>
	/// Always requests page 0, and hides the busy indicator before sending.
	/// </summary>
	public void ApplyOpenRankListUI()
	{
        if (Game.Instance.NetWorkOk())
        {
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(false);
            }
        	NetLogic.Instance.getchallenge_info(0);
        }
	}
	
	public int CurrentRankPage = 0;
	
	/// <summary>
	/// Requests the previous page; nothing is sent on page 0. CurrentRankPage itself is not changed
	/// here.
	/// </summary>
	public void ApplyRankPrevPage()
	{
		if (CurrentRankPage <= 0)
		{
			return;
		}
        if (Game.Instance.NetWorkOk())
        {
        	NetLogic.Instance.getchallenge_info((byte)(CurrentRankPage - 1));
        }
	}

	/// <summary>
	/// Requests the next page with no upper bound. CurrentRankPage is not changed here either.
	/// </summary>
	public void ApplyRankNextPage()
	{
        if (Game.Instance.NetWorkOk())
        {
        	NetLogic.Instance.getchallenge_info((byte)(CurrentRankPage + 1));
        }
	}
	
	public void ApplyBuyRankChallengeTime()
	{
        if (Game.Instance.NetWorkOk())
        {
        	NetLogic.Instance.rankchallenge_buytimes();
        }
	}
	
	public voidDelgate onOpenRankListUI;

	/// <summary>
	/// Coroutine that applies one role-data reply. args[0] is the PK type as a byte and args[1] the
	/// role ID as a long. args[2] to args[12] are Photon hashtables for equipment, seals, pass,
	/// per, soul level, skills, soul stones, pet, pet skills, wing and guild skills, handed to
	/// GlobalTools mostly 0.2 s apart. The data collected in m_Global_RoleDataW is then routed to
	/// the sidekick or the opponent list.
	/// </summary>
	public IEnumerator GetOtherRoleData(GameEventArgs args)
	{
        byte nType = (byte)args.args[0];
        long nRoleid = (long)args.args[1];

        ExitGames.Client.Photon.Hashtable objs_Equip = (ExitGames.Client.Photon.Hashtable)args.args[2];
        GlobalTools.Instance.GetOtherData_equip(nRoleid, objs_Equip);
		yield return new WaitForSeconds(0.2f);
        ExitGames.Client.Photon.Hashtable objsSeals = (ExitGames.Client.Photon.Hashtable)args.args[3];
        GlobalTools.Instance.GetOtherData_equip(nRoleid, objsSeals, true);
		yield return new WaitForSeconds(0.2f);
        ExitGames.Client.Photon.Hashtable objs_Pass = (ExitGames.Client.Photon.Hashtable)args.args[4];
        GlobalTools.Instance.GetOtherData_pass(nRoleid, objs_Pass);
		yield return new WaitForSeconds(0.2f);
        ExitGames.Client.Photon.Hashtable objs_per = (ExitGames.Client.Photon.Hashtable)args.args[5];
        GlobalTools.Instance.GetOtherData_per(nRoleid, objs_per);
		yield return new WaitForSeconds(0.2f);
        ExitGames.Client.Photon.Hashtable objs_SoulLevel = (ExitGames.Client.Photon.Hashtable)args.args[6];
        GlobalTools.Instance.GetOtherData_soullevel(nRoleid, objs_SoulLevel);
		yield return new WaitForSeconds(0.2f);
        ExitGames.Client.Photon.Hashtable objs_skills = (ExitGames.Client.Photon.Hashtable)args.args[7];
        GlobalTools.Instance.GetOtherData_Skills(nRoleid, objs_skills);
		yield return new WaitForSeconds(0.2f);
        ExitGames.Client.Photon.Hashtable objs_SoulStones = (ExitGames.Client.Photon.Hashtable)args.args[8];
        GlobalTools.Instance.GetOtherData_soulstones(nRoleid, objs_SoulStones);
		yield return new WaitForSeconds(0.2f);
        ExitGames.Client.Photon.Hashtable objs_Pet = (ExitGames.Client.Photon.Hashtable)args.args[9];
        GlobalTools.Instance.GetOtherData_Pet(nRoleid, objs_Pet);
		yield return new WaitForSeconds(0.2f);
        ExitGames.Client.Photon.Hashtable objs_PetSkill = (ExitGames.Client.Photon.Hashtable)args.args[10];
        GlobalTools.Instance.GetOtherData_PetSkill(nRoleid, objs_PetSkill);
		yield return new WaitForSeconds(0.2f);
        ExitGames.Client.Photon.Hashtable objs_WingInfo = (ExitGames.Client.Photon.Hashtable)args.args[11];
        // Wing and guild-skill data are applied back to back, with no delay between them.
        GlobalTools.Instance.GetOtherData_Wing(nRoleid, objs_WingInfo);

        ExitGames.Client.Photon.Hashtable objs_guildskillInfo = (ExitGames.Client.Photon.Hashtable)args.args[12];
        GlobalTools.Instance.GetOtherData_GuildSkill(nRoleid, objs_guildskillInfo);
		yield return new WaitForSeconds(0.2f);
        // The hero's sidekick, received outside a city, is spawned at once through the hero's
        // controller, and no fight setup follows.
        if (!Hero.MyHero.InCity && GlobalTools.Instance.m_Global_RoleDataW.RoleID == Hero.MyHero.myRoleData.m_nSidekickID)
        {
            MyArenaManager.m_Sidekick = GlobalTools.Instance.m_Global_RoleDataW;
            Hero.MyHero.m_Controller.CreateSidekick();
            yield break;
        }
        else if (GlobalTools.Instance.m_Global_RoleDataW.RoleID == Hero.MyHero.myRoleData.m_nSidekickID)
        {
            MyArenaManager.m_Sidekick = GlobalTools.Instance.m_Global_RoleDataW;
        	// Clearing m_nSidekickID to -1 stops ApplyOpponentsInfo from requesting the sidekick
        	// again, so the loop moves on.
        	Hero.MyHero.myRoleData.m_nSidekickID = -1L;
			MyArenaManager.ApplyOpponentsInfo((PKType)nType);
            yield break;
        }

        // Any other role becomes the current opponent and is appended to m_MultiOpponents in
        // arrival order, which fixes the spawn positions later.
        MyArenaManager.m_Opponent = GlobalTools.Instance.m_Global_RoleDataW;
        MyArenaManager.m_MultiOpponents.Add(GlobalTools.Instance.m_Global_RoleDataW);
		// A pending m_SidekickTemp is queued once and set to -1, so its data is fetched next.
		if (m_SidekickTemp > 0)
		{
			m_OppoIDs.Add(m_SidekickTemp);
			MyArenaManager.ApplyOpponentsInfo((PKType)nType);
			m_SidekickTemp = -1;
		}
		else
		{
			// Single-opponent modes start as soon as this opponent is in. Multi-opponent modes
			// return to the loop, which reaches PKReady once nothing is left to fetch.
			if (!MyArenaManager.IsControlPK)
			{
				MyArenaManager.PKReady((PKType)nType);
			}
			else
			{
				MyArenaManager.ApplyOpponentsInfo((PKType)nType);
			}
		}
	}

    /// <summary>
    /// Maps game events to UI delegates. ArenaManager_PkReady raises onReceiveOpponentComplete.
    /// ArenaManager_Update raises the challenge-player and hero-info callbacks and calls
    /// GetIfGuidUIOpened for ArenaUI. ArenaManager_GetHeroPlayer raises onGetHeroPlayer. Other
    /// event types are ignored.
    /// </summary>
    void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        { 
            case GameETypes.ArenaManager_PkReady:
                if (onReceiveOpponentComplete != null)
                {
                    onReceiveOpponentComplete();
                }
                break;
            case GameETypes.ArenaManager_Update:
                if (onUpdateChallengePlayer != null)
                {
                    onUpdateChallengePlayer();
                }
                if (onUpdateMyHeroInfo != null)
                {
                    onUpdateMyHeroInfo();
                }
                NetLogic.Instance.GetIfGuidUIOpened(GuidUIType.ArenaUI);
                break;
            case GameETypes.ArenaManager_GetHeroPlayer:
                {
                    if (onGetHeroPlayer != null)
                    {
                        onGetHeroPlayer();
                    }
                }
                break;
        }
    }
}

/*
 * Handles the client side of copies: groups CopyConfig rows by type and group, decides whether a
 * copy may be entered, runs entry and exit, scores a run, runs timed sweeps, and manages team
 * sign-up, challenge rounds, random activity copies and tower floors. Group dictionaries are built
 * once when CopyConfig loads and rebuilt by UpdateCopy on UI_FUBEN, keeping only copies whose
 * GetCopyActivated state is shown. m_nCurrentCopyID, set by InitEnterCopy and cleared on leaving,
 * drives the current-copy properties and every score getter. Sweeps run through the CleanoutCopy
 * queue, which DoCleanout consumes one entry per timed call. Requests go through NetLogic, and
 * replies return as game events to OnGameEventHander, which rebuilds team lists and fires the
 * delegates the UI subscribes to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CSVHelper;
using UnityEngine;
public class CopyManager
{
    /// <summary>
    /// Difficulties, the indices of CopyStatus.m_nCopyLevel (three entries).
    /// </summary>
    public enum E_CLEARANCE_DIFFICULTY
    {
        CD_NORMAL = 0,
        CD_ELITE = 1,
        CD_DEVIL = 2
    }

    /// <summary>
    /// Static display toggles shared by every caller; SaveInviteSuatus and LoadInviteSuatus persist
    /// them per role.
    /// </summary>
    public static bool isShowMonsterDamage = true;
    public static bool isShowCharacterDamage = true;
    public static bool isShowCharactorExp = true;

    public bool isinRegisterFrame;
    /// <summary>
    /// IsCanEnterCopy refuses copies flagged as exp copies once this reaches 3.
    /// </summary>
    public int expUseTime = 0;


    /// <summary>
    /// Gem price of an offline revive once free revives run out; GetMaxCleanoutNum also uses it as
    /// the sweep-count cap and GetCopyActivated as the demon-square level gap.
    /// </summary>
    public const int m_nReviveNeedGem = 10;
    public const float m_nFreeReviveTime = 15;
    public const float m_nReviveTime = 30.0f;
	public const int m_nResetNeedGem = 20;
    public const string m_MainCity = "zhucheng";
    /// <summary>
    /// Weights of the rating parts: each ratio is capped at 2 and multiplied by its weight, so time
    /// can give at most 2400. GetCopyCleanLevel sums time, kill, potion and count; the damage
    /// weight is not in that sum.
    /// </summary>
    public const int m_nTimeScore = 1200;
    public const int m_nKillScore = 400;
    public const int m_nPotionScore = 300;
    public const int m_nCountScore = 200;
    public const int m_nDamageScore = 200;
    static  private CopyManager mInstance = null;
    public bool IsShowFubenUI = false;
    
    public int mMultiGameCopyID = 0;
    public long m_nMultiGameLeaderID = 0;
    public long m_nMultiGameReadyID = 0;
    public bool ContinueCleanout = false;
    /// <summary>
    /// Backing fields for mMultiCopyTime, mLimitCopyTime and mMultiCopyBuyTime, the counts used
    /// today.
    /// </summary>
    int m_nMultiCopyTime = 0;
    int m_nLimitCopyTime = 0;
    int m_nMultiCopyBuyTime = 0;
    bool m_nOpenFrameWithTask = false;

    public delegate void voidDelgate();
    public delegate void FinishCleanOut(int nCopyId,int Level);
    public delegate void InviteDelgate(string Name, int nCopyId, long nLeaderID);

    public voidDelgate onFinishCleanout = null;
    public voidDelgate onFinishAllCleanout = null;
    public voidDelgate onShowVictory = null;
    public voidDelgate onShowTimeOver = null;
    public voidDelgate onFinishCopy = null;

    public voidDelgate onRequestCleanOut = null;
    public voidDelgate onUpdateCopyRequire = null;
    public voidDelgate onCreateMultiGame = null;
    public voidDelgate onJoinMultiGame = null;
    public voidDelgate onUpdateMultiPlayer = null;
    public voidDelgate onDismissMultiGame = null;
    public voidDelgate onApplyMultiGame = null;
    public voidDelgate onShowMultiCopyFrame = null;
    public voidDelgate onRefreshCopy = null;
    public voidDelgate onRefreshMultiCopy = null;
    public voidDelgate onRefreshDemonCopy = null;
    public voidDelgate onOpenFuwenUI = null;
    public voidDelgate onUseGP = null;
	public voidDelgate onInvitationSuccess = null;
    public voidDelgate onInvitation = null;
    public voidDelgate onNetConnectFail = null;
    public InviteDelgate onReceiveInvitation = null;
	
	//副本扫荡相关
    public int m_nCurrentGroupID = 0;
	public int m_nCurrentCopyID = 0;
    public int m_nCurrentDifficulty = 0;
    public FinishCleanOut onFinishCleanForMission = null;

    /// <summary>
    /// Star count noted before the copy UI opens, for comparison with nCopyClearanceStarCount.
    /// </summary>
    public int nCopyClearancePreviousStarCount = 0;         //进入界面前的副本星级
    public int nCopyClearanceStarCount = 0;
    public int m_nCleanoutTime;

    public float countTime;
    public bool m_bIsApplying;
    public DateTime m_DSRecoverTime;
    public int m_nDSTime;
    public bool _GoblinLair;
    /// <summary>
    /// Number of free revives used; the FreeRevive setter writes this count while its getter
    /// returns the number left.
    /// </summary>
    private int m_FreeReviveTime;
    /// <summary>
    /// Time.time at the last sweep send or start; cleanoutcd measures from here.
    /// </summary>
    private float cleanoutbegin;
    /// <summary>
    /// Seconds between sweep passes: the define value below VIP 3, 3 at VIP 3 or above, and 3 after
    /// a quick sweep.
    /// </summary>
    private float cleanouttime;
    /// <summary>
    /// Set once a quick sweep is bought, so ApplyQuickCleanout refuses a second purchase; every
    /// DoCleanout send passes it to the server.
    /// </summary>
    private bool isquick;
    private HandleType htype;
    public int m_Strategy;
    public int MaxToday;
    public ChallengeMonsterCreator m_MonsterCreator;
    public voidDelgate onRefreshChallengeInfo;
    public voidDelgate onChallengeBattleInfoChanged;
    public voidDelgate onReceiveChallengePlayer;
    public voidDelgate onChallengeTimeUp;
    public voidDelgate onStartRound;
    public voidDelgate onEndRound;
    public voidDelgate onRefreshRandomInfo;
    public int m_nHighestFloor;
    public bool m_bCanEnterNextFloor;
    private int nCurrentGroup;
    public voidDelgate OnOpenSMTUI;
    public voidDelgate OnGotFloorInfo;
    public voidDelgate OnRefreshFloorInfo;
    public voidDelgate OnRefreshFloor;
    public bool m_bIsShowAutoFight;
    
    /// <summary>
    /// Each entry is { inviter name, copy ID, leader ID }, appended by
    /// Muti_copy_Receive_Invitation.
    /// </summary>
    public List<object[]> invitationList = new List<object[]>();
    public string CurrMissionKey = string.Empty;
    public bool IsFirstOpenFubenUI = true;

    public List<MultiPlayerInfo> m_MultiPlayerList = new List<MultiPlayerInfo>();
    public Dictionary<int, RoleData> m_TeamMembers = new Dictionary<int, RoleData>();
    public List<InviteInfo> m_MultiInviteList = new List<InviteInfo>();
    public float dijingLeftTime = 10f;
    public CopyEvaluation m_CurrentCopyEvaluation = new CopyEvaluation();
    public List<CleanoutGain> m_CleanOutGain = new List<CleanoutGain>();
    /// <summary>
    /// Potion allowance in a run; 9 by default and after Clean, and otherwise read from
    /// GameDefine_Potion_Time when a copy starts.
    /// </summary>
    public int m_nUsePotionTime = 9;
    public int m_nDSMaxTime = 5;
    public Dictionary<int, List<int>> m_CurrentMonster = new Dictionary<int, List<int>>();
    /// <summary>
    /// Sweep queue holding one copy ID per pending pass; DoCleanout sends and removes the head.
    /// </summary>
    private List<int> CleanoutCopy = new List<int>();
    /// <summary>
    /// Gem price of a challenge reset indexed by today's reset count: the first is free and the
    /// fifth costs 20.
    /// </summary>
    public int[] m_nRefreshChallengeNeedGem = new int[] { 0, 5, 10, 15, 20 };
    public Dictionary<int, int> m_ResetEliteTime = new Dictionary<int, int>();
    /// <summary>
    /// Single-element array behind m_nCurrentFloor; the setter replaces the array instead of
    /// writing into it.
    /// </summary>
    private int[] CurrentFloor = new int[1];
    /// <summary>
    /// Two reward states per floor of the ten-floor group shown: slot id*2 is the normal reward and
    /// id*2+1 the perfect one.
    /// </summary>
    public GiftStatus[] m_SMTGift = new GiftStatus[20];
    /// <summary>
    /// Star count per floor of the group shown, read by GetFloorStar.
    /// </summary>
    public int[] m_SMTStar = new int[10];

    public CopyManager()
    {
        m_nCurrentCopyID = 0;
        // All copy and team replies from the server reach this instance through OnGameEventHander.
        Game.Instance.onGameEvent += OnGameEventHander;
		
		// Reward and star arrays start cleared; Clean and ClearGroupStatus repeat the same reset.
		for(int i = 0; i< m_SMTGift.Length; i++)
		{
			m_SMTGift[i] = GiftStatus.Gift_None;
		}
		
		for(int i = 0; i < m_SMTStar.Length; i++)
		{
			m_SMTStar[i] = 0;
		}
    }

	private static Dictionary<int,List<CopyConfig>> m_SingleCopy = new Dictionary<int, List<CopyConfig>>();
    private static Dictionary<int, List<CopyConfig>> m_EliteCopy = new Dictionary<int, List<CopyConfig>>();
	private static Dictionary<int, List<CopyConfig>> m_MultiCopy = new Dictionary<int, List<CopyConfig>>();
    private static Dictionary<int, List<CopyConfig>> m_DemonSquare = new Dictionary<int, List<CopyConfig>>();
    private static Dictionary<int, List<CopyConfig>> m_DemonHallway = new Dictionary<int, List<CopyConfig>>();
	private static Dictionary<int, List<CopyConfig>> m_LimitCopy = new Dictionary<int, List<CopyConfig>>();
    /// <summary>
    /// Flat list of challenge copies; its position is the challenge index used by the challenge
    /// methods and the MyChallenge arrays.
    /// </summary>
    private static List<CopyConfig> m_ChallengeCopy = new List<CopyConfig>();
    /// <summary>
    /// Tower rows in the order they were read; the floor getters index it by m_nCurrentGroup * 10 +
    /// slot.
    /// </summary>
    private static List<SMTowerConfig> m_SMTFloor = new List<SMTowerConfig>();
    /// <summary>
    /// Set by UpdateCopy to the ID of the SMT-type copy; when several exist the last one seen wins.
    /// </summary>
    public static int m_nSMTowerCopy = 0;
    /// <summary>
    /// Filled by GetCopyCanCleanout and read by StartCleanout, CopyCleanout, GetNeedGamePoint and
    /// GetMaxCleanoutNum.
    /// </summary>
    public static List<int> m_CopyCanCleanout = new List<int>();

    public int[] GetBkColor(int nCopyID)
    {
        if (CopyConfig.dic.ContainsKey(nCopyID))
        {
            // Colour values come straight from config; an unknown copy gives null.
            return CopyConfig.dic[nCopyID].m_Fbcolour;
        }
        return null;
    }

    public static CopyManager MyCopyManager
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
            mInstance = new CopyManager();
        }
    }

    /// <summary>
    /// Resets sign-up, sweep, potion and tower reward state; the copy dictionaries and the team
    /// member list are left as they are.
    /// </summary>
    public void Clean()
    {
        m_nMultiGameCopyID = 0;
        m_nMultiGameLeaderID = 0;
        m_nMultiGameReadyID = 0;
        ContinueCleanout = false;
        m_nCurrentCopyID = 0;
        m_nCleanoutTime = 0;
        countTime = 0;
        m_nUsePotionTime = 9;
        m_bStartApplyTime = 0;
        m_bIsApplying = false;
        m_bRejectInvite = false;
		
		for(int i = 0; i< m_SMTGift.Length; i++)
		{
			m_SMTGift[i] = GiftStatus.Gift_None;
		}
		
		for(int i = 0; i < m_SMTStar.Length; i++)
		{
			m_SMTStar[i] = 0;
		}
    }

	//多人副本相关
    public int m_nMultiGameCopyID
    {
        get { return mMultiGameCopyID; }
        set { mMultiGameCopyID = value; }
    }

    //保存邀请状态
    public void SaveInviteSuatus()
    {
        // Keys are prefixed with the role ID so each character keeps its own settings; true is
        // stored as 1 and false as 0.
        string Key1 = (Hero.MyHero.RoleId).ToString() + "InviteSuatus";
        PlayerPrefs.SetInt(Key1, m_bRejectInvite == false ? 0 : 1);

        string key2 = (Hero.MyHero.RoleId).ToString() + "DamageState1";
        PlayerPrefs.SetInt(key2, isShowMonsterDamage == false ? 0 : 1);
        
        string key3 = (Hero.MyHero.RoleId).ToString() + "DamageState2";
        PlayerPrefs.SetInt(key3, isShowCharacterDamage == false ? 0 : 1 );

        string key4 = (Hero.MyHero.RoleId).ToString() + "ExpSuatus";
        PlayerPrefs.SetInt(key4, isShowCharactorExp == false ? 0 : 1);
        
    }

    /// <summary>
    /// 根据副本ID和副本难度获取副本评价等级
    /// </summary>
    /// <param name="nCopyID"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetCopyRating(int nCopyID, int level)
    {
        if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(nCopyID))
        {
            // m_nCopyLevel is indexed by difficulty and holds the rating, with -1 for not cleared;
            // a copy with no record gives -1.
            return Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyID].m_nCopyLevel[level];
        }
        return -1;
    }

    /// <summary>
    /// 加载邀请状态
    /// </summary>
    public void LoadInviteSuatus()
    {
        string Key1 = (Hero.MyHero.RoleId).ToString() + "InviteSuatus";
        // Missing keys read as 1, so on a first load every toggle and the reject-invite flag start
        // true.
        m_bRejectInvite = PlayerPrefs.GetInt(Key1, 1) == 0 ? false : true;

        string key2 = (Hero.MyHero.RoleId).ToString() + "DamageState1";
        isShowMonsterDamage = PlayerPrefs.GetInt(key2, 1) == 0 ? false : true;
        
        string key3 = (Hero.MyHero.RoleId).ToString() + "DamageState2";
        isShowCharacterDamage = PlayerPrefs.GetInt(key3, 1) == 0 ? false : true;
        
        string key4 = (Hero.MyHero.RoleId).ToString() + "ExpSuatus";
        isShowCharactorExp = PlayerPrefs.GetInt(key4, 1) == 0 ? false : true;
    }

    public int ChallengeNum
    {
        get
        {
            // The fallback of 3 applies only if the list is null; the list is created with the
            // class, so its count is what comes back.
            if (m_ChallengeCopy != null)
                return m_ChallengeCopy.Count;
            else
                return 3;
        }
    }
    public int m_nMultiCopyLeftTime
    {
        get
        {
            // Daily allowance from the VIP level minus entries used: an allowance of 5 with 2 used
            // gives 3.
            return m_nMultiCopyDailyTime - mMultiCopyTime;
        }
    }

    public int m_nLimitCopyLeftTime
    {
        get
        {
            return m_nLimitCopyDailyTime - mLimitCopyTime;
        }
    }

    public int m_BuyMultiCopyTimeCost
    {
        get
        {
            // These six properties read the same coefficient row at indexes 0 to 5: price then
            // amount for multi copies, then m_nDSTime, then limit copies.
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BuyMultiTime_Cost,0);
        }
    }

    public int m_AddMultiCopyTime
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BuyMultiTime_Cost,1);
        }
    }

    public int m_BuyDSTimeCost
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BuyMultiTime_Cost,2);
        }
    }

    public int m_AddDSTime
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BuyMultiTime_Cost,3);
        }
    }

    public int m_BuyLimitCopyTimeCost
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BuyMultiTime_Cost, 4);
        }
    }

    public int m_AddLimitCipyTime
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_BuyMultiTime_Cost, 5);
        }
    }

    //多人副本次数
    public int m_nMultiCopyDailyTime
    {
        get
        {
            return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].MultiEnter;

        }
    }

    //打宝副本次数
    public int m_nLimitCopyDailyTime
    {
        get
        {
            return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].LimitEnter;
        }
    }

    //多人副本购买次数
    public int m_nMultiCopyDailyBuyTime
    {
        get
        {
            return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].MultiBuy;
        }
    }

    //多人副本购买剩余次数
    public int m_nMultiCopyBuyLeftTime
    {
        get
        {
            // Clamped at zero: an allowance of 2 with 3 bought gives 0, not -1.
            return m_nMultiCopyDailyBuyTime - mMultiCopyBuyTime > 0 ? m_nMultiCopyDailyBuyTime - mMultiCopyBuyTime : 0;
        }
    }

    public int mMultiCopyTime
    {
        get { return m_nMultiCopyTime; }
        set { m_nMultiCopyTime = value; }
    }

    public int mLimitCopyTime
    {
        get { return m_nLimitCopyTime; }
        set { m_nLimitCopyTime = value; }
    }

    public int mMultiCopyBuyTime
    {
        get { return m_nMultiCopyBuyTime; }
        set { m_nMultiCopyBuyTime = value; }
    }

    public bool IsOpenFrameWithTask {
        get { return m_nOpenFrameWithTask; }
        set { m_nOpenFrameWithTask = value; }
    }

    /// <summary>
    /// 当前副本类型
    /// </summary>
    public int m_nCurrentCopyType
    {
        get
        {
            // Both a zero ID and an unknown ID give type 0.
            if (CopyConfig.dic.ContainsKey(m_nCurrentCopyID))
            {
                return CopyConfig.dic[m_nCurrentCopyID].m_nCopyType;
            }
            else if (m_nCurrentCopyID == 0)
            {
                return 0;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// 当前副本完成类型
    /// </summary>
    public int m_nCurrentCopyCompleteType
    {
        get
        {
            // Unlike m_nCurrentCopyType, an unknown non-zero ID gives -1, while no copy at all
            // gives 0.
            if (CopyConfig.dic.ContainsKey(m_nCurrentCopyID))
            {
                return CopyConfig.dic[m_nCurrentCopyID].m_nCompleteType;
            }
            else if (m_nCurrentCopyID == 0)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
    }

    /// <summary>
    /// 挑战界面状态
    /// </summary>
    public bool m_bIsInChallenge
    {
        get
        {
            // Never true in the city, whatever m_nCurrentCopyID still holds.
            if (Hero.MyHero.InCity)
            {
                return false;
            }
            if (CopyConfig.dic.ContainsKey(m_nCurrentCopyID) && CopyConfig.dic[m_nCurrentCopyID].m_nCopyType == 4)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 当前副本等级
    /// </summary>
    public int m_nCurrentCopyLevel
    {
        get
        {
            if (CopyConfig.dic.ContainsKey(m_nCurrentCopyID))
            {
                return CopyConfig.dic[m_nCurrentCopyID].m_nMinLv;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// 显示副本组队惩罚倒计时
    /// </summary>
    public bool IsShowCD
    {
        // True while m_nDSTime is under m_nDSMaxTime (5).
        get { return m_nDSMaxTime > m_nDSTime; }
    }

    public bool m_bIsApplyingDemonSquare
    {
        get
        {
            // True only while signed up for a copy of demon-square type; EnterCopy and
            // ApplyMultiInfo use it to let that sign-up continue.
            if (m_bIsApplying && m_nMultiGameCopyID != 0 && CopyConfig.dic.ContainsKey(m_nMultiGameCopyID) && CopyConfig.dic[m_nMultiGameCopyID].m_nCopyType == (int)CopyType.CopyType_DemonSquare)
            {
                return true;
            }
            return false;
        }
    }

    //获得沙罗的副本信息
    public void ApplyDemonSquareInfo()
    {
        if (Game.Instance.NetWorkOk())
        {
            // Sends the same request (3, -1) as ApplyLimitCopyInfo.
            NetLogic.Instance.CommonGetUIInfoEvent(3, -1);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
        }
    }

    //获得打宝副本信息
    public void ApplyLimitCopyInfo()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CommonGetUIInfoEvent(3, -1);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
        }
    }

    /// <summary>
    /// 根据副本组ID获得组内副本ID
    /// </summary>
    /// <param name="nGroupId"></param>
    /// <returns></returns>
    public List<int> GetCopysByGroupID(int nGroupId)
    {
        // Returns null when CopyConfig has no rows at all; otherwise a list that may be empty.
        List<int> CopyIDs = null;
        foreach (CopyConfig copy in CopyConfig.dic.Values)
        {
            if (CopyIDs == null)
            {
                CopyIDs = new List<int>();
            }
            if (copy.m_nGroupid == nGroupId)
            {
                CopyIDs.Add(copy.m_nCopyID);
            }
        }
        return CopyIDs;
    }

    /// <summary>
    /// 剩余复活次数
    /// </summary>
    public int MaxFreeRevive
    {
        get
        {
            return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].FreeRevive;
        }
    }

    public int FreeRevive
    {
        get
        {
            // Free revives left: a VIP allowance of 3 with 5 used returns 0.
            return MaxFreeRevive - m_FreeReviveTime >= 0 ? MaxFreeRevive - m_FreeReviveTime : 0;
        }
        set
        {
            m_FreeReviveTime = value;
        }
    }

    /// <summary>
    /// 进入一次副本需要的
    /// </summary>
    /// <param name="CopyID"></param>
    /// <returns></returns>
    public int CopyNeedGamePoint(int CopyID)
    {
        int point = 0;
        // Entry cost is the sum of every m_nNeedGamePoint entry, so [5, 3] costs 8; the copy must
        // exist in CopyConfig.
        for (int i = 0; i < CopyConfig.dic[CopyID].m_nNeedGamePoint.Length; i++)
        {
            point += CopyConfig.dic[CopyID].m_nNeedGamePoint[i];
        }
        return point;
    }

    public void ClearCopy()
    {
        m_nCurrentCopyID = 0;
    }

    //获取剩余的复活次数
    public int GetLeftReviveTimes()
    {
        return FreeRevive;
    }

    //处理复活事件
    public void OnRevive()
    {
        // Online, the server decides the revive. Offline, outside the guide, a free revive is used
        // while any remain, and otherwise m_nReviveNeedGem is taken from the hero's gems.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_Revive();
        }
        else
        {
            if (!Game.Instance.IsGuider)
            {
                if (GetLeftReviveTimes() > 0)
                {
                    m_FreeReviveTime++;
                }
                else
                {
                    Hero.MyHero.Gem -= m_nReviveNeedGem;
                }
            }
        }
    }

    /// <summary>
    /// 初始化副本信息
    /// </summary>
    public void InitCopy()
    { 
        // Must run before the CSV tables load, or the group dictionaries and tower floor list stay
        // empty.
        CSVHelper.CsvHelper.onCSVLoaded += OnCSVLoaded;
    }

    private void OnCSVLoaded(string name)
    {
        // Tower rows are appended in key order, so the floor getters' group * 10 + slot index
        // follows that order.
        if (name.Contains("SMTowerConfig"))
        {
            foreach(int id in SMTowerConfig.dic.Keys)
            {
                m_SMTFloor.Add(SMTowerConfig.dic[id]);
            }
        }

        if (!name.Contains("CopyConfig"))
        {
            return;
        }

        // Only the single-copy dictionary is cleared here; the others, the challenge list and the
        // tower list are appended to on each load. UpdateCopy clears all of them later.
        m_SingleCopy.Clear();
        
        foreach (int nCopyID in CopyConfig.dic.Keys)
        {
            switch(CopyConfig.dic[nCopyID].m_nCopyType)
            {
                case (int)CopyType.CopyType_Single:
                    if (m_SingleCopy.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
                    {
                        m_SingleCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    else
                    {
                        m_SingleCopy.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
                        m_SingleCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    break;
                
                case (int)CopyType.CopyType_Elite:
                    if (m_EliteCopy.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
                    {
                        m_EliteCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    else
                    {
                        m_EliteCopy.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
                        m_EliteCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    break;
                
                case (int)CopyType.CopyType_Multi:
                    if (m_MultiCopy.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
                    {
                        m_MultiCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    else
                    {
                        m_MultiCopy.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
                        m_MultiCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    break;
                
                case (int)CopyType.CopyType_Challenge:
                    m_ChallengeCopy.Add(CopyConfig.dic[nCopyID]);
                    break;
                
                case (int)CopyType.CopyType_DemonSquare:
                    if (m_DemonSquare.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
                    {
                        m_DemonSquare[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    else
                    {
                        m_DemonSquare.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
                        m_DemonSquare[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    break;

				case (int)CopyType.CopyType_DemonHallway:
					if (m_DemonHallway.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
                    {
						m_DemonHallway[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    else
                    {
						m_DemonHallway.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
						m_DemonHallway[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                    }
                    break;

				case (int)CopyType.CopyType_LimitTimes:
					if (m_LimitCopy.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
				    {
						m_LimitCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
				    }
				    else
				    {
						m_LimitCopy.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
						m_LimitCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
				    }
					break;
            }
         }
    }

    /// <summary>
    /// 更新副本数据
    /// </summary>
    public void UpdateCopy()
    {
        // Regroups every copy whose state is Active, InActive or Gray, so hidden copies
        // (State_None) drop out of the UI lists. Challenge copies also need the hero's level to
        // reach their minimum. An exception is logged, and onRefreshCopy then does not fire.
        m_SingleCopy.Clear();
        m_EliteCopy.Clear();
        m_MultiCopy.Clear();
		m_DemonSquare.Clear();
        m_ChallengeCopy.Clear();
		m_DemonHallway.Clear();
		m_LimitCopy.Clear();
        try
        {
        foreach (int nCopyID in CopyConfig.dic.Keys)
        {
            // Passing no tip flag keeps GetCopyActivated silent here; it may be evaluated up to
            // three times per copy.
            if (GetCopyActivated(nCopyID) == CopyState.State_Active || GetCopyActivated(nCopyID) == CopyState.State_InActive || GetCopyActivated(nCopyID) == CopyState.State_Gray)
            {
                switch (CopyConfig.dic[nCopyID].m_nCopyType)
                {
                    case (int)CopyType.CopyType_Single:
                        if (m_SingleCopy.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
                        {
                            m_SingleCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                        }
                        else
                        {
                            m_SingleCopy.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
                            m_SingleCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                        }
                        break;

                    case (int)CopyType.CopyType_Elite:
                        if (m_EliteCopy.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
                        {
                            m_EliteCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                        }
                        else
                        {
                            m_EliteCopy.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
                            m_EliteCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                        }
                        break;

                    case (int)CopyType.CopyType_Multi:
                        if (m_MultiCopy.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
                        {
                            m_MultiCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                        }
                        else
                        {
                            m_MultiCopy.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
                            m_MultiCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                        }
                        break;

                    case (int)CopyType.CopyType_Challenge:
                        if (CopyConfig.dic[nCopyID].m_nMinLv <= Hero.MyHero.Level)
                        {
                            m_ChallengeCopy.Add(CopyConfig.dic[nCopyID]);
                        }
                        break;

                    case (int)CopyType.CopyType_DemonSquare:
                        if (m_DemonSquare.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
                        {
                            m_DemonSquare[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                        }
                        else
                        {
                            m_DemonSquare.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
                            m_DemonSquare[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
                        }
                        break;

					case (int)CopyType.CopyType_DemonHallway:
						if (m_DemonHallway.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
	                    {
							m_DemonHallway[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
	                    }
	                    else
	                    {
							m_DemonHallway.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
							m_DemonHallway[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
	                    }
	                    break;
                    case (int)CopyType.CopyType_SMT:
                        m_nSMTowerCopy =  nCopyID;
                        break;
					case (int)CopyType.CopyType_LimitTimes:
						if (m_LimitCopy.ContainsKey(CopyConfig.dic[nCopyID].m_nGroupid))
					    {
							m_LimitCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
					    }
					    else
					    {
							m_LimitCopy.Add(CopyConfig.dic[nCopyID].m_nGroupid, new List<CopyConfig>());
							m_LimitCopy[CopyConfig.dic[nCopyID].m_nGroupid].Add(CopyConfig.dic[nCopyID]);
					    }
					    break;
                }
            }
        }
        if (onRefreshCopy != null)
        {
            onRefreshCopy();
        }
        }
        catch (Exception e)
        {
            UTools.__LogInfo(e.Message);
        }
    }

    /// <summary>
    /// 根据副本ID获取组ID
    /// </summary>
    /// <param name="CopyID"></param>
    /// <returns></returns>
    public int GetCopyGroupID(int CopyID)
    {
        if (CopyConfig.dic.ContainsKey(CopyID))
        {
            return CopyConfig.dic[CopyID].m_nGroupid;
        }
        else
        {
            return -1;
        }
    }


    public string GetIconName(int CopyID)
    {
        if (CopyConfig.dic.ContainsKey(CopyID))
        {
            return CopyConfig.dic[CopyID].m_IconName;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 根据副本组ID获取副本ID
    /// </summary>
    /// <param name="GroupID"></param>
    /// <param name="CopyIndex"></param>
    /// <returns></returns>
    public int GetCopyID(int GroupID, int CopyType,int CopyIndex)
    {
        // CopyIndex is the position inside the group list, in CopyConfig key order. An unknown
        // type or group gives 0; an index past the end throws.
        switch (CopyType)
        {
            case (int)global::CopyType.CopyType_Single:
                if (m_SingleCopy.ContainsKey(GroupID))
                {
                    return m_SingleCopy[GroupID][CopyIndex].m_nCopyID;
                }     
                break;  
            case (int)global::CopyType.CopyType_Elite:
                if (m_EliteCopy.ContainsKey(GroupID))
                {
                    return m_EliteCopy[GroupID][CopyIndex].m_nCopyID;
                }
                break;
            case (int)global::CopyType.CopyType_Multi:
                if (m_MultiCopy.ContainsKey(GroupID))
                {
                    return m_MultiCopy[GroupID][CopyIndex].m_nCopyID;
                }
                break;           
            case (int)global::CopyType.CopyType_DemonSquare:
				if (m_DemonSquare.ContainsKey(GroupID))     
				{     
				    return m_DemonSquare[GroupID][CopyIndex].m_nCopyID;     
				}
				break;
			case (int)global::CopyType.CopyType_DemonHallway:
				if (m_DemonHallway.ContainsKey(GroupID))     
				{     
					return m_DemonHallway[GroupID][CopyIndex].m_nCopyID;     
				}
				break;
			case (int)global::CopyType.CopyType_LimitTimes:
				if (m_LimitCopy.ContainsKey(GroupID))     
				{     
				    return m_LimitCopy[GroupID][CopyIndex].m_nCopyID;     
				}
				break;
        }
        return 0;
    }

    public List<int> getCopyGroup(int CopyType)
    {
        // Group IDs come back in insertion order; an unknown type gives an empty list.
        List<int> copyGroup = new List<int>();
        switch (CopyType)
        {
            case (int)global::CopyType.CopyType_Single:
                if (m_SingleCopy != null)
                {
                    foreach (int id in m_SingleCopy.Keys)
                    {
                        copyGroup.Add(id);
                    }
                }
                break;
            case (int)global::CopyType.CopyType_Elite:
                if (m_EliteCopy != null)
                {
                    foreach (int id in m_EliteCopy.Keys)
                    {
                        copyGroup.Add(id);
                    }
                }
                break;
            case (int)global::CopyType.CopyType_Multi:
                if (m_MultiCopy != null)
                {
                    foreach (int id in m_MultiCopy.Keys)
                    {
                        copyGroup.Add(id);
                    }
                }
                break;
            case (int)global::CopyType.CopyType_DemonSquare:
                if (m_DemonSquare != null)
                {
                    foreach (int id in m_DemonSquare.Keys)
                    {
                        copyGroup.Add(id);
                    }
                }
                break;

			case (int)global::CopyType.CopyType_DemonHallway:
                if (m_DemonHallway != null)
                {
					foreach (int id in m_DemonHallway.Keys)
                    {
                        copyGroup.Add(id);
                    }
                }
                break;
			case (int)global::CopyType.CopyType_LimitTimes:
				if (m_LimitCopy != null)
			    {
					foreach (int id in m_LimitCopy.Keys)
			        {
			            copyGroup.Add(id);
			        }
			    }
				break;
        }
        return copyGroup;
    }

    public int GetCopyNumInGroup(int GroupID,int CopyType)
    {
        switch (CopyType)
        {
            case (int)global::CopyType.CopyType_Single:
                if (m_SingleCopy.ContainsKey(GroupID))
                {
                    return m_SingleCopy[GroupID].Count;
                }
                break;
            case (int)global::CopyType.CopyType_Elite:
                if (m_EliteCopy.ContainsKey(GroupID))
                {
                    return m_EliteCopy[GroupID].Count;
                }
                break;
            case (int)global::CopyType.CopyType_Multi:
                if (m_MultiCopy.ContainsKey(GroupID))
                {
                    return m_MultiCopy[GroupID].Count;
                }
                break;
            case (int)global::CopyType.CopyType_DemonSquare:
				if (m_DemonSquare.ContainsKey(GroupID))     
				{     
				    return m_DemonSquare[GroupID].Count;     
				}
			    break;

		    case (int)global::CopyType.CopyType_DemonHallway:
				if (m_DemonHallway.ContainsKey(GroupID))     
				{     
					return m_DemonHallway[GroupID].Count;     
				}
				break;
			case (int)global::CopyType.CopyType_LimitTimes:
				if (m_LimitCopy.ContainsKey(GroupID))     
				{     
				    return m_LimitCopy[GroupID].Count;     
				}
				break;
        }
        return 0;
    }

    public string GetGroupIcon(int GroupID,int CopyType)
    {
        switch (CopyType)
        {
            case (int)global::CopyType.CopyType_Single:
                if (m_SingleCopy.ContainsKey(GroupID) && m_SingleCopy[GroupID] != null)
                {
                    // A group's icon is taken from its first copy.
                    return m_SingleCopy[GroupID][0].m_nGroupIcon;
                }     
                break;  
            case (int)global::CopyType.CopyType_Elite:
                if (m_EliteCopy.ContainsKey(GroupID) && m_EliteCopy[GroupID] != null)
                {
                    return m_EliteCopy[GroupID][0].m_nGroupIcon;
                }
                break;
            case (int)global::CopyType.CopyType_Multi:
                if (m_MultiCopy.ContainsKey(GroupID) && m_MultiCopy[GroupID] != null)
                {
                    return m_MultiCopy[GroupID][0].m_nGroupIcon;
                }
                break;           
            case (int)global::CopyType.CopyType_DemonSquare:
				if (m_DemonSquare.ContainsKey(GroupID) && m_DemonSquare[GroupID] != null)     
				{     
				    return m_DemonSquare[GroupID][0].m_nGroupIcon;     
				}
				break;

		    case (int)global::CopyType.CopyType_DemonHallway:
				if (m_DemonHallway.ContainsKey(GroupID) && m_DemonHallway[GroupID] != null)     
				{     
					return m_DemonHallway[GroupID][0].m_nGroupIcon;     
				}
				break;
			case (int)global::CopyType.CopyType_LimitTimes:
				if (m_LimitCopy.ContainsKey(GroupID) && m_LimitCopy[GroupID] != null)     
				{     
				    return m_LimitCopy[GroupID][0].m_nGroupIcon;     
				}
				break;
        }

        return null;
    }

    /// <summary>
    /// 根据副本ID获取副本名称
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetCopyName(int CopyID)
    {
        if (!CopyConfig.dic.ContainsKey(CopyID))
        {
            return null;
        }
        return CopyConfig.dic[CopyID].m_CopyNameKey;
    }
    /// <summary>
    /// 根据副本id获取副本标题名
    /// </summary>
    /// <param name="CopyID"></param>
    /// <returns></returns>
    public string GetCopyTitleName(int CopyID)
    {
        if (!CopyConfig.dic.ContainsKey(CopyID))
        {
            return null;
        }
        return CopyConfig.dic[CopyID].m_CopyTitleName;
    }

    public int GetCopyDifficulty(int nCopyID)
    {
        if(CopyConfig.dic.ContainsKey(nCopyID))
        {
            return CopyConfig.dic[nCopyID].m_Difficulty;
        }

        return 0;
    }

    /// <summary>
    /// 根据副本ID获取副本描述
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetCopyDesc(int CopyID)
    {
        if (!CopyConfig.dic.ContainsKey(CopyID))
        {
            return null;
        }
        return CopyConfig.dic[CopyID].m_CopyDesc;
    }

    /// <summary>
    /// 根据副本ID获取副本分界面掉落物品
    /// </summary>
    /// <param name="nCopyID"></param>
    /// <param name="nDiffLevel"></param>
    /// <returns></returns>
    public string[] GetCopyOutPutItems(int nCopyID, int nDiffLevel)
    {
        if (CopyConfig.dic.ContainsKey(nCopyID))
        {
            // Three icons per difficulty: difficulty 1 reads entries 3, 4 and 5.
            string[] temp = new string[3];

            for (int i = 0; i < 3; ++i)
            {
                temp[i] = CopyConfig.dic[nCopyID].m_ItemIcons[nDiffLevel * 3 + i];
            }

            return temp;
        }

        return null;
    }

    /// <summary>
    /// 根据副本ID和难度等级获得描述
    /// </summary>
    /// <param name="nCopyID"></param>
    /// <param name="nDiffLevel"></param>
    /// <returns></returns>
    public string[] GetCopyOutPutItemDesc(int nCopyID, int nDiffLevel)
    {
        if (CopyConfig.dic.ContainsKey(nCopyID))
        {
            string[] temp = new string[3];

            for (int i = 0; i < 3; ++i)
            {
                temp[i] = CopyConfig.dic[nCopyID].m_ItemDes[nDiffLevel * 3 + i];
            }

            return temp;
        }

        return null;
    }

    public string GetCopyAwardItem(int CopyID, out string color)
    {
        color = string.Empty;

        if (!CopyConfig.dic.ContainsKey(CopyID))
        {
            return null;
        }
        // Only the first award item is shown. An ID of 0 or below gives NoHave in white; a
        // positive ID missing from itemconfig returns an empty name and colour.
        int itemId = CopyConfig.dic[CopyID].m_nItem[0];
        string name = string.Empty;
        if (itemId <= 0)
        {
            name = "NoHave";
            color = "ffffff";
        }
        if (itemconfig.dic.ContainsKey(itemId))
        {
            color = InvGameItem.GetItemColorHex(itemconfig.dic[itemId].quality);
            name = itemconfig.dic[itemId].name;
        }
        return name;
    }

    /// <summary>
    /// 根据副本ID获取推荐等级
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetCopyLevel(int CopyID)
    {
        if (!CopyConfig.dic.ContainsKey(CopyID))
        {
            return -1;
        }
        // Reads the same m_nMinLv field as GetCopyMinLv.
        return CopyConfig.dic[CopyID].m_nMinLv;
    }

    /// <summary>
    /// 根据副本ID获取最小限制等级
    /// </summary>
    /// <param name="CopyID"></param>
    /// <returns></returns>
    public int GetCopyMinLv(int CopyID)
    {
        if (!CopyConfig.dic.ContainsKey(CopyID))
        {
            return -1;
        }
        return CopyConfig.dic[CopyID].m_nMinLv;
    }

    /// <summary>
    /// 根据副本ID获取副本激活状态
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public CopyState GetCopyActivated(int CopyID, bool bNeedTip = false)
    {
        // Checks run in order and the first failure decides: unknown copy gives None; config type
        // 4 is always Active; an unfinished required mission gives None; an uncleared prerequisite
        // copy gives None; an inactive record gives Gray; a level below the minimum gives Gray or
        // None by type; otherwise Active. Tips are posted only when bNeedTip is true.
        if (!CopyConfig.dic.ContainsKey(CopyID))
        {
            return CopyState.State_None;
        }
        if (CopyConfig.dic[CopyID].m_nCopyType == 4)
        {
            return CopyState.State_Active;
        }

		if (CopyConfig.dic[CopyID].m_nNeedMission != -1) {
			int questID = CopyConfig.dic[CopyID].m_nNeedMission;
			int currentQuestID = Hero.MyHero.myRoleData.getCurrMission();
			// Blocks while the current mission ID is at or below the required one.
			if (currentQuestID <= questID) {
				if (bNeedTip) {
					object[] para = { "PreMissionUncomplete" , null, true};
					Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, para);
				}
				return CopyState.State_None;
			}
		}
        //前置副本未完成
        if (CopyConfig.dic[CopyID].m_nNeedCopy != -1 && CopyConfig.dic[CopyID].m_nNeedCopy != 0 && Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(CopyConfig.dic[CopyID].m_nNeedCopy) )
        {
            // Both branches apply the same test: a prerequisite whose rating at difficulty 0 is
            // still -1 blocks entry. The test is skipped when the prerequisite has no record.
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyConfig.dic[CopyID].m_nNeedCopy].m_bIsExpFuben == 1)
            {
                if (Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyConfig.dic[CopyID].m_nNeedCopy].m_nCopyLevel[0] == -1)
                {
                    if (bNeedTip)
                    {
                        UIFontEffectManager.AddFontEffect(string.Format(Localization.Localize("PreCopyUncomplete"), string.Format(Localization.Localize(CopyConfig.dic[CopyConfig.dic[CopyID].m_nNeedCopy].m_CopyNameKey))));
                    }
                    return CopyState.State_None;
                }
            }
            else
            {
                if (Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyConfig.dic[CopyID].m_nNeedCopy].m_nCopyLevel[0] == -1)
                {
                    if (bNeedTip)
                    {
                        UIFontEffectManager.AddFontEffect(string.Format(Localization.Localize("PreCopyUncomplete"), string.Format(Localization.Localize(CopyConfig.dic[CopyConfig.dic[CopyID].m_nNeedCopy].m_CopyNameKey))));
                    }
                    return CopyState.State_None;
                }
            }
            
        }
        // Looked up without ContainsKey, so every copy that reaches this point must already have a
        // record.
        if (Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_bActive == false)
        {
            if (bNeedTip)
            {
                switch (CopyConfig.dic[CopyID].m_nCopyType)
                { 
                    case (int)CopyType.CopyType_Elite:
                        object[] param1 = { "CopyGray", null, true };
                        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param1);
                        break;
                    case (int)CopyType.CopyType_DemonHallway:
                        object[] param2 = { "CopyGrayCommon", null, true};
                        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param2);
                        break;
                      default: break;
                }
            }
            return CopyState.State_Gray;
        }
        else
        {
            if (CopyConfig.dic[CopyID].m_nMinLv > Hero.MyHero.Level)
            {
                switch (CopyConfig.dic[CopyID].m_nCopyType)
                {
                    case (int)CopyType.CopyType_Multi:
                        // Multi copies within 5 levels show Gray: minimum 30 at level 26 is a gap
                        // of 4, so Gray; at level 20 the gap is 10, so None and hidden.
                        if (CopyConfig.dic[CopyID].m_nMinLv - Hero.MyHero.Level <= 5)
                        {
                            if (bNeedTip)
                            {
                                string[] param1 = { CopyConfig.dic[CopyID].m_nMinLv.ToString() };
                                object[] param = { "CopyLevelLow", param1 , true};
                                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                            }
                                return CopyState.State_Gray;
                        }
                         else
                            return CopyState.State_None;
                    case (int)CopyType.CopyType_DemonSquare:
                        // Demon-square copies allow a gap up to m_nReviveNeedGem (10) levels
                        // before hiding.
                        if (CopyConfig.dic[CopyID].m_nMinLv - Hero.MyHero.Level <= m_nReviveNeedGem)
                        {
                            if (bNeedTip)
                            {
                                string[] param1 = { CopyConfig.dic[CopyID].m_nMinLv.ToString() };
                                object[] param = { "CopyLevelLow", param1, true };
                                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                            }
                            return CopyState.State_Gray;
                        }
                        else
                            return CopyState.State_None;
                    // Any other type under its minimum level shows Gray, whatever the gap.
                    default: 
                        if (bNeedTip)
                        {
                            string[] param1 = { CopyConfig.dic[CopyID].m_nMinLv.ToString() };
                            object[] param = { "CopyLevelLow", param1,true };
                            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                        }
                        return CopyState.State_Gray; 
                }
            }
            else
            {
                return CopyState.State_Active;
            }
        }
    }

    /// <summary>
    /// 副本结算后更新副本完成状态
    /// </summary>
    public void UpdateCopyStatus()
    {
        if (m_nCurrentCopyID != 0)
        {
            // The letter rank becomes stars 0–4 (D to S), and the stored rating is raised only if
            // the new one is higher.
            string nCleanLevel = GetCopyCleanLevel();
            int nStarLevel = 0;
			switch (nCleanLevel)
            {
                case "D":
					nStarLevel = 0 ;
                    break;
				case "C":
					nStarLevel = 1 ;
					break;
				case "B":
					nStarLevel = 2 ;
					break;
				case "A":
					nStarLevel = 3 ;
					break;
				case "S":
					nStarLevel = 4 ;
					break;
                default:
                    nStarLevel = 0;
                    break;
            }

            if (nStarLevel > Hero.MyHero.myRoleData.m_SingleCopyStatus[m_nCurrentCopyID].m_nCopyLevel[m_nCurrentDifficulty])
            {
                Hero.MyHero.myRoleData.m_SingleCopyStatus[m_nCurrentCopyID].m_nCopyLevel[m_nCurrentDifficulty] = nStarLevel;
            }
            if (Game.Instance.NetWorkOk())
            {
                if (m_nCurrentCopyType == (int)CopyType.CopyType_SMT)
                {
                    // Tower runs map 0–1 to 1 star, 2–3 to 2 and 4 to 3 before sending floor,
                    // stars and time.
                    switch (nStarLevel)
                    {
                        case 0:
                            nStarLevel = 1;
                            break;
                        case 1:
                            nStarLevel = 1;
                            break;
                        case 2:
                            nStarLevel = 2;
                            break;
                        case 3:
                            nStarLevel = 2;
                            break;
                        case 4:
                            nStarLevel = 3;
                            break;
                    }
                    m_CurrentCopyEvaluation.m_nStar = nStarLevel;
                    NetLogic.Instance.End_TowerCopy((byte)m_nCurrentFloor,(byte)nStarLevel,m_CurrentCopyEvaluation.CopyTime);
                    m_bCanEnterNextFloor = false;

                }
                else if (m_nCurrentCopyType != (int)CopyType.CopyType_RandomActivity)
                {
                    // Random activity copies report nothing; every other type reports copy,
                    // difficulty and stars.
                    NetLogic.Instance.UpdateCopyInfoStatus(m_nCurrentCopyID, MyCopyManager.m_nCurrentDifficulty, nStarLevel);
                }
            }
        }
    }

    /// <summary>
    /// 获取可扫荡副本数量
    /// </summary>
    /// <param name="CopyID"></param>
    public void GetCopyCanCleanout(List<int> CopyID)
    {
        // Keeps copies flagged sweepable whose record is active. Record type 0 also needs a rating
        // of 0 or more at the current difficulty; type 1 needs none. A tip appears when nothing
        // qualifies, but onRequestCleanOut fires either way.
        m_CopyCanCleanout.Clear();
        foreach (int nCopyID in CopyID)
        {
            if (CopyConfig.dic[nCopyID].m_nCanCleanout == 1 && Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(nCopyID) && Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyID].m_bActive == true)
            {
                if (Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyID].m_nCopyType == 0)
                {
                    if (Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyID].m_nCopyLevel[m_nCurrentDifficulty] >= 0)
                    {
                        m_CopyCanCleanout.Add(nCopyID);
                    }
                }

                if (Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyID].m_nCopyType == 1)
                {
                    m_CopyCanCleanout.Add(nCopyID);
                }
            }
        }

        if (m_CopyCanCleanout.Count == 0)
        {
            object[] param = { "CantCleanOut" ,null, true};
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
        }
        if (onRequestCleanOut != null)
        {
            onRequestCleanOut();
        }
    }

    /// <summary>
    /// 获取多人副本次数限制是否可以购买
    /// </summary>
    /// <param name="nCopyID"></param>
    /// <returns></returns>
    public int GetCopyLimitTime(int nCopyID)
    {
        CopyConfig config = null;
        // Returns the config's daily entry limit, or -1 for an unknown copy.
        if(CopyConfig.dic.TryGetValue(nCopyID,out  config))
        {
            return CopyConfig.dic[nCopyID].m_nLimitTime;
        }
        return -1;
    }

    /// <summary>
    /// 根据副本ID和难度获取战力
    /// </summary>
    /// <param name="nCopyID"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetCopyFightPower(int nCopyID,int level)
    {
        int power = 0;

        if(CopyConfig.dic.ContainsKey(nCopyID))
        {
            // Copies flagged as exp copies use entry 0 for every difficulty.
            if (CopyConfig.dic[nCopyID].m_bIsExpFuben == 0)
            {
                power = CopyConfig.dic[nCopyID].m_nFightPower[level];
            }
            else
            {
                power = CopyConfig.dic[nCopyID].m_nFightPower[0];
            }
        }
        return power;
    }

    /// <summary>
    /// 根据副本ID获取奖励物品id
    /// </summary>
    /// <param name="nCopyID"></param>
    /// <param name="nDiffLevel"></param>
    /// <returns></returns>
    public int GetCopyRewardItemID(int nCopyID, int nDiffLevel)
    {
        if(CopyConfig.dic.ContainsKey(nCopyID))
        {
            // Three reward entries per difficulty, one per role type: difficulty 2 with role type
            // 3 reads entry 8; an index past the array gives -1.
            int nItemIndex = nDiffLevel * 3 + Hero.MyHero.RoleType - 1;
            if (CopyConfig.dic[nCopyID].m_nItems.Length > nItemIndex)
            {
                return CopyConfig.dic[nCopyID].m_nItems[nItemIndex];
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取副本完成度，针对副本结算界面
    /// </summary>
    /// <param name="CopyID"></param>
    public string GetCopyStatus(int CopyID)
    {
        string lv = string.Empty;
        // Turns the stored rating at the current difficulty into a letter; -1 and other values
        // give "?".
        switch(Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyConfig.dic[CopyID].m_nCopyID].m_nCopyLevel[m_nCurrentDifficulty])
        {
            case 0:
                lv = "D";
                break;
            case 1:
                lv = "C";
                break;
            case 2:
                lv = "B";
                break;
            case 3:
                lv = "A";
                break;
            case 4:
                lv = "S";
                break;
            default:
                lv = "?";
                break;
        }
        return lv;
    }

    /// <summary>
    /// 获取复活所需钻石数量
    /// </summary>
    /// <returns></returns>
    public int GetReviveNeedGem()
    {
        return m_nReviveNeedGem;
    }

    /// <summary>
    /// 获取复活倒计时
    /// </summary>
    /// <returns></returns>
    public float GetReviveLeftTime()
    {
        // Returns the fixed 30-second setting, not a remaining time.
        return m_nReviveTime;
    }
    /// <summary>
    /// 获取免费复活倒计时
    /// </summary>
    /// <returns></returns>
    public float GetFreeReviveLeftTime()
    {
        return m_nFreeReviveTime;
    }

    private void OnSceneFinish()
    {
        GlobalTools.Instance.OnResourceCome(false);
        int nSeq = frag_SceneConfig.dic[ResourceLoadingManager.s_CurSceneName].m_nSeq;
    }

    private void OnSceneOk(int CopyID, bool needShow = true)
    {
        string name = GetCopyName(CopyID);
        name = Localization.instance.Get(name);
        // A random activity copy with an inactive record is blocked before any prompt.
        if (CopyConfig.dic[CopyID].m_nCopyType == (int)CopyType.CopyType_RandomActivity && Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(CopyID) && !Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_bActive)
        {
            object[] param = { "ActiveNumNotEnough",null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            return;
        }
        // With needShow the player confirms first and cancelling clears m_nCurrentCopyID; without
        // it entry starts at once.
        if (needShow)
             MessageBox.Show("tip", "OnEnterCopyTip", new string[] { name }, new object[] { CopyID }, OnEnterCopy, OnCancalCallBack, false);
         else
        {
            object[] param = { CopyID };
             OnEnterCopy(param);
        }
    }

    private void OnCancalCallBack(object[] args)
    {
        m_nCurrentCopyID = 0;
    }

    private void OnSceneOKLoaded(object[] args)
    {
        string SceneName = (string)args[0];
    }

    public void EnterCopy(int CopyID, bool needShow = true)
    {
        // Signed up for a team that is not a demon square and entering anything but a multi copy:
        // the player is offered to leave the team instead.
        if (m_bIsApplying && !m_bIsApplyingDemonSquare && CopyConfig.dic[CopyID].m_nCopyType != (int)CopyType.CopyType_Multi)
        {
            MessageBox.Show("tip", "FailCosApplying", null, null, OnLeaveTeam);
            return;
        }
        if (!IsCanEnterCopy(CopyID))
        {
            return;
        }

        string MapName = CopyConfig.dic[CopyID].m_SceneName;
        // A scene not cached yet gets the EnterSceneTip prompt instead of entering.
        if (!ResourceLoadingManager.IsSceneCaching(MapName))
        {
            MessageBox.Show("tip", "EnterSceneTip", null, new string[] { MapName }, OnSceneOKLoaded);
        }
        else
        {
            OnSceneOk(CopyID, needShow);
        }
    }

    /// <summary>
    /// 检测副本是否能够进入
    /// </summary>
    /// <param name="CopyID"></param>
    /// <returns></returns>
    public bool IsCanEnterCopy(int CopyID)
    {
        // Checks in order: config exists, exp copy uses under 3, GetCopyActivated with tips,
        // stamina, random-activity first entry, daily entry counts, then ticket items. Each
        // failure shows its own tip or buy prompt and returns false.
        if (!CopyConfig.dic.ContainsKey(CopyID))
        {
            UTools.__LogError("CopyConfig does not contain copyID:" + CopyID.ToString());
            return false;
        }
        if (CopyConfig.dic[CopyID].m_bIsExpFuben == 1)
        {
            if (MyCopyManager.expUseTime >= 3)
            {
                UIFontEffectManager.AddFontEffect("AllTimeHasUseUp");
                return false;
            }
        }
        if (GetCopyActivated(CopyID, true) != CopyState.State_Active)
        {
            return false;
        }
        // Only pool 02 counts for entry, while sweeps add pools 01 and 02; falling short also
        // opens the stamina purchase.
        if (Hero.MyHero.AttrData.GetHeroGamePoint((int)EGamePointType.EGame_Point_Type_02) <  MyCopyManager.CopyNeedGamePoint(CopyID))
        {
            object[] param = { "NotEnoughGP", null ,true};
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);

            VIPManager.MyVIPManager.ApplyBuyGamePoint();
            return false;
        }
        if (CopyConfig.dic[CopyID].m_nCopyType == (int)CopyType.CopyType_RandomActivity)
        {
            // A random activity copy not yet entered returns true at once, skipping the count and
            // ticket checks.
            if (!Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_Entered)
            {
                return true;
            }
        }
        if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(CopyID))
        {
        if (Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nLimitTime > 0)
        {
            if (CopyConfig.dic[CopyID].m_nCopyType == (int)CopyType.CopyType_Multi || CopyConfig.dic[CopyID].m_nCopyType == (int)CopyType.CopyType_LimitTimes)
            {
                // Multi and limit copies with no entries left but purchases possible open a buy
                // prompt priced at m_nBuyMaxTime[1]; that price travels in param2 to
                // OnBuyCopyTime.
                if (Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nMaxBuyTime > 0
                    && Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nLeftTime <= 0 && Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nBuyLeftTime > 0)
                {
                    string[] param = { CopyConfig.dic[CopyID].m_nBuyMaxTime[1].ToString() };
                    object[] param2 = { CopyID, CopyConfig.dic[CopyID].m_nBuyMaxTime[1] };
                    MessageBox.Show("tip", "OnBuyTimeTip", param, param2, OnBuyCopyTime, null, false);
                    return false;
                }
                else if (Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nLeftTime <= 0 && Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nBuyLeftTime <= 0)
                {
                    UIFontEffectManager.AddFontEffect("EnterCopyTimenull");
                    return false;
                }
            }
            else if (Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nLeftTime <= 0 && Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nBuyLeftTime <= 0)
            {
                UIFontEffectManager.AddFontEffect("EnterCopyTimenull");
                return false;
            }
        }
        }
        // m_nNeedItem[0] is the ticket item, -1 for none; entry is refused when the backpack holds
        // fewer than m_NeedItemNum.
        int nItemId = CopyConfig.dic[CopyID].m_nNeedItem[0];
        if (nItemId != -1 && (CopyConfig.dic[CopyID].m_NeedItemNum > Hero.MyHero.HeroBackpack.CountItemNum(nItemId)))
        {
            //门票副本
            if (CopyConfig.dic[CopyID].m_nNeedItem.Length == 2)
            {
                //判断该门票副本是否为大魔王副本
                int EnterGeBuLinCount = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Gebulin_Maze_Count,0);
                int GoldenGeBuLinCount = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Gebulin_Maze_Count,1);

                //满足大魔王入口条件，可进入
                if (CopyConfig.dic[CopyID].m_nCopyID == 2039 && Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nEnterTime < EnterGeBuLinCount)
                {
                    return true;
                }
                //钻石代替门票，购买界面,黄金冒险特殊的进入条件
                else if ((2023<= CopyConfig.dic[CopyID].m_nCopyID && CopyConfig.dic[CopyID].m_nCopyID <=2030 )&& Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyID].m_nEnterTime < GoldenGeBuLinCount)
                {
                    return true;
                }
                //购买副本道具消耗
                BuyItemFrame.BuyItemID = CopyConfig.dic[CopyID].m_nNeedItem[1];
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME);
                return false;
            }
            // Other copies report the missing item by quality colour and localized name.
            string[] para = new string[2];
            para[0] = InvGameItem.GetItemColorHex(CopyConfig.dic[CopyID].m_nNeedItem[0]);
            para[1] = Localization.instance.Get(itemconfig.dic[CopyConfig.dic[CopyID].m_nNeedItem[0]].name);
            UIFontEffectManager.AddFontEffect("CopyNeedItem", para);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判断能否进入指定组内副本
    /// </summary>
    /// <param name="nGroupID"></param>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public bool IsCanEnterSingeManCopy(int GroupID, int CopyID)
    {
        // True only when CopyID is listed in that single-copy group.
        if (m_SingleCopy.ContainsKey(GroupID))
        {
            foreach (CopyConfig config in m_SingleCopy[GroupID])
            {
                if (config.m_nCopyID == CopyID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //购买副本的次数
    private void OnBuyCopyTime(object[] args)
    {
        // args[1] is the price packed by IsCanEnterCopy; the purchase itself is request 41 with
        // the copy ID.
        if ((int)args[1] > Hero.MyHero.Gem)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem");
        }
        else
        {
            if (Game.Instance.NetWorkOk())
            {
                int CopyID = (int)args[0];
                NetLogic.Instance.CostMoneyAndOther(41, CopyID, -1, null, -1);

                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou.Invoke(true);
            }
        }
    }

    public int ReviveButton
    {
        get
        {
            if (CopyConfig.dic.ContainsKey(m_nCurrentCopyID))
            {
                return CopyConfig.dic[m_nCurrentCopyID].m_nReviveButton;
            }
            
            return 0;
        }
    }

    private void OnLeaveTeam(object[] args)
    {
        MyCopyManager.DismissMultiGame();
    }

    /// <summary>
    /// 根据副本组ID获取副本大标题名
    /// </summary>
    /// <param name="nGroupID"></param>
    /// <returns></returns>
    public string GetCopyGroupNameKey(int nGroupID)
    {
        string strNameKey = string.Empty;
        // The first matching copy in dictionary order gives the name key; an empty string means no
        // match.
        foreach (CopyConfig copyconfig in CopyConfig.dic.Values)
        {
            if (copyconfig.m_nGroupid == nGroupID)
            {
                strNameKey = copyconfig.m_GroupNameKey;
                break;
            }
        }
        return strNameKey;
    }

    public void OnEnterCopy(object[] p)
    {
        int CopyID = (int)p[0];
        // objp hands the arguments to EnterCopyMethod.
        objp = p;
        // Online, the server-driven scene entry runs; offline, the scene loads directly and
        // InitEnterCopy sets up the run.
        if (Game.Instance.NetWorkOk())
        {
            EnterCopyMethod();
        }
        else
        {
            CommonUIManager.Instance.GoBackFrame.Clear();
            GameSceneManager.LoadScene(CopyConfig.dic[CopyID].m_SceneName, true);
            InitEnterCopy(CopyID);
        }
    }

    /// <summary>
    /// 初始化进入副本
    /// </summary>
    private void OnEnterScene(int CopyID)
    {
        if (!CopyConfig.dic.ContainsKey(CopyID))
        {
            return ;
        }

        // Copies 2023 to 2028 pick six shop items and clear the bought set each time they are
        // entered.
        if (CopyID >= 2023 && CopyID <= 2028)
        {
            var partionArChangeConfigDic = AngellShopManager.Instance.BranchByNpcId();
            AngellShopManager.Instance._pickUpSixItem = AngellShopManager.Instance.PickUpSixItem(partionArChangeConfigDic);
            if (ArChangeManager.Instance.boughtItemIdSet != null)
            {
                ArChangeManager.Instance.boughtItemIdSet.Clear();             
            }
        }

        if (CopyConfig.dic[CopyID].m_nCompleteType == (int)CopyAchievement.CopyAchievement_time)
        {
            GlobalTools.chatInfor chatT = new GlobalTools.chatInfor();
            chatT.channel = (int)GlobalTools.chatchannel.CHAT_COPY;
            // The chat key is built from m_nCurrentCopyID.
            chatT.content = Localization.instance.Get("CopyTimeLimitTip" + (m_nCurrentCopyID).ToString());

            if (GlobalTools.Instance.OnChat != null)
            {
                GlobalTools.Instance.ShowChat(chatT);
            }
            MissionLogic_Agent.instance.MissionActive(Hero.MyHero.myRoleData.getCurrMission(), ActiveSource.Source_Copy, new int[2] { CopyID, 0 });
        }
        else if(CopyConfig.dic[CopyID].m_nCopyType == (int)CopyType.CopyType_RandomActivity)
        {
            // Random activity copies start again from turn 0.
            m_nCurrentTurn = 0 ;
            MissionLogic_Agent.instance.MissionActive(Hero.MyHero.myRoleData.getCurrMission(), ActiveSource.Source_Copy, new int[2] { CopyID, 0 });
        }
    }

    private object[] objp;

    private void EnterCopyMethod()
    {
        // Reads the copy ID saved in objp by OnEnterCopy.
        int CopyID = (int)objp[0];
        RoleData_N roledate = null;
        roledate = new RoleData_N();
        roledate.nCopyId = CopyID;
         
        Game.Instance.EnterSingleScence(roledate);
        OnEnterScene(CopyID);
        Game.Instance.Save();
    }

    /// <summary>
    /// 初始化副本
    /// </summary>
    public void InitEnterCopy(int CopyID)
    {
        // Sets the current copy and resets per-run state; an unknown ID only logs an error and
        // leaves m_nCurrentCopyID as it was.
        CopyConfig config;
        if (!CopyConfig.dic.TryGetValue(CopyID,out config))
        {
            UTools.__LogError("CopyConfig not contain a key =" + CopyID);
            return;
        }
        m_nCurrentCopyID = config.m_nCopyID;
        if (SceneDefine.instance == null)
        {
            // Without SceneDefine the potion allowance falls back to 9.
            m_nUsePotionTime = 9;
        }
        else
        {
            m_nUsePotionTime = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Potion_Time, 0);
        }
        m_bIsApplying = false;
        m_CurrentCopyEvaluation.InitEvaluation();
        // The kill target is the sum of the copy's monster counts, except for SMT, challenge,
        // random activity and type 99 copies, whose target comes from the monster creator per turn
        // in StartRound and on Challenge_RefreshChallengeInfo.
        if (config.m_nCopyType != (int)CopyType.CopyType_SMT && config.m_nCopyType != (int)CopyType.CopyType_Challenge && config.m_nCopyType != (int)CopyType.CopyType_RandomActivity && config.m_nCopyType != 99)
        {
            m_CurrentCopyEvaluation.CopyMaxKillNum = 0;
            foreach (int num in CopyMonsterConfig.dic[CopyID].m_MonsterNum)
            {
                m_CurrentCopyEvaluation.CopyMaxKillNum += num;
            }
        }
		//活动副本
		if (MyCopyManager.m_nCurrentCopyType == (int)CopyType.CopyType_RandomActivity) {
			// Random activity copies with m_SendSuccess 1 report state 1 on entry; DrawCopy
			// reports state 2.
			if(CopyConfig.dic[MyCopyManager.m_nCurrentCopyID].m_SendSuccess == 1){
				NetLogic.Instance.UpdateActiveCopyInfo(1,MyCopyManager.m_nCurrentCopyID);
			}
		}
		
        if (Hero.MyHero.m_Controller != null)
        {
            Hero.MyHero.m_Controller.m_bAutoFighting = false;
        }

        // FengYao copies get no UI_COPYUI event.
        if (config.m_nCopyType != (int)CopyType.CopyType_FengYao)
        {
            Game.Instance.AddNewEvent(GameETypes.UI_COPYUI, null);
        }
    }

    /// <summary>
    /// 离开副本
    /// </summary>
    public void LeaveCopy()
    {
        // Does nothing while already in the city; otherwise saves before switching scenes.
        if (Hero.MyHero.InCity)
        {
            return;
        }

        Game.Instance.Save();

        if (!Hero.MyHero.InCity && SidekickManager.MyManager.IncityLeaveCopy)
            SidekickManager.MyManager.IncityLeaveCopy = false;

        if (Game.Instance.NetWorkOk())
        {
            // Online, the server moves the hero to the main city; the copy UI reopens for records
            // of type 0 or 1.
            Game.Instance.EnterGame(new RoleData_N() { scene = CopyManager.m_MainCity });
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(m_nCurrentCopyID))
            {
                    if (Hero.MyHero.myRoleData.m_SingleCopyStatus[m_nCurrentCopyID].m_nCopyType == 0
                    || Hero.MyHero.myRoleData.m_SingleCopyStatus[m_nCurrentCopyID].m_nCopyType == 1)
                {
                    IsShowFubenUI = true;
                }
            }
            GlobalTools.Instance.isEndBossAppear = false;
            m_nCurrentCopyID = 0;
            m_nCurrentDifficulty = 0;
            UTools.__LogInfo(" LeaveCopy");
        }
        else
        {
            // Offline, the main city loads directly, input and auto-fight are reset, the monster
            // creator flags are restored and Clean wipes the run state.
            m_nCurrentDifficulty = 0;
            GameSceneManager.LoadScene(CopyManager.m_MainCity, true);
            PlayerInput pi = Hero.MyHero.heroObj.GetComponent<PlayerInput>();
            if (pi != null)
            {
                pi.enabled = true;
            }

            GlobalTools.Instance.isEndBossAppear = false;
            BossAppearControl.BossAppearing = false;

            Hero.MyHero.m_Controller.m_bAutoFighting = false;
            MyCopyManager.m_MonsterCreator.canCreateMonsterWave = true;
            MyCopyManager.m_MonsterCreator.enterGoldMonde = false;
            Hero.MyHero.killGoldGeBuLinNum = 0;
            Clean();
        }
    }

    public int cleanoutcd
    {
        get
        {
            // Seconds left before the next pass, never below 0: an interval of 30 started 12
            // seconds ago gives 18.
            var v = cleanouttime - (Time.time - cleanoutbegin);
            return (int)(v < 0.0 ? 0.0 : v);
        }
    }

    /// <summary>
    /// Builds the whole queue first: for each sweepable copy, CleanoutTime entries in a row, so two
    /// copies at 3 each give A, A, A, B, B, B. A full backpack, a type other than single or elite,
    /// or too little stamina ends the start at once, and onFinishAllCleanout fires.
    /// </summary>
    public void StartCleanout(int CleanoutTime, HandleType type)
    {
        // A count of zero or less means there is no stamina for even one pass.
        if (CleanoutTime <= 0)
        {
            object[] param = { "NotEnoughGP", null ,true};
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);

            VIPManager.MyVIPManager.ApplyBuyGamePoint();

            if (onFinishAllCleanout != null)
            {
                onFinishAllCleanout();
            }
            return;
        }
        m_CleanOutGain.Clear();
        ContinueCleanout = true;
        m_nCleanoutTime = CleanoutTime;
        int i = 0;
        int j = 0;
        CleanoutCopy.Clear();
        htype = type;
        for (i = 0; i < m_CopyCanCleanout.Count; ++i)
        {
			j= m_CopyCanCleanout[i];
            for (int k = 0; k < CleanoutTime; ++k)
            {
                if(Hero.MyHero.HeroBackpack.GetEmptySlotNum() == 0)
                {
                    UIFontEffectManager.AddFontEffect("backpackFull");
                    if (onFinishAllCleanout != null)
                    {
                        onFinishAllCleanout();
                    }
                    return;
                }
                if(CopyConfig.dic[j].m_nCopyType != (int)CopyType.CopyType_Single && CopyConfig.dic[j].m_nCopyType != (int)CopyType.CopyType_Elite)
                {
                    if (onFinishAllCleanout != null)
                    {
                        onFinishAllCleanout();
                    }
                    return;
                }
                // The stamina test is per copy, need × CleanoutTime against pools 01 plus 02, not
                // a running total over all copies.
                if (Hero.MyHero.AttrData.GetHeroGamePoint((int)EGamePointType.EGame_Point_Type_01) + Hero.MyHero.AttrData.GetHeroGamePoint((int)EGamePointType.EGame_Point_Type_02) < CopyNeedGamePoint(j) * CleanoutTime)
                {
                    object[] param = { "NotEnoughGP", null ,true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                    VIPManager.MyVIPManager.ApplyBuyGamePoint();
                    if (onFinishAllCleanout != null)
                    {
                        onFinishAllCleanout();
                    }
                    return;
                }
                CleanoutCopy.Add(j);
            }

        }

        cleanoutbegin = UnityEngine.Time.time;
        begintime = LocalTimeAdjustment.Localtimeadjustment.Now;
        isquick = false;
        // Below VIP 3 the wait comes from GameDefine_CopyCleanoutCost; VIP 3 and above wait 3
        // seconds.
        if (Hero.MyHero.myRoleData.mVIPLevel < 3)
        {
            cleanouttime = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_CopyCleanoutCost, 0);
        }
        else
        {
            cleanouttime = 3f;
        }
        if (onFinishCleanout != null)
        {
            onFinishCleanout();
        }
        // Invoke on the hero controller runs DoCleanout after the wait; StopCleanout and
        // QuickCleanout cancel it by name.
        Hero.MyHero.m_Controller.Invoke("DoCleanout", cleanouttime);
    }

    public int QuickCleanoutCost
    {
        get
        {
            // Price per pass times the queue length: 5 gems with 6 queued passes costs 30.
            int cost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_CopyCleanoutCost, 1);
            cost *= CleanoutCopy.Count;
            return cost;
        }
    }

    public void ApplyQuickCleanout()
    {
        // VIP 3 and above already sweep on the short interval, so a quick sweep is refused.
        if (Hero.MyHero.myRoleData.mVIPLevel >= 3)
        {
            object[] param2 = { "AlreadyVip3",null,true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param2);
            return;
        }
        if (isquick)
            return;
        if (Hero.MyHero.Gem >= QuickCleanoutCost)
        {
            string[] param = { QuickCleanoutCost.ToString() };
            // Gems are checked against the price now, before the prompt; QuickCleanout runs on
            // confirmation.
            MessageBox.Show("tip", "DesQuickCleanout", param, null, QuickCleanout);
        }
        else
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem");
        }
    }

    private void QuickCleanout(object[] args)
    {
        // The pending timed call is cancelled so the quick pass cannot run twice.
        Hero.MyHero.m_Controller.CancelInvoke("DoCleanout");
        cleanouttime = 3;
        isquick = true;
        DoCleanout();
    }

    /// <summary>
    /// Clearing ContinueCleanout makes any later DoCleanout return at once.
    /// </summary>
    public void StopCleanout()
    {
      ContinueCleanout = false;
      Hero.MyHero.m_Controller.CancelInvoke("DoCleanout");
      CleanoutCopy.Clear();
      if (onFinishAllCleanout != null)
          onFinishAllCleanout();
    }

    /// <summary>
    /// Sends at most one queue entry per call. An empty queue ends the sweep. A full backpack,
    /// short stamina or an elite copy the hero may not sweep stop it before sending.
    /// </summary>
    public void DoCleanout()
    {
        if (!ContinueCleanout)
        {
            return;
        }

        if (CleanoutCopy.Count <= 0)
        {
            if (onFinishCleanout != null)
            {
                onFinishCleanout();
            }
            StopCleanout();
            return;
        }
        int CopyID = CleanoutCopy[0];

        if (Hero.MyHero.HeroBackpack.GetEmptySlotNum() == 0)
        {
            UIFontEffectManager.AddFontEffect("backpackFull");
            StopCleanout();
            return;
        }
        if (Hero.MyHero.AttrData.GetHeroGamePoint((int)EGamePointType.EGame_Point_Type_01) + Hero.MyHero.AttrData.GetHeroGamePoint((int)EGamePointType.EGame_Point_Type_02) < CopyNeedGamePoint(CopyID))
        {
            StopCleanout();
            return;
        }
        if (CopyConfig.dic.ContainsKey(CopyID))
        {
            if (CopyConfig.dic[CopyID].m_nCopyType == (int)CopyType.CopyType_Elite && !CanCleanoutHeroCopy())
            {
                UIFontEffectManager.AddFontEffect("CleanoutHeroFail");
                StopCleanout();
                return;
            }
        }
        HandleType type = htype;
        if (Game.Instance.NetWorkOk())
        {
            // A run is sent only when the interval is under 10 seconds, or when it is 10 or longer
            // and more than 20 real seconds have passed since the sweep began. Otherwise the call
            // is rescheduled without sending, and the head of the queue stays for the next call.
            if (((LocalTimeAdjustment.Localtimeadjustment.Now - begintime).TotalSeconds > 20 && cleanouttime >= 10) || cleanouttime < 10)
            {
                // Restarting the clock makes cleanoutcd count from this send.
                cleanoutbegin = Time.time;

                NetLogic.Instance.CopyCleanOut(CopyID, (byte)(int)type, isquick);
                CleanoutCopy.RemoveAt(0);
                // The remaining count shown is the queue length after the send.
                m_nCleanoutTime = CleanoutCopy.Count;
            }
            else
            {
                Hero.MyHero.m_Controller.Invoke("DoCleanout", cleanouttime);
            }
        }
    }

    /// <summary>
    /// 判断能否扫荡精英副本
    /// </summary>
    /// <returns></returns>
    public bool CanCleanoutHeroCopy()
    {
        // Refused only when both VIP and level are under their thresholds; either one is enough.
        if (Hero.MyHero.myRoleData.mVIPLevel < SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SaodangYingxiongcopy,1) && Hero.MyHero.myRoleData.Level < SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SaodangYingxiongcopy,0))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Schedules the next pass while entries remain; otherwise ends the sweep and fires
    /// onFinishAllCleanout.
    /// </summary>
    public void CleanoutReturn()
    {
        if (CleanoutCopy.Count > 0)
        {
            if (onFinishCleanout != null)
            {
                onFinishCleanout();
            }

            Hero.MyHero.m_Controller.Invoke("DoCleanout", cleanouttime);
        }
        else
        {
            ContinueCleanout = false;
            if (onFinishAllCleanout != null)
            {
                onFinishAllCleanout();
            }
        }
    }

    /// <summary>
    /// Set at construction and again by each StartCleanout; DoCleanout measures its 20-second
    /// window from here.
    /// </summary>
    private DateTime begintime = LocalTimeAdjustment.Localtimeadjustment.Now;

    /// <summary>
    /// Coroutine that queues entries one per frame. After the first queued entry of an elite copy
    /// it marks that copy inactive locally and drops it from m_CopyCanCleanout; the --i keeps the
    /// outer index on the next copy. onFinishCleanout fires after each copy and onFinishAllCleanout
    /// at the end.
    /// </summary>
    public IEnumerator CopyCleanout(int CleanoutTime, HandleType type)
    {
        m_CleanOutGain.Clear();
        ContinueCleanout = true;
        m_nCleanoutTime = CleanoutTime;
        int CopyID = 0;
        CleanoutCopy.Clear();

        htype = type;

        for (int i = 0; i < m_CopyCanCleanout.Count; ++i)
        {
            CopyID = m_CopyCanCleanout[i];

            for (int j = 0; j < CleanoutTime; ++j)
            {
                if (!ContinueCleanout)
                {
                    break;
                }

                if (Hero.MyHero.HeroBackpack.GetEmptySlotNum() == 0)
                {
                    UIFontEffectManager.AddFontEffect("backpackFull");
                    if (onFinishCleanout != null)
                    {
                        onFinishCleanout();
                    }
                    break;
                }
                if (Hero.MyHero.AttrData.GetHeroGamePoint((int)EGamePointType.EGame_Point_Type_01) + Hero.MyHero.AttrData.GetHeroGamePoint((int)EGamePointType.EGame_Point_Type_02) < CopyNeedGamePoint(CopyID))
                {
                    break;
                }

                CleanoutCopy.Add(CopyID);
                yield return new WaitForSeconds(0);
                if (m_CopyCanCleanout != null && m_CopyCanCleanout.Count > 0)
                {
                    if (CopyConfig.dic.ContainsKey(m_CopyCanCleanout[i]) && CopyConfig.dic[m_CopyCanCleanout[i]].m_nCopyType == (int)CopyType.CopyType_Elite)
                    {
                        Hero.MyHero.myRoleData.m_SingleCopyStatus[m_CopyCanCleanout[i]].m_bActive = false;
                        m_CopyCanCleanout.RemoveAt(i);
                        --i;
                        break;
                    }

                    if (!ContinueCleanout)
                    {
                        break;
                    }
                }
            }

            if (onFinishCleanout != null)
            {
                onFinishCleanout();
            }
        }
            if (onFinishAllCleanout != null)
            {
                onFinishAllCleanout();
            }
    }

    public List<CleanoutGain> GetLoot()
    {
        return m_CleanOutGain;
    }

    public int GetNeedGamePoint(int copy, int nTime)
    {
        // Stamina for nTime passes of one copy; the other overload multiplies by the number of
        // sweepable copies.
        return CopyNeedGamePoint(copy) * nTime;
    }
    public int GetNeedGamePoint(int copy)
    {
        return CopyNeedGamePoint(copy) * m_CopyCanCleanout.Count;
    }

    /// <summary>
    /// 根据副本ID计算副本一次性最多能打几遍,
    /// </summary>
    /// <param name="copy"></param>
    /// <returns></returns>
    public int GetMaxCleanoutNum(int copy)
    {
           // Stamina from both pools divided by the cost of one pass over every sweepable copy,
           // capped at m_nReviveNeedGem (10). 95 points at 10 per copy with 3 copies gives 95/30 =
           // 3. An empty sweep list gives 0.
           if (m_CopyCanCleanout.Count == 0)
           {
               return 0;
           }
           int MaxCopyTimes = (Hero.MyHero.GamePoint01 + Hero.MyHero.GamePoint02) / GetNeedGamePoint(copy);
           return MaxCopyTimes > m_nReviveNeedGem ? m_nReviveNeedGem : MaxCopyTimes; 
    }

    public CopyEvaluation GetCopyEvaluation()
    {
        return m_CurrentCopyEvaluation;
    }

    public int GetCurrentTimeScore()
    {
        if (!CopyConfig.dic.ContainsKey(m_nCurrentCopyID))
        {
            return -1;
        }
        // Target time from config divided by the actual time, capped at 2, times 1200: a target of
        // 120 seconds done in 100 gives 1.2 × 1200 = 1440. Tower copies read config entry floor /
        // 5.
        float time = m_CurrentCopyEvaluation.CopyTime;
        int index = 0;
        if (m_nCurrentCopyType == (int)CopyType.CopyType_SMT)
        {
            index = m_nCurrentFloor / 5;
        }
        float score = ((float)CopyConfig.dic[m_nCurrentCopyID].m_nTime[index] / time);
        if (score > 2.0f)
        {
            score = 2.0f;
        }
        float result = score * m_nTimeScore;
        return (int)result;
    }

    public int GetCurrentKillScore()
    {
        float killed = (float)m_CurrentCopyEvaluation.CopyKillNum;
        // Kills over the kill target, capped at 2, times 400: 30 of 40 gives 300.
        float score = killed / m_CurrentCopyEvaluation.CopyMaxKillNum;
        if (score > 2.0f)
        {
            score = 2.0f;
        }
        float result = score * m_nKillScore;
        return (int)result;
    }

    /// <summary>
    /// 玩家击杀进度
    /// </summary>
    /// <returns></returns>
    public int GetKillProgress()
    {
        int killed = m_CurrentCopyEvaluation.CopyKillNum;
        // Kill ratio in steps of 0.2, truncated: 30 of 40 is 0.75 / 0.2 = 3.75, so 3.
        float result = (float)killed / (float)m_CurrentCopyEvaluation.CopyMaxKillNum / 0.2f;
        return (int)result;
    }

    public int GetSMTStar()
    {
        return m_CurrentCopyEvaluation.m_nStar;
    }

    /// <summary>
    /// 沙罗试炼BOSS是否击杀
    /// </summary>
    /// <returns></returns>
    public bool GetBossKilled()
    {
        return m_CurrentCopyEvaluation.m_bBossKilled;
    }

    public int GetCurrentPotionScore()
    {
        int index = 0;
        int potion = m_CurrentCopyEvaluation.Potion;
        if (m_nCurrentCopyType == (int)CopyType.CopyType_SMT)
        {
            index = m_nCurrentFloor / 5;
        }

        // Half a point per potion under the allowance plus 0.5, capped at 2: allowance 3 with 1
        // used gives 1.5 × 300 = 450; 5 used gives -0.5, so -150.
        float score = ((float)CopyConfig.dic[m_nCurrentCopyID].m_nUsePotion[index] - (float)potion) * 0.5f + 0.5f;
        if (score > 2.0f)
        {
            score = 2.0f;
        }
        float result = score * m_nPotionScore;
        return (int)result;
    }

    public int GetCurrentCountScore()
    {
        int index = 0;
        int count = m_CurrentCopyEvaluation.CountAttack;
        if (m_nCurrentCopyType == (int)CopyType.CopyType_SMT)
        {
            index = m_nCurrentFloor / 5;
        }
        // Attacks over the config attack count, capped at 2, times 200.
        float score = (float)count / (float)CopyConfig.dic[m_nCurrentCopyID].m_nCount[index];
        if (score > 2.0f)
        {
            score = 2.0f;
        }
        float result = score * m_nCountScore;
        return (int)result;
    }

    public int GetCurrentDamageScore()
    {
        int index = 0;
        int damage = m_CurrentCopyEvaluation.MaxDamage;
        if (m_nCurrentCopyType == (int)CopyType.CopyType_SMT)
        {
            index = m_nCurrentFloor / 5;
        }
        // Best hit over the config damage value, capped at 2, times 200.
        float score = (float)damage / (float)CopyConfig.dic[m_nCurrentCopyID].m_nDamage[index];
        if (score > 2.0f)
        {
            score = 2.0f;
        }
        float result = score * m_nDamageScore;
        return (int)result;
    }

    /// <summary>
    /// 获取当前副本完成度系数,取副本信息表中nCompleteCoefficient
    /// </summary>
    /// <returns></returns>
    public int GetCurrentCopyCompleteCoefficient()
    {
        // Looked up without ContainsKey, so any non-zero current ID must exist in CopyConfig.
        if (m_nCurrentCopyID != 0)
        {
            return CopyConfig.dic[m_nCurrentCopyID].m_nCompleteCoefficient;
        }
        return 0;
    }

    /// <summary>
    /// 获取副本最快通关玩家姓名和时间，名字和时间为uint.MaxValue时，表示该副本还没被通关过
    /// </summary>
    /// <param name="nCopyId"></param>
    /// <param name="playername"></param>
    /// <param name="time"></param>
    public void GetFastestPlayer(int nCopyId, ref string playername, ref int time)
    {
        if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(nCopyId))
        {
            // Both values are left as passed in when the copy has no record.
            playername = Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_PlayerName;
            time = Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_FastestTime;
        }
    }

    /// <summary>
    /// 获取当前副本评价
    /// </summary>
    /// <returns></returns>
    public string GetCopyCleanLevel()
    {
        // Bands on the four-part sum: under 1400 D, under 1700 C, under 2000 B, under 2400 A, else
        // S. For example 1440 + 300 + 450 + 200 = 2390 gives A.
        int result = GetCurrentTimeScore() + GetCurrentKillScore() + GetCurrentPotionScore() + GetCurrentCountScore() ;

        string rank = string.Empty;
        if (result < 1400)
        {
            rank = "D";
        }
        else if (result < 1700)
        {
            rank = "C";
        }
        else if (result < 2000)
        {
            rank = "B";
        }
        else if (result < 2400)
        {
            rank = "A";
        }
        else
        {
            rank = "S";
        }

        return rank;
    }

    /// <summary>
    /// 根据场景名称获取该场景id
    /// </summary>
    public int GetCopyIDBySceneName(string SceneName)
    {
        foreach (int nCopyID in CopyConfig.dic.Keys)
        {
            // The first copy in key order using that scene wins; 0 means none.
            if (CopyConfig.dic[nCopyID].m_SceneName == SceneName)
            {
                return CopyConfig.dic[nCopyID].m_nCopyID;
            }
        }
        return 0;
    }

    #region 挑战模块

    public bool IsCanResetChallenge
    {
        get
        {
            // A reset is allowed only when today's challenge count is exactly 0.
            if (Hero.MyHero.myRoleData.m_nChallengeTime == 0)
            {
                return true;
            }
            return false;
        }
    }

	public void ApplyOpenMultiReward()
    {
        // Already doubled or not enough gems stops it before the prompt; the server request is
        // sent on confirmation.
        if (IsOpenMultiRward)
        {
			UIFontEffectManager.AddFontEffect("MultiRewardOpened");
            return;
        }
		int MultiRewardCost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ChallengeDoubleCost,0);
		if(Hero.MyHero.Gem < MultiRewardCost)
		{
			UIFontEffectManager.AddFontEffect("NotEnoughGem");
			return;
		}
        MessageBox.Show("tip", "ChallengeDoubleRewardTip", new string[] { MultiRewardCost.ToString() }, null, ApplyOpenMultiRewardOK);
    }

    public void ApplyGetCopyClearanceReward(int nCopyID, int nDifficulty)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetCopyClearanceReward(nCopyID, nDifficulty);   
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
        }
    }

	public void ApplyOpenMultiRewardOK(object[] args)
    {
		if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_ShiLian_DoubleCharge();
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
        }
    }

    /// <summary>
    /// 获取刷新任务所需要花费的钻石
    /// </summary>
    /// <returns></returns>
    public void GetResetChallengeNeed(ref int vip, ref int Gem)
    {
        // Five or more resets give -1 for both. The fourth and fifth resets only report a VIP
        // requirement (1 and 3) and leave Gem as passed in; earlier ones read the gem table, so
        // count 2 costs 10.
        if (Hero.MyHero.myRoleData.m_nTodayResetChallengeTime >= 5)
        {
            vip = -1;
            Gem = -1;
            return;
        }
        if (Hero.MyHero.myRoleData.m_nTodayResetChallengeTime == 3)
        {
            vip = 1;
            return;
        }
        if (Hero.MyHero.myRoleData.m_nTodayResetChallengeTime == 4)
        {
            vip = 3;
            return;
        }
        Gem = m_nRefreshChallengeNeedGem[Hero.MyHero.myRoleData.m_nTodayResetChallengeTime];
    }

    public int ResetEliteCopyMaxTime
    {
        get
        {
            return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].EliteCopy;
        }
    }

    /// <summary>
    /// 获取精英副本剩余次数
    /// </summary>
    /// <param name="nGroupId"></param>
    /// <returns></returns>
    public int GetResetEliteCopyTime(int nGroupId)
    {
        if(m_ResetEliteTime.ContainsKey(nGroupId))
        {
            return m_ResetEliteTime[nGroupId];
        }
        return 0;
    }


    public int GetResetEliteCopyMoney(int nGroupId)
    {
        // 20 gems per inactive copy in the group: three inactive copies cost 60.
        int nCost = 0;
        if(m_EliteCopy.ContainsKey(nGroupId))
        {
            foreach(CopyConfig config in m_EliteCopy[nGroupId])
            {
                if(Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(config.m_nCopyID) && !Hero.MyHero.myRoleData.m_SingleCopyStatus[config.m_nCopyID].m_bActive)
                {
                    nCost += m_nResetNeedGem;
                }
            }
        }
        return nCost;
    }

    public void ResetEliteCopyStatus(int nGroupId)
    {
        // Stops once resets for this group reach the VIP limit; a group never reset has no entry
        // and passes.
        if (m_ResetEliteTime.ContainsKey(nGroupId) && ResetEliteCopyMaxTime <= m_ResetEliteTime[nGroupId])
        {
            UIFontEffectManager.AddFontEffect("NotEnoughResetTime");
            return;
        }
        else
        {
            int nCost = 0;
            List<int> CopyID = new List<int>();
            if (m_EliteCopy.ContainsKey(nGroupId))
            {
                foreach (CopyConfig config in m_EliteCopy[nGroupId])
                {
                    if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(config.m_nCopyID) && !Hero.MyHero.myRoleData.m_SingleCopyStatus[config.m_nCopyID].m_bActive)
                    {
                        CopyID.Add(config.m_nCopyID);
                        nCost += m_nResetNeedGem;
                    }
                }
            }

            // The request is code 32 with the group ID.
            if (nCost > Hero.MyHero.Gem)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGem");
            }
            else
            {
				NetLogic.Instance.CostMoneyAndOther(32,nGroupId,-1,null, -1);
            }
        }
    }


    /// <summary>
    /// Changes only local role data; checks the daily cap, gems, then the VIP gates for the fourth
    /// and fifth resets in that order.
    /// </summary>
    public void ResetChallengeStatus()
    {
        if (Hero.MyHero.myRoleData.m_nTodayResetChallengeTime >= 5)
        {
            return;
        }
        int Gem = m_nRefreshChallengeNeedGem[Hero.MyHero.myRoleData.m_nTodayResetChallengeTime];
        if (Gem > Hero.MyHero.Gem)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem");
            return;
        }
        if (Hero.MyHero.myRoleData.m_nTodayResetChallengeTime == 3 && Hero.MyHero.myRoleData.mVIPLevel < 1)
        {
            return;
        }

        if (Hero.MyHero.myRoleData.m_nTodayResetChallengeTime == 4 && Hero.MyHero.myRoleData.mVIPLevel < 3)
        {
            return;
        }
        Hero.MyHero.myRoleData.m_nChallengeTime = 1;
        Hero.MyHero.myRoleData.m_nTodayResetChallengeTime++;
    }


    public void EnterChallenge(int nIndex = 0)
    {
        if (m_ChallengeCopy != null)
        {
            // Challenge copies skip the entry confirmation.
            EnterCopy(m_ChallengeCopy[nIndex].m_nCopyID, false);
        }
    }


    public void GetCopyFinishRequirement(out string KeyString, out string[] replace)
    {
        KeyString = null;
        replace = null;
        if (CopyConfig.dic.ContainsKey(m_nCurrentCopyID))
        {
            // The key ends with the completion type, and replace holds the values that type's text
            // needs; types not listed leave replace null.
            KeyString = "CopyFinishRequire" + CopyConfig.dic[m_nCurrentCopyID].m_nCompleteType.ToString();
            switch (CopyConfig.dic[m_nCurrentCopyID].m_nCompleteType)
            {
                case (int)CopyAchievement.CopyAchievement_kill:
                    replace = new string[1];
                    replace[0] = Localization.instance.Get(MonsterConfig.dic[CopyConfig.dic[m_nCurrentCopyID].m_nCompleteCoefficient].name);
                    break;
                case (int)CopyAchievement.CopyAchievement_killnum:
                    replace = new string[2];
                    replace[0] = MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum.ToString();
                    replace[1] = CopyConfig.dic[m_nCurrentCopyID].m_nCompleteCoefficient.ToString();
                    break;
                case (int)CopyAchievement.CopyAchievement_killpercent:
                    replace = new string[2];
                    replace[0] = MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum.ToString();
                    replace[1] = MyCopyManager.m_CurrentCopyEvaluation.CopyMaxKillNum.ToString();
                    break;
                case (int)CopyAchievement.CopyAchievement_goldGeBuLin:
                    replace = new string[1];
                    replace[0] = Hero.MyHero.killGoldGeBuLinNum.ToString();
                    break;
            }
        }
    }

    public void ShowCopyFinishCase()
    {
        // Spawns drop prefab 34 at the hero and gives it the copy's first suit-case drop ID.
        KeyPrefab prefab = PrefabInstance.Instance.FindDropPrefab(34);

        if (prefab != null)
        {
            GameObject obj = ObjectPool.poolHandle.CreateObject(prefab.m_prefab, Hero.MyHero.heroObj.transform.position, Quaternion.identity);

            Health health = obj.GetComponent<Health>();
            health.DropID = CopyConfig.dic[m_nCurrentCopyID].m_nSuitCase[0];
        }
    }


    /// <summary>
    /// 获取副本完成后的奖励
    /// </summary>
    public InvGameItem GetCopyFinishAward(ref int nExp, ref int nGold, ref int nGem, ref int nSpirit)
    {
        if (CopyConfig.dic.ContainsKey(m_nCurrentCopyID))
        {
            int level = Hero.MyHero.Level;
            // Experience is a quadratic in hero level, a·L² + b·L + c: [2, 10, 100] at level 10
            // gives 200 + 100 + 100 = 400.
            nExp = CopyConfig.dic[m_nCurrentCopyID].m_nExpAward[0] * level * level + CopyConfig.dic[m_nCurrentCopyID].m_nExpAward[1] * level + CopyConfig.dic[m_nCurrentCopyID].m_nExpAward[2];
            nGold = CopyConfig.dic[m_nCurrentCopyID].m_nGoldAward[0];
            nGem = CopyConfig.dic[m_nCurrentCopyID].m_nGemAward[0];
            nSpirit = CopyConfig.dic[m_nCurrentCopyID].m_nSpirit[0];
            return InvGameItem.createNewItem(CopyConfig.dic[m_nCurrentCopyID].m_nItem[0], 1);
        }
        return null;
    }

    public int GetCopyFinishExp()
    {
        if (CopyConfig.dic.ContainsKey(m_nCurrentCopyID))
        {
            int level = Hero.MyHero.Level;
            int nExp = CopyConfig.dic[m_nCurrentCopyID].m_nExpAward[0] * level * level + CopyConfig.dic[m_nCurrentCopyID].m_nExpAward[1] * level + CopyConfig.dic[m_nCurrentCopyID].m_nExpAward[2];
            return nExp;
        }
        return 0;
    }

    /// <summary>
    /// 副本完成奖励
    /// </summary>
    public void CopyFinishAward()
    {
        if (CopyConfig.dic.ContainsKey(m_nCurrentCopyID))
        {
            int level = Hero.MyHero.Level;
            Hero.MyHero.Exp += CopyConfig.dic[m_nCurrentCopyID].m_nExpAward[0] * level * level + CopyConfig.dic[m_nCurrentCopyID].m_nExpAward[1] * level + CopyConfig.dic[m_nCurrentCopyID].m_nExpAward[2];
            Hero.MyHero.Gold += CopyConfig.dic[m_nCurrentCopyID].m_nGoldAward[0];
            Hero.MyHero.Gem += CopyConfig.dic[m_nCurrentCopyID].m_nGemAward[0];
            Hero.MyHero.Spirit += CopyConfig.dic[m_nCurrentCopyID].m_nSpirit[0];
        }
    }
    /// <summary>
    /// Same award as the parameterless overload, for a copy ID passed in.
    /// </summary>
    public void CopyFinishAward(int nCopyID)
    {
        if (CopyConfig.dic.ContainsKey(nCopyID))
        {
            int level = Hero.MyHero.Level;
            Hero.MyHero.Exp += CopyConfig.dic[nCopyID].m_nExpAward[0] * level * level + CopyConfig.dic[nCopyID].m_nExpAward[1] * level + CopyConfig.dic[nCopyID].m_nExpAward[2];
            Hero.MyHero.Gold += CopyConfig.dic[nCopyID].m_nGoldAward[0];
            Hero.MyHero.Gem += CopyConfig.dic[nCopyID].m_nGemAward[0];
            Hero.MyHero.Spirit += CopyConfig.dic[nCopyID].m_nSpirit[0];
        }
    }
    #endregion
    public void ApplyMultiInfo()
    {
        if (Game.Instance.NetWorkOk())
        {
            // No match info request while signed up for a demon square.
            if(MyCopyManager.m_bIsApplyingDemonSquare)
            {
                return;
            }
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
            NetLogic.Instance.GetMatchInfo();
        }
    }

    /// <summary>
    /// 创建多人组队（正常/匹配）
    /// </summary>
    /// <param name="nCopyId"></param>
    public void ApplyCreateMultiGame(int nCopyId)
    {
        int CopyType = 0;
        CopyConfig config;
        if (CopyConfig.dic.TryGetValue(nCopyId, out config))
        {
            CopyType = config.m_nCopyType;
        }
        else
        {
            return;
        }

        // Multi and limit copies with no entries left either open the buy prompt or show a tip,
        // and stop there.
        if (CopyType == (int)global::CopyType.CopyType_Multi && Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_nLeftTime <= 0)
        {
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_nBuyLeftTime > 0)
            {
                ApplyBuyMultiTime(nCopyId);
            }
            else
            {
                object[] param = { "NotEnoughMultiCopyTime",null, true };
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            }
            return;
        }
        if (CopyType == (int)global::CopyType.CopyType_LimitTimes && Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_nLeftTime <= 0)
        {
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_nBuyLeftTime > 0)
            {
                ApplyBuyMultiTime(nCopyId);
            }
            else
            {
                object[] param = { "NotEnoughMultiCopyTime",null, true };
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            }
            return;
        }
        // A demon square with no m_nDSTime left opens the buy prompt but does not stop the
        // request.
        if (CopyType == (int)global::CopyType.CopyType_DemonSquare && m_nDSTime <= 0)
        {
            ApplyBuyMultiTime(nCopyId);
        }
        if (m_bIsApplying)
        {
            object[] param = { "CreateMutiGameFail",null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            return;
        }
        if (GetCopyActivated(nCopyId, true) != CopyState.State_Active)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            // Multi and limit copies go through matchmaking; demon squares create a normal team.
            if (CopyType == (int)global::CopyType.CopyType_Multi || CopyType == (int)global::CopyType.CopyType_LimitTimes)
            {
                NetLogic.Instance.MatchCreateTeam(nCopyId);
            }
            else if (CopyType == (int)global::CopyType.CopyType_DemonSquare)
            {
                NetLogic.Instance.CreateNormalMutiTeam(nCopyId);
            }
        }
    }

    /// <summary>
    /// 创建多人组队
    /// </summary>
    /// <param name="nCopyId"></param>
    public void CreateMultiGame(int nCopyId)
    {
        // Builds the local team with the hero as sole member and leader, then marks the hero as
        // signed up.
        if (GetCopyActivated(nCopyId, true) != CopyState.State_Active)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            m_MultiPlayerList.Clear();
            MultiPlayerInfo info = new MultiPlayerInfo();
            info.m_Name = Hero.MyHero.Name;
            info.m_nLevel = Hero.MyHero.Level;
            info.m_nRoleID = Hero.MyHero.myRoleData.RoleID;
            info.m_nRoleType = Hero.MyHero.RoleType;
            m_nMultiGameCopyID = nCopyId;
            m_nMultiGameLeaderID = Hero.MyHero.myRoleData.RoleID;
            m_MultiPlayerList.Add(info);
            m_bIsApplying = true;
            if (onCreateMultiGame != null)
            {
                onCreateMultiGame();
            }
        }
    }

    /// <summary>
    /// 申请加入多人副本
    /// </summary>
    /// <param name="nCopyId"></param>
    public void ApplyJoinMultiGame(int nCopyId)
    {
        // The entry count is checked before activation, and the copy must have a record.
        if (Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_nLeftTime <= 0)
        {
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_nBuyLeftTime > 0)
            {
                ApplyBuyMultiTime(nCopyId);
            }
            else
            {
                object[] param = { "NotEnoughMultiCopyTime",null, true };
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            }
            return;
        }
        if (GetCopyActivated(nCopyId, true) != CopyState.State_Active)
        {
            return;
        }

        // Signs up only the hero and records the copy as pending.
        if (Game.Instance.NetWorkOk())
        {
            long[] param = new long[1];
            param[0] = Hero.MyHero.myRoleData.RoleID;
            NetLogic.Instance.MatchSingUp(nCopyId, param);
            m_bIsApplying = true;
            m_nMultiGameCopyID = nCopyId;
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
            if (onApplyMultiGame != null)
            {
                onApplyMultiGame();
            }
        }
    }

    /// <summary>
    /// 正常组队/匹配暂停所有成员的匹配状态
    /// </summary>
    public void PauseApplyJoin()
    {
        // Only the leader can pause the team's matching.
        if (Hero.MyHero.myRoleData.RoleID == m_nMultiGameLeaderID)
        {
            if (Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.TeamLeader_Stop(m_nMultiGameLeaderID);
            }
            if (onApplyMultiGame != null)
            {
                onApplyMultiGame();
            }
        }
    }

    public void ClearSignUp()
    {
        m_bIsApplying = false;
        m_MultiPlayerList.Clear();
        m_nMultiGameCopyID = 0;
        m_nMultiGameLeaderID = 0;
        m_nMultiGameReadyID = 0;
        m_bStartApplyTime = 0;
    }

    /// <summary>
    /// 取消报名
    /// </summary>
    public void StopApplyJoin()
    {
		// Local sign-up state is cleared only when the cancel request was sent, while
		// onApplyMultiGame fires either way.
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.MatchCancelSingUp(m_nMultiGameCopyID);
            ClearSignUp();
		}
		if (onApplyMultiGame != null)
        {
            onApplyMultiGame();
        }
    }

    public void CleanMutiFStatus()
    {
        m_bIsApplying = false;
        if (onApplyMultiGame != null)
        {
            onApplyMultiGame();
        }
    }

    /// <summary>
    /// 刷新报名界面
    /// </summary>
    /// <param name="leaveroleID"></param>
    public void RefreshRegisterUI(long leaveroleID)
    {
        // Removes the member whose role ID matches, if any, before refreshing.
        int index = m_MultiPlayerList.FindIndex(info => { return info.m_nRoleID == leaveroleID; });
        if (index != -1)
        {
            Debug.LogWarning("some one leave who name is xxx" + m_MultiPlayerList[index].m_Name);
            m_MultiPlayerList.RemoveAt(index);
        }
        if (onUpdateMultiPlayer != null)
        {
            onUpdateMultiPlayer();
        }
    }

    /// <summary>
    /// 解散副本组队
    /// </summary>
    public void DismissMultiGame()
    {
        // The leave request depends on copy type; local team state is cleared only when online.
        if (Game.Instance.NetWorkOk())
        {
            if (CopyConfig.dic.ContainsKey(m_nMultiGameCopyID))
            {
                CopyConfig config = CopyConfig.dic[m_nMultiGameCopyID];
                int CopyType = config.m_nCopyType;
                if (CopyType == (int)global::CopyType.CopyType_Multi || CopyType == (int)global::CopyType.CopyType_LimitTimes)
                {
                    Debug.LogWarning("i send leave team message");
                    NetLogic.Instance.MatchLeaveTeam(m_nMultiGameLeaderID);
                }
                else if (CopyType == (int)global::CopyType.CopyType_DemonSquare)
                {
                    NetLogic.Instance.QuitNormalTeam();
                }   
            }
            m_bIsApplying = false;
            m_MultiPlayerList.Clear();
            m_nMultiGameCopyID = 0;
            m_nMultiGameLeaderID = 0;
            m_nMultiGameReadyID = 0;
        }
        if (onApplyMultiGame != null)
        {
            onApplyMultiGame();
        }
    }

    public void KickPlayer(string Name)
    {

    }

    /// <summary>
    /// 邀请玩家
    /// </summary>
    /// <param name="Name"></param>
    public void InvitePlayer(string Name, int level)
    {
        int copyType = CopyConfig.dic[m_nMultiGameCopyID].m_nCopyType;
        // A team is full at 4 members.
        if (m_MultiPlayerList.Count >= 4)
        {
            object[] param = { "FailCosMax" ,null, true};
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
        }
        else
        {

            int needLevel = CopyConfig.dic[m_nMultiGameCopyID].m_nMinLv;
            // Invitees below level 15 are refused.
            if (level < 15)
            {
                object[] param = { "InviteFailcosLevel" ,null, true};
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            }
            else
            {
                if (Game.Instance.NetWorkOk())
                {
                    if (copyType == (int)CopyType.CopyType_Multi || copyType == (int)CopyType.CopyType_LimitTimes)
                    {
                        NetLogic.Instance.MatchAskInto(m_nMultiGameLeaderID, m_nMultiGameCopyID, Name);
                    }
                    else if (copyType == (int)CopyType.CopyType_DemonSquare)
                    {
                        NetLogic.Instance.LetInNormalMutiTeam(Name);
                    }   
                }
            }
        }
    }

    /// <summary>
    /// 邀请玩家队伍
    /// </summary>
    /// <param name="bAccept"></param>
    /// <param name="Name"></param>
    public void InvitePlayerReply(bool bAccept, string Name)
    {
        // Replies always concern the first pending invite.
        if (m_MultiInviteList.Count < 1)
        {
            return;
        }

        int nCopyId = MyCopyManager.m_MultiInviteList[0].m_nCopyID;
        int copyType = CopyConfig.dic[nCopyId].m_nCopyType;

        // Accepting with no entries left opens a purchase or shows a tip instead of replying.
        if (bAccept && Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_nLeftTime <= 0)
        {
            if (copyType == (int)CopyType.CopyType_Multi || copyType == (int)CopyType.CopyType_LimitTimes)
            {
                if (Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyId].m_nBuyLeftTime > 0)
                {
                    ApplyBuyMultiTime(nCopyId);
                }
                else
                {
                    object[] param = { "NotEnoughMultiCopyTime",null ,true};
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                }
                return;
            }
            else if (copyType == (int)CopyType.CopyType_DemonSquare && m_nDSTime <= 0)
            {
                ApplyBuyMultiTime(nCopyId);
                return;
            }
        }

        if (Game.Instance.NetWorkOk())
        {
            if (copyType == (int)CopyType.CopyType_Multi || copyType == (int)CopyType.CopyType_LimitTimes)
            {
                NetLogic.Instance.MatchAccecptAsk(MyCopyManager.m_MultiInviteList[0].m_nLeaderID, bAccept);
            }
            else if (copyType == (int)CopyType.CopyType_DemonSquare)
            {
                NetLogic.Instance.AccecptNormalTeamAsk(bAccept, MyCopyManager.m_MultiInviteList[0].m_nLeaderID);   
            }   
        }
    }

    /// <summary>
    /// 提示是否进入多人副本
    /// </summary>
    /// <param name="args"></param>
    private void EnterMultiCopyTipOK(object[] args)
    {
        if (Game.Instance.NetWorkOk())
        {
            // Starts only if a team copy is still set.
            if (m_nMultiGameCopyID != 0)
            {
                Game.Instance.StartMutiGame(m_nMultiGameCopyID);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou.Invoke(true);
            }
        }
    }

    private void EnterMultiCopyTipCancel(object[] args)
    {
        if (onCreateMultiGame != null)
        {
            onCreateMultiGame();
        }
    }

    /// <summary>
    /// Only the team leader can start.
    /// </summary>
    public void StartMultiCopy()
    {
        if (Game.Instance.NetWorkOk())
        {
            int CopyType = CopyConfig.dic[m_nMultiGameCopyID].m_nCopyType;
            if (m_nMultiGameLeaderID != 0 && m_nMultiGameLeaderID == Hero.MyHero.myRoleData.RoleID)
            {
                if (CopyType == (int)global::CopyType.CopyType_DemonSquare || CopyType == (int)global::CopyType.CopyType_Multi || CopyType == (int)global::CopyType.CopyType_LimitTimes)
                {
                    if (CopyType == (int)global::CopyType.CopyType_Multi||CopyType == (int)global::CopyType.CopyType_LimitTimes)
                    {
                        // Multi and limit teams under 3 members need the EnterMultiCopyTip
                        // confirmation before starting.
                        if (m_MultiPlayerList.Count < 3)
                        {
                            MessageBox.Show("tip", "EnterMultiCopyTip", null, null, EnterMultiCopyTipOK, EnterMultiCopyTipCancel);
                            CommonUIManager.Instance.GoBackFrame.Clear();
                            return;
                        }

                    }
                    if (m_nMultiGameCopyID != 0)
                    {
                        Game.Instance.StartMutiGame(m_nMultiGameCopyID);
                    }
                    CommonUIManager.Instance.GoBackFrame.Clear();
                }
                else
                {
                    // Other types with fewer than 3 members sign the listed members up for
                    // matching instead of starting.
                    if (m_MultiPlayerList.Count < 3)
                    {
						long[] param = new long[m_MultiPlayerList.Count];

						for (int i = 0; i < m_MultiPlayerList.Count; ++i) 
						{
							if (m_MultiPlayerList[i].m_nRoleID != 0) 
							{
								param [i] = m_MultiPlayerList [i].m_nRoleID;
							}
						}
                        NetLogic.Instance.MatchSingUp(m_nMultiGameCopyID, param, m_nMultiGameLeaderID);
                        if (GlobalTools.Instance.onShaLou != null)
                            GlobalTools.Instance.onShaLou.Invoke(true);
                    }
                    else
                    {
                        if (m_nMultiGameCopyID != 0)
                        {
                            Game.Instance.StartMutiGame(m_nMultiGameCopyID);
                        }
                    }
                    CommonUIManager.Instance.GoBackFrame.Clear();
                }
            }
        }
    }

    public void ReadyMultiCopy(bool bReady)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.MatchReady(m_nMultiGameReadyID, bReady, 1);
            // The hero's own entry goes back to idle locally before the UI refresh.
            foreach (MultiPlayerInfo info in m_MultiPlayerList)
            {
                if (info.m_nRoleID == Hero.MyHero.myRoleData.RoleID)
                {
                    info.m_Status = MultipleStatus.MultipleStatus_Idle;
                    break;
                }
            }
            if (onUpdateMultiPlayer != null)
            {
                onUpdateMultiPlayer();
            }
        }
    }

    public void UpdateCurrentCopyMonster(int nCopyID)
    {
        m_CurrentMonster.Clear();
    }

    #region 挑战
    public int m_nStrategyPoint
    {
        get
        {
            // Stored through mStrategyPoint.Num.
            return mStrategyPoint.Num;
        }
        set
        {
            mStrategyPoint.Num = value;
        }
    }
    public SAFEINT mStrategyPoint = new SAFEINT(0);

    public int m_nCurrentChallenge = -1;              //当前进行的挑战 -1不存在的

    private int[] CurrentTurn = new int[1];  //当前挑战进行到的波次
    public int m_nCurrentTurn
    {
        get
        {
            return CurrentTurn[0];
        }
        set
        {
            // The setter replaces the single-element array instead of writing into it, as
            // m_nCurrentFloor does.
            CurrentTurn = new int[1];
            CurrentTurn[0] = value;
        }
    }

    public bool m_bTurnBegin
    {
        get 
        {
            if (m_MonsterCreator!=null)
            {
                return m_MonsterCreator.TurnBegin;
            }
            else
            {
                return false;
            }       
        }
    }
    /// <summary>
    /// 每日挑战剩余次数
    /// </summary>
    public int TodayChallengeLeftTime = 1;
    /// <summary>
    /// 所有的挑战
    /// </summary>
    public Dictionary<int, ChallengeInfo> m_Challenges = new Dictionary<int, ChallengeInfo>();
    /// <summary>
    /// 是否能跳过前面的波次  VIP1
    /// </summary>
    public bool m_bIsCanJump = true;
    /// <summary>
    /// 最快玩家姓名
    /// </summary>
    public string FastName = string.Empty;
    /// <summary>
    /// 下一波动态挑战的玩家姓名
    /// </summary>
    public string NextFastName = string.Empty;
    /// <summary>
    /// 最快玩家速度
    /// </summary>
    public int FastTime = 1;
    /// <summary>
    /// 下一波动态挑战的速度
    /// </summary>
    public int NextFastTime = 0;

    /// <summary>
    /// 每日免费重置次数
    /// </summary>
	public int m_nRestartTimeFree;
	/// <summary>
	/// 每日最多重置次数
	/// </summary>
	public int m_nMaxFreeRestart
	{
		get
		{
            // Same VIP field as the static m_nMaxRestartTimeFree.
            return (int)VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].sl_restart;
		}
	}
    public static int m_nMaxRestartTimeFree
    {
        get
        {
            return (int)VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].sl_restart;
        }
    }
    /// <summary>
    /// 每日收费重置次数
    /// </summary>
	public int m_nRestartTime;
    public static int m_nMaxRestartTime
    {
        get
        {
            return (int)VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].sl_buyRestart;
        }
    }
    public int m_nBuyStrategyTime;
    public int m_nMaxBuyStrategyTime
    {
        get
        {
            return (int)VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].BuyCelueTimes;
        }
    }
    public void ApplyBuyStrategyPoint()
    {
        if (m_nBuyStrategyTime >= m_nMaxBuyStrategyTime)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughTime");
        }
        else
        {
            if (m_nBuyStrategyTime < m_nMaxBuyStrategyTime)
            {
                // Entry 0 is the base shown in the text; the price is entry bought + 1, so with 2
                // bought it is entry 3.
                int BaseGem = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ShiLianOperation,0);
                int gem = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ShiLianOperation,m_nBuyStrategyTime + 1);
                if (Hero.MyHero.Gem < gem)
                {
                    UIFontEffectManager.AddFontEffect("NotEnoughGem");
                    return;
                }
                MessageBox.Show("tip", "BuyCELUETip", new string[] { gem.ToString(),BaseGem.ToString(),m_nBuyStrategyTime.ToString(),m_nMaxBuyStrategyTime.ToString() }, null, BuyStrategyTimeOK);
            }
        }
    }

    private void BuyStrategyTimeOK(object[] args)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_ShiLian_BuyCelue();
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
        }
    }

    public static int m_nMaxReviveTimeFree
    {
        get
        {
            return (int)VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].sl_revive;
        }
    }
    public static int m_nMaxReviveTime
    {
        get
        {
            return (int)VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].sl_buyRevive;
        }
    }
    /// <summary>
    /// 是否自动挑战
    /// </summary>
    public bool m_bAutoChallenge = false;
    public bool m_bAutoRecover = false;

    /// <summary>
    /// The arrays are sized to the challenge count on the first call and not resized later.
    /// </summary>
    public void ApplyMyChallengeInfo()
    {
        if (MyChallengeRank == null)
        {
            MyChallengeRank = new int[m_ChallengeCopy.Count];
        }
        if (MyChallengeJump == null)
        {
            MyChallengeJump = new int[m_ChallengeCopy.Count];
        }
        if (MyChallengeReward == null)
        {
            MyChallengeReward = new int[m_ChallengeCopy.Count];
        }
        if (MyChallengeLevel == null)
        {
            MyChallengeLevel = new int[m_ChallengeCopy.Count];
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetShiLianInfo();
        }
    }

    public int[] MyChallengeRank;
    public int[] MyChallengeLevel;
    public int[] MyChallengeJump;
    public int[] MyChallengeReward;
    public bool IsOpenMultiRward = false;
    public int GetChallengeReward(int nIndex)
    {
        // The reward doubles once IsOpenMultiRward is set.
        return IsOpenMultiRward ? MyChallengeReward[nIndex] * 2 : MyChallengeReward[nIndex];
    }

    public void ApplyStartChallenge(int nIndex,bool step)
    {
        if (Game.Instance.NetWorkOk())
        {
            if (m_ChallengeCopy[nIndex].m_nMinLv > Hero.MyHero.Level)
            {
                return;
            }
            CommonUIManager.Instance.GoBackFrame.Clear();
            NetLogic.Instance.NetWork_ShiLian_Start(nIndex,step);
        }
    }

    /// <summary>
    /// 跳过挑战
    /// </summary>
    /// <param name="nIndex"></param>
    public void ApplyJumpChallenge(int nIndex)
    {
        if (Game.Instance.NetWorkOk())
        {
            if (m_ChallengeCopy[nIndex].m_nMinLv > Hero.MyHero.Level)
            {
                return;
            }
            // -1 means jumping is not allowed for this challenge.
            if (MyChallengeJump[nIndex] == -1)
            {
                object[] param = { "cantJumpChallenge",null, true };
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                return;
            }
            // Jumps only while the current turn is below the allowed jump turn.
            if (m_nCurrentTurn < MyChallengeJump[nIndex])
            {
                NetLogic.Instance.NetWork_ShiLian_Skip(nIndex);
            }
            else
            {
                object[] param = { "ChallengeJumpNoNeed",null, true };
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            }
        }
    }

    public int GetChallengeCopyNum()
    {
        return m_ChallengeCopy.Count;
    }

    public int GetMyChallengeRank(int nIndex)
    {
        return MyChallengeRank[nIndex];
    }

    /// <summary>
    /// 获取CSV表中挑战副本名称
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public string GetChallengeCopyName(int nIndex)
    {
        return m_ChallengeCopy[nIndex].m_CopyNameKey;
    }

    /// <summary>
    /// 获取CSV表中挑战副本图片
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public string GetChallengeCopyPic(int nIndex)
    {
        return m_ChallengeCopy[nIndex].m_nGroupIcon;
    }

    /// <summary>
    /// 获取CSV表中挑战副本描述
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public string GetChallengeCopyDesc(int nIndex)
    {
        return m_ChallengeCopy[nIndex].m_CopyDesc;
    }

    /// <summary>
    /// 获取CSV表中挑战副本推荐等级
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public int GetChallengeCopyMinLv(int nIndex)
    {
        return m_ChallengeCopy[nIndex].m_nMinLv;
    }

    /// <summary>
    /// 获取单个前置对策所需要的消耗
    /// </summary>
    /// <returns></returns>
    public int GetFrontStrategyNeedPoint()
    {
        if (m_MonsterCreator != null)
        {
            return m_MonsterCreator.GetFrontStrategyNeedPoint();
        }
        return 0;
    }

    /// <summary>
    /// 获取全部前置对策的消耗
    /// </summary>
    /// <returns></returns>
    public int GetAllFrontStrategyNeedPoint()
    {
        int result = GetFrontStrategyNeedPoint();
        int count = 0;
        // Each of the low four bits of m_Strategy is one chosen strategy at the same price: 0b1011
        // costs 3 × the single price.
        for (int i = 0; i < 4; ++i)
        {
            if ((m_Strategy >> i & 1) == 1)
            {
                count += result;
            }
        }
        return count;
    }

    /// <summary>
    /// 获取全部战斗中对策的消耗
    /// </summary>
    /// <param name="nIndex">对策ID</param>
    /// <returns></returns>
    public int GetBattleStrategyNeedPoint(int nIndex)
    {
        if (m_MonsterCreator != null)
        {
            return m_MonsterCreator.GetBattleStrategyNeedPoint(nIndex);
        }
        return 0;
    }

    /// <summary>
    /// 是否足够积分使用对策
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public bool BattleStrategyCanUse(int nIndex)
    {
        int result = GetBattleStrategyNeedPoint(nIndex);
        if (m_nStrategyPoint < result)
        {
            object[] param = { "NotEnoughStP" ,null, true};
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            return false;
        }
        return true;
    }

    public void SetFrontStrategy(byte strategy)
    {
        m_Strategy = strategy;

        if (onChallengeBattleInfoChanged != null)
        {
            onChallengeBattleInfoChanged();
        }
    }

    /// <summary>
    /// False when there is no monster creator, a turn already runs, the game is offline, points are
    /// short or no turn is left. TurnBegin is set before sending so a second call returns false.
    /// </summary>
    public bool ApplyStartRound()
    {
        if (m_MonsterCreator == null)
        {
            return false;
        }

        if (m_MonsterCreator.TurnBegin)
        {
            return false;
        }
        if (Game.Instance.NetWorkOk())
        {
            int result = GetAllFrontStrategyNeedPoint();
            if (result > m_nStrategyPoint)
            {
                object[] param = { "NotEnoughStP" ,null, true};
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                return false;
            }
            if (m_MonsterCreator != null)
            {
                if (!m_MonsterCreator.IsCanBeginTurn)
                {
                    object[] param = { "ChallengeFinished" ,null, true};
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                    return false;
                }
                else
                {
                    m_MonsterCreator.TurnBegin = true;
                }
            }
            NetLogic.Instance.NetWork_ShiLian_StartRound(m_Strategy, (byte)m_nCurrentTurn);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 开始对波准备
    /// </summary>
    public void StartRound()
    {
        if (m_MonsterCreator  != null)
        {
            // A zero-delay Invoke runs the creator's PrepareCurrentTurn.
            m_MonsterCreator.Invoke("PrepareCurrentTurn", 0);
        }
        if (m_bAutoChallenge)
        {
            Hero.MyHero.m_Controller.m_bAutoFighting = true;
        }

        // Tower copies promote the next fastest record and reset the kill target from the creator.
        if (MyCopyManager.m_nCurrentCopyType == (int)CopyType.CopyType_SMT)
        {
            FastName = NextFastName;
            FastTime = NextFastTime;
            if (m_MonsterCreator != null)
            {
                m_CurrentCopyEvaluation.CopyMaxKillNum = m_MonsterCreator.GetCurrentTurnMonsterNum();
            }
        }
    }

    public void ApplyChallengeRevive()
    {
        if (Hero.MyHero.Gem < m_nChallengeReviveCost)
        {
            object[] param = { "NotEnoughGem",null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_ShiLian_Revive();
        }
    }

    public void RoundEnd()
    {
        if (Game.Instance.NetWorkOk())
        {
            // Only challenge copies report the round end; HP, MP and pet recovery happen for any
            // copy while online.
            if (MyCopyManager.m_nCurrentCopyType == (int)CopyType.CopyType_Challenge)
            {
                if (onEndRound != null)
                {
                    onEndRound();
                }
                NetLogic.Instance.NetWork_ShiLian_EndRound(m_CurrentCopyEvaluation.CopyTime, (byte)m_nCurrentTurn);
            }
            Hero.MyHero.HP = Hero.MyHero.MaxHP;
            Hero.MyHero.MP = Hero.MyHero.MaxMP;
            if (Hero.MyHero.m_Controller.PetOutside != null)
            {
                Hero.MyHero.m_Controller.PetOutside.PetRecover();
            }
        }
    }

    public int RoundRewardExp
    {
        get
        {
            if (m_MonsterCreator != null)
            {
                return m_MonsterCreator.CurrentTurnExp;
            }
            return 0;
        }
    }

    /// <summary>
    /// 回合勋章奖励
    /// </summary>
    public int RoundRewardMedal
    {
        get
        {
            if (m_MonsterCreator != null)
            {
                return m_MonsterCreator.CurrentTurnMedal;
            }
            return 0;
        }
    }

    /// <summary>
    /// 回合神力奖励
    /// </summary>
    public int RoundRewardSP
    {
        get
        {
            if (m_MonsterCreator != null)
            {
                return m_MonsterCreator.CurrentTurnSP;
            }
            return 0;
        }
    }

    /// <summary>
    /// 回合首通钻石奖励
    /// </summary>
    public int RoundRewardFirstGem
    {
        get
        {
            if (m_MonsterCreator != null)
            {
                // Pays the first-clear gem when the turn passes the recorded rank minus one: rank
                // 3 pays from turn 3, and rank 1 pays from turn 0 through the first branch.
                if (m_nCurrentTurn == 0 && MyChallengeRank[m_nCurrentChallenge] == 1)
                {
                    return m_MonsterCreator.CurrentTurnFirstGem;
                }
                else if (m_nCurrentTurn > MyChallengeRank[m_nCurrentChallenge] - 1)
                {
                    return m_MonsterCreator.CurrentTurnFirstGem;
                }
            }
            return 0;
        }
    }

    public void RestartRound()
    {
        if (m_MonsterCreator != null)
        {
            m_MonsterCreator.RestartCurrentTurn();
        }
    }

    public void onChallengeKill()
    {
        if (m_MonsterCreator != null)
        {
            m_MonsterCreator.OnKillMonster();
        }
    }

    /// <summary>
    /// 使用战斗对策
    /// </summary>
    /// <param name="nIndex">到客户端检测索引转化ID</param>
    public void UseBattleStrategy(int nIndex)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWork_ShiLian_CostCeLue(nIndex);
        }
    }

    public void ApplyRestartRound()
    {
        if (Hero.MyHero.Gem < m_nChallengeRestartCost)
        {
            object[] param = { "NotEnoughGem",null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
        }
        else
        {
            if (Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.NetWork_ShiLian_RestartRound();
            }
        }
    }

	public int m_nChallengeReviveCost;
	public int m_nChallengeRestartCost; 
	
	public int m_nChallengeReviveTimeFree;
	public int m_nChallengeReviveTime;

    //排行榜信息
    public void ApplyChallengePlayerList(int nIndex)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.NetWorkShiLian_TopList(nIndex);
        }
    }

    public ChallengePlayerInfo[] ChallengePlayerList = new ChallengePlayerInfo[10];
    public ChallengePlayerInfo[] GetChallengePlayerList()
    {
        return ChallengePlayerList;
    }

    #endregion

	public float m_bStartApplyTime = 0f;

    #region 活动副本
    public int m_nRandomCopyID = -1;
    public List<RandomActivityConfig> m_RancomCopy = new List<RandomActivityConfig>();
    public bool m_nRandomCompleted = false;
    public void UpdateRandomCopy()
    {
        m_RancomCopy.Clear();
        foreach (int id in RandomActivityConfig.dic.Keys)
        {
            // Keeps activities whose level window, inclusive on both ends, contains the hero's
            // level.
            if (Hero.MyHero.Level >= RandomActivityConfig.dic[id].m_nMinLv && Hero.MyHero.Level <= RandomActivityConfig.dic[id].m_nMaxLv)
            {
                m_RancomCopy.Add(RandomActivityConfig.dic[id]);
            } 
        }
    }

    public int GetRandomCopyNum()
    {
        return m_RancomCopy.Count;

    }
    /// <summary>
    /// 获取活动副本描述
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetRandomCopyDesc(int index)
    {
        string desc = null;
        if (m_RancomCopy != null && index < m_RancomCopy.Count)
        {
            desc = GetCopyDesc(m_RancomCopy[index].m_nCopyID);
        } 
        return desc;
    }

    /// <summary>
    /// 获取活动副本图标
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetRandomCopyIcon(int index)
    {
        string icon = null;
        if (m_RancomCopy != null && index < m_RancomCopy.Count)
        {
            int Copyid = m_RancomCopy[index].m_nCopyID;
            if (CopyConfig.dic.ContainsKey(Copyid))
            {
                icon = CopyConfig.dic[Copyid].m_nGroupIcon;
            } 
        } 
        return icon; 
    }

    /// <summary>
    /// 获取当前抽取到的活动图标
    /// </summary>
    /// <returns></returns>
    public string GetCurrentRandomCopyIcon()
    {
        string icon = null;
        if (m_nRandomCopyID > 0)
        {
            int Copyid = m_nRandomCopyID;
            if (CopyConfig.dic.ContainsKey(Copyid))
            {
                icon = CopyConfig.dic[Copyid].m_nGroupIcon;
            }
        }
        return icon;
    }

    /// <summary>
    /// 获取当前抽取到的活动名字
    /// </summary>
    /// <returns></returns>
    public string GetCurrentRandomCopyName()
    {
        string name = null;
        if (m_nRandomCopyID > 0)
        {
            int Copyid = m_nRandomCopyID;
            if (CopyConfig.dic.ContainsKey(Copyid))
            {
                name = CopyConfig.dic[Copyid].m_CopyNameKey;
            }
        }
        return name;
    }

    public void ApplyRandomCopyInfo()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetActiveCopyInfo();
        }
    }

    public void DrawCopy()
    {
        if (Game.Instance.NetWorkOk())
        {
            // Uniform pick over eligible activities, since Random.Range excludes the upper bound;
            // the list must hold at least one entry.
            int index = m_RancomCopy.Count;
            index = UnityEngine.Random.Range(0, index);
            // The picked position is replaced by that activity's copy ID before it is stored and
            // reported.
            index = m_RancomCopy[index].m_nCopyID;
            m_nRandomCopyID = index;
			NetLogic.Instance.UpdateActiveCopyInfo(2,index);
            if (MyCopyManager.onRefreshRandomInfo != null)
            {
                MyCopyManager.onRefreshRandomInfo();
            }
        }
    }

    public void ApplyEnterRandomCopy()
    {
        if (m_nRandomCopyID > 0)
        {
            EnterCopy(m_nRandomCopyID);
        }
    }
    #endregion

    //塔层相关
    public int m_nCurrentFloor
    {
        get
        {
            return CurrentFloor[0];
        }
        set
        {
            CurrentFloor = new int[1];
            CurrentFloor[0] = value;
        }
    }

    public int m_nTotalFloor
    {
        get
        {
            return SMTowerConfig.dic.Count;
        }
    }

    public bool m_bShowFastPad
    {
        get
        {
            return m_nCurrentCopyType == (int)CopyType.CopyType_SMT;
        }
    }

    public int m_nCurrentGroup
    {
        get
        {
            return nCurrentGroup;
        }
        set
        {
            nCurrentGroup = value;
            ApplyGetFloorInfo(value);
        }
    }

    public void ClearGroupStatus()
    {
        for (int i = 0; i < m_SMTGift.Length; i++)
        {
            m_SMTGift[i] = GiftStatus.Gift_None;
        }

        for (int i = 0; i < m_SMTStar.Length; i++)
        {
            m_SMTStar[i] = 0;
        }
    }

    public void ApplyOpenSMTUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            Game.Instance.GetTowerInfo(255);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
        }
    }

    public string GetFloorName(int id)
    {
        // Slot id of the group shown: group 2 slot 3 is displayed as floor 24 and read from tower
        // row 23. A slot is mapped to a config ID only while it is below the floor total.
        int floor = m_nCurrentGroup * 10 + id + 1;
        if (id < m_nTotalFloor)
        {
            id = m_SMTFloor[m_nCurrentGroup * 10 + id].nID;
        }
        if (SMTowerConfig.dic.ContainsKey(id))
        {
            return string.Format(Localization.instance.Get(SMTowerConfig.dic[id].Name), floor.ToString());
        }
        return null;
    }

    public int GetFloorGiftNum(int id)
    {
        if (id < m_nTotalFloor)
        {
            id = m_SMTFloor[m_nCurrentGroup * 10 + id].nID;
        }
        if (SMTowerConfig.dic.ContainsKey(id))
        {
            return SMTowerConfig.dic[id].GiftIcon.Length;
        }
        return 0;
    }

    public int GetFloorPerfectGiftNum(int id)
    {
        if (id < m_nTotalFloor)
        {
            id = m_SMTFloor[m_nCurrentGroup * 10 + id].nID;
        }
        if (SMTowerConfig.dic.ContainsKey(id))
        {
            return SMTowerConfig.dic[id].PerfectGiftIcon.Length;
        }
        return 0;
    }

    public string GetFloorGiftIcon(int id, int index)
    {
        if (id < m_nTotalFloor)
        {
            id = m_SMTFloor[m_nCurrentGroup * 10 + id].nID;
        }
        if (SMTowerConfig.dic.ContainsKey(id) && index < SMTowerConfig.dic[id].GiftIcon.Length)
        {
            return SMTowerConfig.dic[id].GiftIcon[index];
        }
        return null;
    }

    public string GetFloorPerfectGiftIcon(int id, int index)
    {
        if (id < m_nTotalFloor)
        {
            id = m_SMTFloor[m_nCurrentGroup * 10 + id].nID;
        }
        if (SMTowerConfig.dic.ContainsKey(id) && index < SMTowerConfig.dic[id].PerfectGiftIcon.Length)
        {
            return SMTowerConfig.dic[id].PerfectGiftIcon[index];
        }
        return null;
    }

    public string GetFloorGiftDesc(int id, int index)
    {
        if (id < m_nTotalFloor)
        {
            id = m_SMTFloor[m_nCurrentGroup * 10 + id].nID;
        }
        if (SMTowerConfig.dic.ContainsKey(id) && index < SMTowerConfig.dic[id].GiftDesc.Length)
        {
            return SMTowerConfig.dic[id].GiftDesc[index];
        }
        return null;
    }

    public string GetFloorPerfectGiftDesc(int id, int index)
    {
        if (id < m_nTotalFloor)
        {
            id = m_SMTFloor[m_nCurrentGroup * 10 + id].nID;
        }
        if (SMTowerConfig.dic.ContainsKey(id) && index < SMTowerConfig.dic[id].PerfectGiftDesc.Length)
        {
            return SMTowerConfig.dic[id].PerfectGiftDesc[index];
        }
        return null;
    }

    public int GetFloorStar(int id)
    {
        // Indexes past the star array give 0.
        if (id < m_SMTStar.Length)
        {
            return m_SMTStar[id];
        }
        return 0;
    }

    public GiftStatus GetFloorAwardStatus(int id, bool bisPerfect)
    {
        // id*2 is the normal reward slot and id*2+1 the perfect one: floor slot 4 reads 8 and 9.
        if (id % 10 * 2 <= m_SMTGift.Length)
        {
            if (bisPerfect)
            {
                return m_SMTGift[id * 2 + 1];
            }
            return m_SMTGift[id * 2];
        }
        return GiftStatus.Gift_None;
    }

    public void ApplyGetFloorInfo(int group)
    {
        if (Game.Instance.NetWorkOk())
        {
            Game.Instance.GetTowerInfo((byte)group);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
        }
    }

    /// <summary>
    /// Turns a slot into an absolute floor of the current group and allows it up to
    /// m_nHighestFloor.
    /// </summary>
    public bool IsCanEnterFloor(int id)
    {
        if (id < m_nTotalFloor)
        {
            id = m_nCurrentGroup * 10 + id;
        }
        return id <= m_nHighestFloor;
    }

    public void ApplyEnterFloor(int id)
    {
        // The same conversion as IsCanEnterFloor; the absolute floor is sent as a byte.
        if (id < m_nTotalFloor)
        {
            id = m_nCurrentGroup * 10 + id;
        }
        if (id > m_nHighestFloor)
        {
            UIFontEffectManager.AddFontEffect("FloorNotReach");
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            CommonUIManager.Instance.GoBackFrame.Clear();
            NetLogic.Instance.Enter_TowerCopy((byte)id);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
        }
    }

    public void ApplyGetAward(int id, int index)
    {
        // The state is checked by slot before the ID becomes an absolute floor; index 1 is the
        // perfect reward.
        if (GetFloorAwardStatus(id, index == 1) != GiftStatus.Gift_CanGet)
        {
            return;
        }
        if (id < m_nTotalFloor)
        {
            id = m_nCurrentGroup * 10 + id;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetTowerWard((byte)id, (byte)index);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou.Invoke(true);
        }
    }

    public bool m_bIsCanAutoFight
    {
        get
        {
            // A copy ID above 0 is looked up without ContainsKey.
            if (m_nCurrentCopyID > 0)
            {
                return CopyConfig.dic[m_nCurrentCopyID].m_CanAutoFight == 1;
            }
            return false;
        }
    }

    public bool IsShowAutoFight
    {
        get
        {
            // Copy 2011 hides the auto-fight option until m_bIsShowAutoFight is set.
            if (!m_bIsShowAutoFight && m_nCurrentCopyID == 2011)
            {
                return false;
            }
            return true;
        }
    }

    //购买多人副本次数
    public void ApplyBuyMultiTime(int nCopyID)
    {
        // Each type opens its own prompt with its amount and price; all prompts share
        // ApplyBuyMultiTimeOK.
        object[] param = { nCopyID };
        if (CopyConfig.dic.ContainsKey(nCopyID))
        {
            if (CopyConfig.dic[nCopyID].m_nCopyType == (int)CopyType.CopyType_Multi)
            {
                MessageBox.Show("tip", "BuyMultiTimeTip", new string[] { m_AddMultiCopyTime.ToString(), m_BuyMultiCopyTimeCost.ToString() }, param, ApplyBuyMultiTimeOK);
            }
            if (CopyConfig.dic[nCopyID].m_nCopyType == (int)CopyType.CopyType_LimitTimes)
            {
                MessageBox.Show("tip", "BuyLimitTimeTip", new string[] { m_AddLimitCipyTime.ToString(), m_BuyLimitCopyTimeCost.ToString() }, param, ApplyBuyMultiTimeOK);
            }
            if (CopyConfig.dic[nCopyID].m_nCopyType == (int)CopyType.CopyType_DemonSquare)
            {
                MessageBox.Show("tip", "BuyMultiTimeTip", new string[] { m_AddDSTime.ToString(), m_BuyDSTimeCost.ToString() }, param, ApplyBuyMultiTimeOK);
            }
        }
    }

    public void ApplyBuyDemonTime()
    {
        MessageBox.Show("tip", "BuyDemonTimeTip", new string[] { m_AddDSTime.ToString(), m_BuyDSTimeCost.ToString() }, null, ApplyBuyDemonTimeOK);
    }

    public void ApplyBuyDemonTimeOK(object[] args)
    {
        if (Hero.MyHero.Gem < m_BuyDSTimeCost)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem");
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(44, 0, -1, null, -1);
        }
    }

    public void ApplyBuyMultiTimeOK(object[] args)
    {
        // Every type's confirmation checks gems against m_BuyMultiCopyTimeCost. Multi and limit
        // copies send request 39 only while purchases remain; demon squares send 44.
        if (Hero.MyHero.Gem < m_BuyMultiCopyTimeCost)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem");
            return;
        }
        int nCopyID = (int)args[0];
        if (Game.Instance.NetWorkOk())
        {
            if (CopyConfig.dic[nCopyID].m_nCopyType == (int)CopyType.CopyType_Multi || CopyConfig.dic[nCopyID].m_nCopyType == (int)CopyType.CopyType_LimitTimes)
            {
                if (Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyID].m_nBuyLeftTime > 0)
                {
                    NetLogic.Instance.CostMoneyAndOther(39, nCopyID, -1, null, -1);
                }
            }
            if (CopyConfig.dic[nCopyID].m_nCopyType == (int)CopyType.CopyType_DemonSquare)
            {
                NetLogic.Instance.CostMoneyAndOther(44, 0, -1, null, -1);
            }
        }
    }

    public bool m_bIsCanCleanoutHero
    {
        get
        {
            return Hero.MyHero.myRoleData.mVIPLevel >= 1;
        }
    }

    private void OnGameEventHander(GameEventArgs args)
    {
        // Events without arguments are ignored entirely.
        if (args == null)
        {
            return;
        }

        switch (args.Type)
        {
            case GameETypes.UI_COPYUI://客户端该消息无意义，刷新副本界面通过UI_FUBEN
                

                if (onUpdateCopyRequire != null)
                {
                    onUpdateCopyRequire();
                }
                break;
            
            case GameETypes.UI_FUBEN:
                UpdateCopy();
                break;
            case GameETypes.Challenge_BeginCurrentTurn://对波开始
                StartRound();
                break;
            case GameETypes.Challenge_EnterChallenge://进入挑战
                // m_nCurrentChallenge must already hold the chosen challenge index.
                m_nCurrentCopyID = m_ChallengeCopy[m_nCurrentChallenge].m_nCopyID;
                EnterCopy(m_ChallengeCopy[m_nCurrentChallenge].m_nCopyID,false);
                break;
            case GameETypes.Challenge_RefreshChallengeInfo://刷新挑战信息
                if (onRefreshChallengeInfo != null)
                {
                    onRefreshChallengeInfo();
                }
                if (onChallengeBattleInfoChanged != null)
                {
                    onChallengeBattleInfoChanged();
                }
                if (m_MonsterCreator != null)
                {
                    m_CurrentCopyEvaluation.CopyMaxKillNum = m_MonsterCreator.GetCurrentTurnMonsterNum();
                }
                if (onUpdateCopyRequire != null)
                {
                    onUpdateCopyRequire();
                }
                break;
            case GameETypes.Challenge_RestartCurrentTurn://对波重试
                RestartRound();
                break;
            case GameETypes.Challenge_ReceiveList://排行
                if (onReceiveChallengePlayer != null)
                {
                    onReceiveChallengePlayer();
                }
                break;

            case GameETypes.Muti_copy_update:

                if (args.args != null)
                {
                    // Rebuilds the team from the table; a duplicate role ID replaces the earlier
                    // entry. The sign-up flag is then cleared by CleanMutiFStatus.
                    ExitGames.Client.Photon.Hashtable table = (ExitGames.Client.Photon.Hashtable)args.args[0];
                    if (null == table)
                    {
                        break;
                    }
                    MyCopyManager.m_MultiPlayerList.Clear();
                    foreach(DictionaryEntry d in table)
                    {
                        ExitGames.Client.Photon.Hashtable info = (ExitGames.Client.Photon.Hashtable)d.Value;
                        long roleId = (long)info[(byte)Protocol.HashInt.RoleID];
                        string name = (string)info[(byte)Protocol.HashInt.Name];
                        int sex = (int)info[(byte)Protocol.HashInt.Sex];
                        int level = (int)info[(byte)Protocol.HashInt.Level];
                        int RoleType = (int)info[(byte)Protocol.HashInt.RoleType];
                        MultiPlayerInfo newinfo = new MultiPlayerInfo();
                            newinfo.m_nLevel = level;
                            newinfo.m_nRoleID = roleId;
                            newinfo.m_Name = name;
                            newinfo.m_nRoleType = RoleType;
                        newinfo.m_Status = MultipleStatus.MultipleStatus_Idle;
                        int index = m_MultiPlayerList.FindIndex(delegate (MultiPlayerInfo t) { return t.m_nRoleID == newinfo.m_nRoleID; });
                        if (index > -1)
                        {
                            Debug.LogWarning("has duplicate info");
                            m_MultiPlayerList.RemoveAt(index);
                        }
                        m_MultiPlayerList.Add(newinfo);
                    }

                    
                }
                if (MyCopyManager.onJoinMultiGame != null)
                {
                    MyCopyManager.onJoinMultiGame();
                }
                CleanMutiFStatus();
                break;
            case GameETypes.Muti_copy_Show_Copy:

                if (MyCopyManager.onShowMultiCopyFrame != null)
                {
                    MyCopyManager.onShowMultiCopyFrame();
                }
                break;

            case GameETypes.match_event_update:

                if (args.args != null)
                {
                    ExitGames.Client.Photon.Hashtable table = (ExitGames.Client.Photon.Hashtable)args.args[0];

                    // The list is emptied before the null check, so a null table leaves no
                    // members; this event also carries sex.
                    MyCopyManager.m_MultiPlayerList.Clear();
                    if (null == table)
                    {
                        break;
                    }

                    foreach (DictionaryEntry d in table)
                    {
                        ExitGames.Client.Photon.Hashtable info = (ExitGames.Client.Photon.Hashtable)d.Value;
                        long roleId = (long)info[(byte)Protocol.HashInt.RoleID];
                        string name = (string)info[(byte)Protocol.HashInt.Name];
                        int level = (int)info[(byte)Protocol.HashInt.Level];
                        int RoleType = (int)info[(byte)Protocol.HashInt.RoleType];
                        int sex = (int)info[(byte)Protocol.HashInt.Sex];
                        
                        MultiPlayerInfo newinfo = new MultiPlayerInfo();
                        newinfo.m_nLevel = level;
                        newinfo.m_nRoleID = roleId;
                        newinfo.m_Name = name;
                        newinfo.m_nRoleType = RoleType;
                        newinfo.m_Status = MultipleStatus.MultipleStatus_Idle;
                        newinfo.m_nSex = sex;
                        int index = m_MultiPlayerList.FindIndex(delegate (MultiPlayerInfo t) { return t.m_nRoleID == newinfo.m_nRoleID; });
                        if (index > -1)
                        {
                            Debug.LogWarning("has duplicate info");
                            m_MultiPlayerList.RemoveAt(index);
                        }
                        m_MultiPlayerList.Add(newinfo);
                    }
                }

                break;
            case GameETypes.Muti_copy_Create_team:
                
                    if (onCreateMultiGame != null)
                    {
                        onCreateMultiGame();
                    }
                break;
            case GameETypes.Hero_GamePoint://体力恢复
                if (Hero.MyHero.myRoleData != null)
                {
                    if (args.args != null)
                    {
                        // args[0] is the new stamina and args[1] the binary DateTime of the last
                        // gain. Below the maximum, AddGamePoint is scheduled 1800 seconds after
                        // that time: a gain 1000 seconds ago gives a delay of 800.
                        Hero.MyHero.AttrData.SetHeroGamePoint((int)args.args[0]);
                        if ((long)args.args[1] != 0 && (int)args.args[0] < Hero.MyHero.AttrData.GetHeroMaxGamePoint((int)EGamePointType.EGame_Point_Type_02))
                        {
                            Hero.MyHero.myRoleData.GamePointTime = DateTime.FromBinary((long)args.args[1]);
                            TimeSpan span = LocalTimeAdjustment.Localtimeadjustment.Now - Hero.MyHero.myRoleData.GamePointTime.Value;
                            float delay = 1800f - (float)span.TotalSeconds;
                            if (delay > 0f && Hero.MyHero.m_Controller != null)
                            {
                                Hero.MyHero.m_Controller.Invoke("AddGamePoint", delay);
                            }
                        }
                    }
                    else
                    {
                        // Without arguments the stored time is reused; nothing is scheduled if no
                        // time was ever stored.
                        if (!Hero.MyHero.myRoleData.GamePointTime.HasValue)
                        {
                            return;
                        }
                        TimeSpan span = LocalTimeAdjustment.Localtimeadjustment.Now - Hero.MyHero.myRoleData.GamePointTime.Value;
                        float delay = 1800f - (float)span.TotalSeconds;
                        if (delay > 0f && Hero.MyHero.m_Controller != null)
                        {
                            Hero.MyHero.m_Controller.Invoke("AddGamePoint", delay);
                        }
                    }
                }
                break;
            case GameETypes.Muti_copy_OtherLeave:
                // If the team tip frame is open, it is hidden and handling stops.
                IFrame tipFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_MUTI_PLAYER_FUBEN_TIP_FRAME);
                if (tipFrame != null && tipFrame.bActive)
                {
                    tipFrame.Hide();
                    return;
                }
                break;
            case GameETypes.Muti_copy_teaminfo:
                if (args.args != null)
                {
                    try
                    {
                        ExitGames.Client.Photon.Hashtable table = (ExitGames.Client.Photon.Hashtable)args.args[0];
                        if (null == table)
                        {
                            break;
                        }
                        // Byte key 6 is the leader, 1 the copy and 7 the member table; a failed
                        // cast is logged and the UI still refreshes.
                        long leaderId = (long)table[(byte)6];
                        int copyId = (int)table[(byte)1];
                        MyCopyManager.m_nMultiGameLeaderID = leaderId;
                        MyCopyManager.m_nMultiGameCopyID = copyId;
                        MyCopyManager.m_MultiPlayerList.Clear();
                        ExitGames.Client.Photon.Hashtable members = (ExitGames.Client.Photon.Hashtable)table[(byte)7];
                        if (null == members)
                        {
                            break;
                        }
                        foreach (DictionaryEntry d in members)
                        {
                            ExitGames.Client.Photon.Hashtable info = (ExitGames.Client.Photon.Hashtable)d.Value;
                            long roleId = (long)info[(byte)Protocol.HashInt.RoleID];
                            string name = (string)info[(byte)Protocol.HashInt.Name];
                            int sex = (int)info[(byte)Protocol.HashInt.Sex];
                            int level = (int)info[(byte)Protocol.HashInt.Level];
                            int RoleType = (int)info[(byte)Protocol.HashInt.RoleType];
                            MultiPlayerInfo newinfo = new MultiPlayerInfo();
                            newinfo.m_nLevel = level;
                            newinfo.m_nRoleID = roleId;
                            newinfo.m_Name = name;
                            newinfo.m_nRoleType = RoleType;
                            newinfo.m_Status = MultipleStatus.MultipleStatus_Idle;
                            int index = m_MultiPlayerList.FindIndex(delegate (MultiPlayerInfo t) { return t.m_nRoleID == newinfo.m_nRoleID; });
                            if (index > -1)
                            {
                                Debug.LogWarning("has duplicate info");
                                m_MultiPlayerList.RemoveAt(index);
                            }
                            m_MultiPlayerList.Add(newinfo);
                        }
                    }
                    catch (Exception e)
                    {
                        UTools.__LogError(e.Message);
                    }
                }
                if (onCreateMultiGame != null)
                {
                    onCreateMultiGame();
                }
                if (MyCopyManager.onUpdateMultiPlayer != null)
                {
                    MyCopyManager.onUpdateMultiPlayer();
                }
                break;
            case GameETypes.Muti_copy_updateteaminfo:
                if (MyCopyManager.onUpdateMultiPlayer != null)
                {
                    MyCopyManager.onUpdateMultiPlayer();
                }
                CommonUIManager.Instance.GoBackFrame.Clear();
                break;
            case GameETypes.Muti_copy_closeTeam:
                CommonUIManager.Instance.HideAll(false);
                break;
            case GameETypes.Muti_copy_teamSignOk:
                if (args.args != null)
                {
                    // A sign-up confirmation marks the copy as pending and clears the ready ID.
                    m_bIsApplying = true;
                    m_nMultiGameCopyID = (int)args.args[0];
                    if (onApplyMultiGame != null)
                    {
                        onApplyMultiGame();
                    }
                    m_nMultiGameReadyID = 0;
                }
                break;
            case GameETypes.Muti_copy_CreateMultiGame:
                if (args.args != null)
                {
                    CreateMultiGame((int)args.args[0]);
                }
                break;
            case GameETypes.Copy_CleanoutReturn:
                if (args.args != null)
                {
                    // The mission callback gets the swept copy with the current difficulty, then
                    // the local enter count rises by one.
                    if (MyCopyManager.onFinishCleanForMission != null)
                    {
                        MyCopyManager.onFinishCleanForMission((int)(args.args[0]), MyCopyManager.m_nCurrentDifficulty);
                    }
                    if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey((int)(args.args[0])))
                    {
                        Hero.MyHero.myRoleData.m_SingleCopyStatus[(int)(args.args[0])].m_nEnterTime++;
                    }
                }
                break;
            case GameETypes.Muti_copy_Receive_Invitation:
                if (args.args != null)
                {
                    object[] para = null;
                    // Packs the invite as { name, copy ID, leader ID } for invitationList.
                    para = new object[] {  (string)args.args[0], (int)args.args[1], (long)args.args[2] };
					invitationList.Add(para);
                    if (MyCopyManager.onInvitation != null)
                    {
                        MyCopyManager.onInvitation();
                    }
                }
                break;
            case GameETypes.Muti_copy_ApplyMultiGame:
                    if (MyCopyManager.onApplyMultiGame != null)
                    {
                        MyCopyManager.onApplyMultiGame();
                    }
                break;
            case GameETypes.Muti_copy_OnJoinMultiGame:
                if (MyCopyManager.onJoinMultiGame != null)
                {
                    MyCopyManager.onJoinMultiGame();
                }
                break;
            case GameETypes.RandomCopy_Refresh:
                if (MyCopyManager.onRefreshRandomInfo != null)
                {
                    MyCopyManager.onRefreshRandomInfo();
                }
                break;

        }
    }

    /// <summary>
    /// 更新副本状态
    /// </summary>
    public void SyncMultiCopyStatus(int killnum, bool isBossKilled, bool isSuccess)
    {
        // Kill count only rises and the boss flag only turns on; a success finalizes the rating
        // and signals the scene's GameEndMgr object.
        var myMgr = MyCopyManager;

        if (myMgr.m_CurrentCopyEvaluation.CopyKillNum < killnum)
            myMgr.m_CurrentCopyEvaluation.CopyKillNum = killnum;
        if (!myMgr.m_CurrentCopyEvaluation.m_bBossKilled)
            myMgr.m_CurrentCopyEvaluation.m_bBossKilled = isBossKilled;

        if (myMgr.onUpdateCopyRequire != null)
        {
            myMgr.onUpdateCopyRequire();
        }

        if (isSuccess)
        {
            UpdateCopyStatus();

            var gameEndMgrObj = GameObject.Find("GameEndMgr");
            if (gameEndMgrObj)
            {
                var gameEnd = gameEndMgrObj.GetComponent<GameEnd>();
                if (gameEnd)
                {
                    gameEnd.OnMsgGameEnd();
                }
            }
        }
    }

    /// <summary>
    /// Static flag, persisted per role by SaveInviteSuatus and LoadInviteSuatus.
    /// </summary>
    public static bool m_bRejectInvite = false;

}

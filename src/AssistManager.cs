using System.Collections.Generic;
using System.Threading;
using System;

public enum AssistActionType
{
    AssisActtiontType_CatchSoul = 0,
    AssisActtiontType_SplitSoul,
    AssisActtiontType_SoulUpdate,
    AssisActtiontType_Guild,
    AssisActtiontType_TrainNing,
    AssisActtiontType_Exchange,
    AssisActtiontType_Input,
    AssisActtiontType_Man,
    AssisActtiontType_Arena,
    AssisActtiontType_RingCopy,
    AssisActtiontType_Refresh,
    AssisActtiontType_Challenge,
    AssisActtiontType_StrongMan,
    AssisActtiontType_Trainning,
    AssisActtiontType_Riddle,
    AssisActtiontType_Equip,
    AssisActtiontType_SoulStone,
    AssisActtiontType_Mall,
    AssisActtiontType_GemSys,
    AssisActtiontType_Banquet,
    AssisActtiontType_Exchange_2,
    AssisActtiontType_Exchange_3,
}

public enum AssistUIType
{
    AssistUI_CatchSoul = 0,
    AssistUI_Peerage,
    AssistUI_SoulUpdate,
    AssistUI_Trainning,
    AssistUI_Gamble,
    AssistUI_Mine,
    AssistUI_Challenge,
    AssistUI_MultiCopy,
    AssistUI_Refresh,
    AssistUI_SocketGemInsert,
    AssistUI_SocketGemCombine,
    AssistUI_GemConcert,
    AssistUI_LimitCopy,
    AssistUI_Mall,
    AssistUI_ChestUI,
    AssistUI_RefreshEQ,
    AssistUI_CombineStone,
    AssistUI_DemonSquare,
    AssistUI_Disenchant,
    AssistUI_Action,
    AssistUI_Assistant,
    AssistUI_Payment,
    AssistUI_HeroCopy,
    AssistUI_HotchPotch,
    AssistUI_SMTower,
    AssistUI_WorldBoss,
    AssistUI_List_Level,
    AssistUI_List_FightPower,
    AssistUI_Wing,
    AssistUI_PK,
    AssistUI_InvitePlayer,
    AssistUI_Pet,
    AssistUI_Guild,
    AssistUI_PowerRoad,
    AssistUI_Alchemy,
    AssistUI_Arena,
    AssistUI_General,
    AssistUI_ArChange,
    AssistUI_RoleSkill,
    AssistUI_BuyPoint,
    AssistUI_Max,
    AssistUI_None = -1
}

public enum ActiveStatus
{
    Active_NotStart = 0,
    Active_Null = 1,
    Active_CanGet = 2,
    Active_Complete = 4,
}

#if SECOND_COPY // a second copy of a type defined elsewhere; the build uses the other one
public enum GiftStatus
{
    Gift_None = 0,
    Gift_CanGet = 1,
    Gift_Got = 2
}
#endif

#if SECOND_COPY // a second copy of a type defined elsewhere; the build uses the other one
public class AssistantAction
{
    // from AssistConfig.ID
    public int id;
    public AssistActionType m_ActionType = AssistActionType.AssisActtiontType_CatchSoul;

    public AssistUIType m_UIType = AssistUIType.AssistUI_CatchSoul;

    public AssistConfig.TaskType m_TaskType = AssistConfig.TaskType.TaskType_Daily;

    public int m_nCurrentTime;

    public int m_nMaxTime;

    public bool m_bStatus;

    public string m_Name = string.Empty;

    public int m_nActivePointSingle;

    /// <summary>
    /// Points scale with progress, e.g. 3 completions at 5 points each give 15.
    /// </summary>
    public int m_nActivePoint
    {
        get
        {
            return m_nCurrentTime * m_nActivePointSingle;
        }
    }

}
#endif

public class AssistantManager
{
    #region singleTon
    static AssistantManager mInstance;
    static public AssistantManager MyAssistantManager
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    static public void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new AssistantManager();
        }
    }
    #endregion

    public delegate void voidDelgate();
    public delegate void intDelgate(int num);

    public voidDelgate onGetActiveGift;
    public voidDelgate onRefreshAssistant;
    public voidDelgate onRefreshActive;
    public intDelgate onCanGetActiveAward;
    public intDelgate onActiveLvUp;

    public List<AssistantAction> m_Action = new List<AssistantAction>();
    public int[] m_nGift = { 1002, 1003, 1004, 1005, 1006 };
    public GiftStatus[] m_nGetGift = new GiftStatus[5];
    public int m_nActiveLevel;
    public Dictionary<int, ActiveAction> ActiveDic = new Dictionary<int, ActiveAction>();
    public int activewardnum = 0;
    public AssistantManager()
    {
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    public void Init()
    {
        CSVHelper.CsvHelper.onCSVLoaded += OnCSVLoadedAssist;
        CSVHelper.CsvHelper.onCSVLoaded += OnCSVLoadedActive;
    }

    public void Clean()
    {
        foreach (int key in ActiveDic.Keys)
        {
            ActiveDic[key].Clear();
        }
    }

    private void OnCSVLoadedAssist(string name)
    {
        if (name.Contains("AssistConfig"))
        {
            m_Action.Clear();
            foreach (int key in AssistConfig.dic.Keys)
            {
                AssistantAction action = new AssistantAction();
                action.m_ActionType = (AssistActionType)AssistConfig.dic[key].StatisticsID;
                action.m_UIType = (AssistUIType)AssistConfig.dic[key].UIID;
                action.m_Name = AssistConfig.dic[key].Name;
                action.m_nMaxTime = AssistConfig.dic[key].NeedNum;
                action.m_nActivePointSingle = AssistConfig.dic[key].ActivePoint;
                m_Action.Add(action);
            }
        }
    }

    /// <summary>
    /// Rebuilds the daily list from AssistConfig, dropping all current progress.
    /// </summary>
    public void UpdateAssistant()
    {
        m_Action.Clear();
        foreach (int key in AssistConfig.dic.Keys)
        {
            AssistantAction action = new AssistantAction();
            action.id = key;
            action.m_ActionType = (AssistActionType)AssistConfig.dic[key].StatisticsID;
            action.m_UIType = (AssistUIType)AssistConfig.dic[key].UIID;
            action.m_Name = AssistConfig.dic[key].Name;
            action.m_nMaxTime = AssistConfig.dic[key].NeedNum;
            action.m_nActivePointSingle = AssistConfig.dic[key].ActivePoint;
            m_Action.Add(action);
        }
    }



    private void OnCSVLoadedActive(string name)
    {
        if (name.Contains("ActiveConfig"))
        {
            ActiveDic.Clear();
            foreach (int key in ActiveConfig.dic.Keys)
            {
                ActiveAction action = new ActiveAction();
                // m_nMaxTime holds the target count for star tiers 0 to 2 in order;
                // GetActiveMaxNum indexes it by current star.
                action.m_nMaxTime[0] = ActiveConfig.dic[key].Time1;
                action.m_nMaxTime[1] = ActiveConfig.dic[key].Time2;
                action.m_nMaxTime[2] = ActiveConfig.dic[key].Time3;
                // Each tier starts as true, meaning not yet claimed; GetActiveAward sets it false
                // once taken.
                action.AwardStat.Add(true);
                action.AwardStat.Add(true);
                action.AwardStat.Add(true);
                ActiveDic.Add(key, action);
            }
        }
    }
    public void CleanActive()
    {
        foreach (int key in ActiveDic.Keys)
        {
            ActiveDic[key].Clear();
        }

        m_nGetGift[0] = GiftStatus.Gift_None;
        m_nGetGift[1] = GiftStatus.Gift_None;
        m_nGetGift[2] = GiftStatus.Gift_None;
        m_nGetGift[3] = GiftStatus.Gift_None;
        m_nGetGift[4] = GiftStatus.Gift_None;

        m_Action.Clear();
    }

    public int GetActivePoint()
    {
        int n = 0;
        foreach (AssistantAction tAssistantAction in m_Action)
        {
            n += tAssistantAction.m_nActivePoint;
        }

        return n;
    }

    public bool ShowEffectAssistant()
    {
        for (int i = 0; i < AssistantManager.MyAssistantManager.m_nGetGift.Length; i++ )
        {
            if (AssistantManager.MyAssistantManager.m_nGetGift[i] == GiftStatus.Gift_CanGet)
            {
                return true;
            }
        }

        return false;
    }

    public bool ShowAssistantNotDone()
    {
        for (int i = 0; i < MyAssistantManager.m_nGetGift.Length; i++)
        {
            if ( MyAssistantManager.m_nGetGift[i] == GiftStatus.Gift_None )
            {
                return true;
            }
        }

        return false;
    }

    public void UpdateAssistantGift()
    {
        int nPoint = GetActivePoint();
        if (nPoint >= 50 && m_nGetGift[0] == GiftStatus.Gift_None)
        {
            m_nGetGift[0] = GiftStatus.Gift_CanGet;
        }
        if (nPoint >= 75 && m_nGetGift[1] == GiftStatus.Gift_None)
        {
            // Thresholds 50/75/100/150/200 match tier indexes 0 to 4 of m_nGift and must stay in
            // step with the same numbers in GetAssistantAward. A tier moves from None to CanGet
            // only once; Got is never reset here, so a claimed tier stays claimed.
            m_nGetGift[1] = GiftStatus.Gift_CanGet;
        }
        if (nPoint >= 100 && m_nGetGift[2] == GiftStatus.Gift_None)
        {
            m_nGetGift[2] = GiftStatus.Gift_CanGet;
        }
        if (nPoint >= 150 && m_nGetGift[3] == GiftStatus.Gift_None)
        {
            m_nGetGift[3] = GiftStatus.Gift_CanGet;
        }
        if (nPoint >= 200 && m_nGetGift[4] == GiftStatus.Gift_None)
        {
            m_nGetGift[4] = GiftStatus.Gift_CanGet;
        }
    }

    /// <summary>
    /// Only the tier named by nIndex is checked; the point total is recomputed so a tier can be
    /// claimed even if UpdateAssistantGift has not yet marked it CanGet. An out-of-range index
    /// grants nothing but still raises the refresh event.
    /// </summary>
    public void GetAssistantAward(int nIndex = 0)
    {
        int nPoint = GetActivePoint();
        if (nIndex == 0 && nPoint >= 50 && m_nGetGift[0] != GiftStatus.Gift_Got)
        {
            GiftManager.MyGiftManager.GetGift(0, m_nGift[0], 2);
            m_nGetGift[0] = GiftStatus.Gift_Got;
        }
        if (nIndex == 1 && nPoint >= 75 && m_nGetGift[1] != GiftStatus.Gift_Got)
        {
            GiftManager.MyGiftManager.GetGift(1, m_nGift[1], 2);
            m_nGetGift[1] = GiftStatus.Gift_Got;
        }
        if (nIndex == 2 && nPoint >= 100 && m_nGetGift[2] != GiftStatus.Gift_Got)
        {
            GiftManager.MyGiftManager.GetGift(2, m_nGift[2], 2);
            m_nGetGift[2] = GiftStatus.Gift_Got;
        }
        if (nIndex == 3 && nPoint >= 150 && m_nGetGift[3] != GiftStatus.Gift_Got)
        {
            GiftManager.MyGiftManager.GetGift(3, m_nGift[3], 2);
            m_nGetGift[3] = GiftStatus.Gift_Got;
        }
        if (nIndex == 4 && nPoint >= 200 && m_nGetGift[4] != GiftStatus.Gift_Got)
        {
            GiftManager.MyGiftManager.GetGift(4, m_nGift[4], 2);
            m_nGetGift[4] = GiftStatus.Gift_Got;
        }
        // Raising UI_HELPFRAME runs OnGameEventHander, which re-evaluates tiers and fires
        // onRefreshAssistant.
        Game.Instance.AddNewEvent(GameETypes.UI_HELPFRAME, null);
    }

    private void OnShowAssistUI_SoulUpdate()
    {
        StrengthLevelFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_FRAME) as StrengthLevelFrame;
        StrengthLevelDetialFrame frameNew = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME) as StrengthLevelDetialFrame;

        if (null != frameNew && frame != null)
        {
            frameNew.ShowSlot(frame.GetActiveSlot());
        }
    }

    //----------------------------捕妖
    private void OnActivateCatchSoulCallBack()
    {
        SoulStoneBagFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_STONE_BAG_FRAME) as SoulStoneBagFrame;
        if (null != frame)
        {
            frame.btn_ExchangeSoulStone.gameObject.SetActive(false);
            frame.btn_KeyCatchSoul.gameObject.SetActive(true);
        }
    }
    public void AssistGoTo(AssistUIType type, ID_FRAME nFrameID = 0)
    {
        if (nFrameID != 0 && type != AssistUIType.AssistUI_BuyPoint)
        {
            // GoBackFrame is locked while the return frame is queued. BuyPoint never queues one.
            Monitor.Enter(CommonUIManager.Instance.GoBackFrame);
            CommonUIManager.Instance.GoBackFrame.Enqueue(nFrameID);
            Monitor.Exit(CommonUIManager.Instance.GoBackFrame);
        }
        switch (type)
        {
            case AssistUIType.AssistUI_Alchemy:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_EXCHAGE_FRAME);
                break;
            case AssistUIType.AssistUI_Arena:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TOURNAMENT_FRAME);
                break;
            case AssistUIType.AssistUI_CatchSoul:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CATCH_SOUL_FRAME);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SOUL_STONE_BAG_FRAME, OnActivateCatchSoulCallBack);
                // Recheck receives a distinct number per screen set; the values here must match
                // whatever reads Recheck.
                CommonUIManager.Instance.Recheck = 2;
                break;
            case AssistUIType.AssistUI_Peerage:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TITLE_FRAME);
                CommonUIManager.Instance.Recheck = 1;
                break;
            case AssistUIType.AssistUI_Refresh:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ITEM_FUWEN_FRAME);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUWEN_BAG_FRAME);
                CommonUIManager.Instance.Recheck = 6;
                break;
            case AssistUIType.AssistUI_SocketGemCombine:
                CompoundFrame.CompoundType = 0;
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_COMPOUND_FRAME);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
                CommonUIManager.Instance.Recheck = 9;
                break;
            case AssistUIType.AssistUI_SoulUpdate:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_FRAME, OnShowAssistUI_SoulUpdate);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STRENGHT_LEVEL_DETIAL_FRAME, OnShowAssistUI_SoulUpdate);
                CommonUIManager.Instance.Recheck = 3;
                break;
            case AssistUIType.AssistUI_Trainning:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TRAINNING_FRAME);
                CommonUIManager.Instance.Recheck = 8;
                break;
            case AssistUIType.AssistUI_Gamble:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_LOTTERY_FRAME);
                break;
            case AssistUIType.AssistUI_Mine:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_LOOTMINE_FRAME);
                break;
            case AssistUIType.AssistUI_Challenge:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CHALLENGE_FRAME);
                break;
            case AssistUIType.AssistUI_MultiCopy:
                CopyManager.MyCopyManager.ApplyMultiInfo();
                break;
            case AssistUIType.AssistUI_Mall:
                   CommonUIManager.Instance.ShowUI(ID_FRAME.ID_EXCHANGE_CODE_FRAME);
                break;
            case AssistUIType.AssistUI_ChestUI:
                ChestManager.MyChestManager.OpenUI();
                break;
            case AssistUIType.AssistUI_RefreshEQ:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_EQ_FRAME);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_AVATAR_FRAME);
                CommonUIManager.Instance.Recheck = 13;
                break;
            case AssistUIType.AssistUI_CombineStone:
                CompoundFrame.CompoundType = 1;
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_COMPOUND_FRAME);
                CommonUIManager.Instance.Recheck = 14;
                break;
            case AssistUIType.AssistUI_DemonSquare:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUBEN_FRAME, OnDemonSquareCallBack);
                break;
            case AssistUIType.AssistUI_Disenchant:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SPLIT_FRAME);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SPLIT_BAG_FRAME);
                break;
            case AssistUIType.AssistUI_Action:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTION_FRAME);
                break;
            case AssistUIType.AssistUI_Assistant:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_HELP_FRAME);
                break;
            case AssistUIType.AssistUI_Payment:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PAYMENT_FRAME);
                break;
            case AssistUIType.AssistUI_HeroCopy:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NEW_FUBEN_FRAME, OnHeroCallBack);
                break;
            case AssistUIType.AssistUI_HotchPotch:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TORTCHHOTCH_FRAME);
                CommonUIManager.Instance.GetFrame(ID_FRAME.ID_TORTCHHOTCH_FRAME).SetParam(2);
                break;
            case AssistUIType.AssistUI_SMTower:
                CopyManager.MyCopyManager.ApplyOpenSMTUI();
                break;
            case AssistUIType.AssistUI_WorldBoss:
                WorldBossManager.MyWorldBossManager.ApplyOpenUI();
                break;
             case AssistUIType.AssistUI_List_Level:
                ListManager.MyListManager.ApplyOpenUI(ListType.List_Level);
                break;
             case AssistUIType.AssistUI_List_FightPower:
                ListManager.MyListManager.ApplyOpenUI(ListType.List_FightPower);
                break;
            case AssistUIType.AssistUI_Wing:
                WingManager.MyWingManager.ApplyOpenWingUI();
                break;
            case AssistUIType.AssistUI_PK:
                ArenaManager.MyArenaManager.ApplyOpenRankChallengeUI();
                break;
            case AssistUIType.AssistUI_InvitePlayer:
                ExchangeManager.MyExchangeManager.ApplyOpenInviteUI();
                break;
            case AssistUIType.AssistUI_Pet:
                PetManager.MyPetManager.ApplyOpenPetUI();
                break;
            case AssistUIType.AssistUI_Guild :
                if(Hero.MyHero.RoleLoginData.guildID!=-1)
                {
                    if( GlobalTools.Instance.onShaLou!= null)
                    {
                        GlobalTools.Instance.onShaLou (true);
                    }
                    GuildManager.Instance.GetGuildInfo (Hero.MyHero.RoleLoginData.guildID);
                }
                else
                {
                    if( GlobalTools.Instance.onShaLou!= null)
                    {
                        GlobalTools.Instance.onShaLou (true);
                    }
                    GuildManager.Instance.GetGuildList  (0);
                }
                break;
            case AssistUIType.AssistUI_PowerRoad:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_POWERFULL_WAY_FRAME);
                break;
            case AssistUIType.AssistUI_SocketGemInsert:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INSERT_FRAME);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME);
                CommonUIManager.Instance.Recheck = 10;
                break;
            case AssistUIType.AssistUI_General:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NEW_FUBEN_FRAME, OnGeneralCallBack);
                break;
            case AssistUIType.AssistUI_ArChange:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ARCHANGE_FRAME, OnAngellCallBack);
                break;
            case AssistUIType.AssistUI_RoleSkill:
                SkillManager.MySkill.ApplyOpenSkillUI();
                break;
            case AssistUIType.AssistUI_BuyPoint:
                 VIPManager.MyVIPManager.ClickAddGamePoint();
                break;
            case AssistUIType.AssistUI_GemConcert:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GEM_CONVERSION_FRAME);
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GEM_BAG_FRAME);
                CommonUIManager.Instance.Recheck = 11;
                break;
            case AssistUIType.AssistUI_LimitCopy:
	               if (CopyManager.MyCopyManager.m_bIsApplying)
	               {
	                   CopyManager.MyCopyManager.ApplyMultiInfo();
	               }
	               else
	               {
	                   CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUBEN_FRAME, OnLimitCopyCallBack);
	               }
                break;
        }
    }
    private void OnAngellCallBack()
    {
        ArChangeManager.Instance.ApplyOpenAngellUI();
    }
    private void OnHeroCallBack()
    {
        FuBenFrameNew frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NEW_FUBEN_FRAME) as FuBenFrameNew;
        if( frame != null )
        {
            frame.SetType(FubenFrameType.SINGLE_HERO);
        }
    }

    private void OnLimitCopyCallBack()
    {
        FubenFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUBEN_FRAME) as FubenFrame;
        if (frame != null)
        {
            frame.SetType(FubenFrameType.LIMIT_COPY);
        }
    }

    private void OnGeneralCallBack()
    {
        FuBenFrameNew frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NEW_FUBEN_FRAME) as FuBenFrameNew;
        if (frame != null)
        {
            frame.SetType(FubenFrameType.SINGLE_MAN);
        }
    }

    private void OnDemonSquareCallBack()
    {
        if (!CopyManager.MyCopyManager.m_bIsApplyingDemonSquare)
        {
            FubenFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUBEN_FRAME) as FubenFrame;
            if (frame != null)
            {
                frame.SetType(FubenFrameType.DEMON_SQUARE);
            }
        }
        else if (CopyManager.MyCopyManager.m_nMultiGameLeaderID == Hero.MyHero.myRoleData.RoleID)
        {
            if (CopyManager.MyCopyManager.onCreateMultiGame != null)
            {
                CopyManager.MyCopyManager.onCreateMultiGame();
            }
        }
        else if (CopyManager.MyCopyManager.onJoinMultiGame != null)
        {
            CopyManager.MyCopyManager.onJoinMultiGame();
        }
    }

    public int GetAssistantAwardNum(int nlevel, int nindex)
    {
        int ngift = m_nGift[nlevel];
        switch (nindex)
        {
            case 0:
                return GiftConfig.dic[ngift].AwardNum1;
            case 1:
                return GiftConfig.dic[ngift].AwardNum2;
            case 2:
                return GiftConfig.dic[ngift].AwardNum3;
            case 3:
                return GiftConfig.dic[ngift].AwardNum4;
            default:
                return 0;
        }
    }
    public string GetAssistantAwardIcon(int nlevel, int nindex)
    {
        int ngift = m_nGift[nlevel];
        // Stays -1 for an nindex outside 0 to 3, so the icon lookup returns null.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt itemID = -1;
        switch (nindex)
        {
            case 0:
                itemID = GiftConfig.dic[ngift].AwardID1[0];
                break;
            case 1:
                itemID = GiftConfig.dic[ngift].AwardID2[0];
                break;
            case 2:
                itemID = GiftConfig.dic[ngift].AwardID3[0];
                break;
            case 3:
                itemID = GiftConfig.dic[ngift].AwardID4[0];
                break;

        }

        if (itemconfig.dic.ContainsKey(itemID))
        {
            return itemconfig.dic[itemID].iconName;
        }
        return null;
    }

    public int GetActiveCompleteNum()
    {
        int n = 0;
        foreach (int id in ActiveDic.Keys)
        {
            if (IsActiveCanSee(id))
            {
                if (ActiveDic[id].m_nCurrentStar > 0)
                {
                    n += ActiveDic[id].m_nCurrentStar;
                }
            }
        }

        return n;
    }

    public int GetActiveNum()
    {
        int n = 0;
        foreach (int ID in ActiveConfig.dic.Keys)
        {
            if (IsActiveCanSee(ID))
            {
                n++;
            }
        }
        return n;
    }
    public void ApplyActive()
    {
        if (Game.Instance.NetWorkOk())
        {
            Game.Instance.GetActiveInfo();
        }
    }

    public void UpdateActive()
    {
        if (onRefreshActive != null)
        {
            onRefreshActive();
        }
        if (onGetActiveGift != null)
        {
            onGetActiveGift();
        }

        int num = 0;
        foreach (int key in ActiveDic.Keys)
        {
            if (GetActiveStatus(key) == ActiveStatus.Active_CanGet)
            {
                for (int i = 0; i < ActiveDic[key].AwardStat.Count; i++)
                {
                    if (ActiveDic[key].AwardStat[i] == true)
                    {
                        num++;
                        break;
                    }
                }
            }
        }
        activewardnum = num;

        // num is never negative, so listeners are called with 0 on every refresh; the count itself
        // is kept in activewardnum.
        if (onCanGetActiveAward != null && num >= 0)
        {
            onCanGetActiveAward(0);
        }
    }

    /// <summary>
    /// Returns the ID of the nIndex-th visible event (0-based), counted in ActiveConfig order; -1
    /// if there are fewer visible events.
    /// </summary>
    public int GetActiveID(int nIndex)
    {
        int n = 0;
        foreach (int id in ActiveConfig.dic.Keys)
        {
            if (IsActiveCanSee(id))
            {
                n++;
            }

            if (n == nIndex + 1)
            {
                return ActiveConfig.dic[id].ID;
            }
        }
        return -1;
    }

    /// <summary>
    /// An event with PreActive -1 is always visible; otherwise it shows only after its prerequisite
    /// reaches 3 stars. Unknown IDs are hidden.
    /// </summary>
    private bool IsActiveCanSee(int ID)
    {
        if (ActiveConfig.dic.ContainsKey(ID))
        {
            int nPreID = ActiveConfig.dic[ID].PreActive;
            if (nPreID == -1)
            {
                return true;
            }
            else
            {
                if (ActiveDic.ContainsKey(nPreID))
                {
                    if (ActiveDic[nPreID].m_nCurrentStar >= 3)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public string GetActiveName(int ID)
    {
        if (ActiveConfig.dic.ContainsKey(ID))
        {
            return ActiveConfig.dic[ID].Name;
        }
        return null;
    }

    public int GetActiveLabel(int ID)
    {
        if (ActiveConfig.dic.ContainsKey(ID))
        {
            return ActiveConfig.dic[ID].ActiveLabel;
        }
        return 0;
    }

    public bool GetIsInfinity(int ID)
    {
        if (ActiveConfig.dic.ContainsKey(ID))
        {
            return ActiveConfig.dic[ID].BeginTime == -1;
        }

        return false;
    }
    //system time
    public bool GetTime(int ID, ref System.TimeSpan time)
    {
        System.DateTime now = LocalTimeAdjustment.Localtimeadjustment.Now;
        //每一个功能的起始时间()
        string strbegintime = string.Empty;
        //结束时间()
        string strendtime = string.Empty;
        if (ActiveConfig.dic.ContainsKey(ID))
        {
            // BeginTime -1 marks an event with no time limit, reported as a zero span.
            if (ActiveConfig.dic[ID].BeginTime == -1)
            {
                time = System.TimeSpan.Zero;
                return true;
            }
            else
            {
                int ntime = ActiveConfig.dic[ID].BeginTime;
                // Dates are stored as yyyymmdd integers, e.g. 20240315 splits into day 15, month
                // 3, year 2024.
                int nday = ntime % 100;
                ntime = ntime / 100;
                int nmonth = ntime % 100;
                ntime = ntime / 100;
                int nyear = ntime;
                strbegintime = nyear.ToString() + "-" + nmonth.ToString() + "-" + nday.ToString();

                ntime = ActiveConfig.dic[ID].EndTime;
                nday = ntime % 100;
                ntime = ntime / 100;
                nmonth = ntime % 100;
                ntime = ntime / 100;
                nyear = ntime;
                strendtime = nyear.ToString() + "-" + nmonth.ToString() + "-" + nday.ToString();
            }
        }

        // For an ID absent from ActiveConfig both strings stay empty and DateTime.Parse throws.
        System.DateTime timebegin = System.DateTime.Parse(strbegintime);
        System.DateTime timeEnd = System.DateTime.Parse(strendtime);
        System.TimeSpan SpanTime = timebegin - now;
        // Returns false with the time until start only while a whole day or more remains; within
        // the last day before start it reports time until end instead.
        if (SpanTime.Days > 0)
        {
            time = SpanTime;
            return false;
        }
        SpanTime = timeEnd - now;
        time = SpanTime;
        return true;
    }

    public bool GetBgeinDate(int ID, ref int year, ref int month, ref int day)
    {
        if (ActiveConfig.dic.ContainsKey(ID))
        {
            int nbegin = ActiveConfig.dic[ID].BeginTime;
            day = nbegin % 100;
            nbegin = nbegin / 100;
            month = nbegin % 100;
            nbegin = nbegin / 100;
            year = nbegin;
            return true;
        }
        return false;
    }

    public bool GetEndDate(int ID, ref int year, ref int month, ref int day)
    {
        if (ActiveConfig.dic.ContainsKey(ID))
        {
            int nend = ActiveConfig.dic[ID].EndTime;
            day = nend % 100;
            nend = nend / 100;
            month = nend % 100;
            nend = nend / 100;
            year = nend;
            return true;
        }
        return false;
    }

    public int GetActiveStar(int ID)
    {
        if (ActiveDic.ContainsKey(ID))
        {
            return ActiveDic[ID].m_nCurrentStar;
        }
        return 0;
    }

    public string GetActiveDesc(int ID)
    {
        if (ActiveConfig.dic.ContainsKey(ID))
        {
            return ActiveConfig.dic[ID].ActiveDesc;
        }
        return null;
    }

    public string GetActiveDescNum(int ID)
    {
        if (ActiveConfig.dic.ContainsKey(ID) && ActiveDic.ContainsKey(ID))
        {
            if (ActiveDic[ID].m_nCurrentStar == 0)
            {
                return ActiveConfig.dic[ID].Time1.ToString();
            }
            else if (ActiveDic[ID].m_nCurrentStar == 1)
            {
                return ActiveConfig.dic[ID].Time2.ToString();
            }
            else
            {
                return ActiveConfig.dic[ID].Time3.ToString();
            }
        }
        return null;
    }

    public int GetActiveAwardNum(int ID, int nIndex)
    {
        if (ActiveConfig.dic.ContainsKey(ID) && ActiveDic.ContainsKey(ID))
        {
            // When a reward is waiting, the award shown is that of the first unclaimed tier;
            // otherwise it is the tier matching the current star. At 3 stars with nothing waiting,
            // no tier matches and -1 is returned.
            int nstar = ActiveDic[ID].m_nCurrentStar;
            int nadd = -1;
            if (GetActiveStatus(ID) == ActiveStatus.Active_CanGet)
            {
                for (int i = 0; i < ActiveDic[ID].AwardStat.Count; i++)
                {
                    if (ActiveDic[ID].AwardStat[i] == true)
                    {
                        nadd = i;
                        break;
                    }
                }
            }
            else
            {
                nadd = ActiveDic[ID].m_nCurrentStar;
            }

            if (nadd != -1)
            {
                if (nadd == 0)
                {
                    return ActiveConfig.dic[ID].ActiveAward1[nIndex];
                }
                else if (nadd == 1)
                {
                    return ActiveConfig.dic[ID].ActiveAward2[nIndex];
                }
                else if (nadd == 2)
                {
                    return ActiveConfig.dic[ID].ActiveAward3[nIndex];
                }
            }
            else
            {
                return -1;
            }
        }
        return -1;
    }

    public GiftType GetActiveAwardType(int ID, int nIndex)
    {
        if (ActiveConfig.dic.ContainsKey(ID))
        {
            // Types of 14 and above are all reported as GiftType_Max; -1 means no award in that
            // slot.
            int ntype = ActiveConfig.dic[ID].AwardType[nIndex];
            if (ntype == -1)
            {
                return GiftType.GiftType_None;
            }
            else if (ntype >= 14)
            {
                return GiftType.GiftType_Max;
            }
            else
            {
                return (GiftType)ntype;
            }
        }
        return GiftType.GiftType_None;
    }

    public void GetActiveAward(int ID)
    {
        if (Game.Instance.NetWorkOk())
        {
            // Online, claiming goes through the server request; only offline are the earned tiers
            // marked claimed locally, up to the current star count.
            NetLogic.Instance.CostMoneyAndOther(14, ID, 3, null, -1);
        }
        else
        {
            if (ActiveDic.ContainsKey(ID))
            {
                for (int i = 0; i < ActiveDic[ID].m_nCurrentStar; i++)
                {
                    if (ActiveDic[ID].AwardStat[i] == true)
                    {
                        ActiveDic[ID].AwardStat[i] = false;
                    }
                }
                if (onGetActiveGift != null)
                {
                    onGetActiveGift();
                }
            }
        }      
    }

    public int GetActiveCurrentNum(int ID)
    {
        if (ActiveDic.ContainsKey(ID))
        {
            return ActiveDic[ID].m_nCurrentTime;
        }
        return 0;
    }

    public int GetActiveMaxNum(int ID)
    {
        if (ActiveDic.ContainsKey(ID))
        {
            // At 3 stars there is no further target, so -1 is returned.
            if (ActiveDic[ID].m_nCurrentStar < 3)
            {
                return ActiveDic[ID].m_nMaxTime[ActiveDic[ID].m_nCurrentStar];
            }
        }
        return -1;
    }

    public ActiveStatus GetActiveStatus(int ID)
    {
        if (ActiveDic.ContainsKey(ID))
        {
            // nstat counts tiers already claimed (AwardStat false). Claimed fewer than stars
            // earned means a reward is waiting; e.g. 2 stars with 1 claimed gives CanGet, and 3
            // claimed gives Complete whatever the star count.
            int nstat = 0;

            foreach (bool b in ActiveDic[ID].AwardStat)
            {
                if (b == false)
                {
                    nstat++;
                }
            }
            //三星时候。。。三个状态都已经领取了

            if (nstat >= 3 || (nstat == 3 && ActiveDic[ID].m_nCurrentStar == 3))
            {
                return ActiveStatus.Active_Complete;
            }
            else if (nstat < ActiveDic[ID].m_nCurrentStar)
            {
                return ActiveStatus.Active_CanGet;
            }
            else
            {
                return ActiveStatus.Active_Null;
            }
        }

        return ActiveStatus.Active_Null;
    }
  
    private void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.UI_HELPFRAME:
                {
                    MyAssistantManager.UpdateAssistantGift();
                    if (onRefreshAssistant != null)
                    {
                        onRefreshAssistant();
                    }
                }
                break;
        }

    }

    #region 公共功能
    public void AddAssistantNum(AssistActionType type, int nNum)
    {
        foreach (AssistantAction action in m_Action)
        {
            if (action.m_ActionType == type && !action.m_bStatus)
            {
                // Progress is set, not added: nNum is taken as the running total and capped at
                // m_nMaxTime. Only the first unfinished action of the given type is updated.
                action.m_nCurrentTime = nNum > action.m_nMaxTime ? action.m_nMaxTime : nNum;
                break;
            }
        }
    }
    #endregion
}

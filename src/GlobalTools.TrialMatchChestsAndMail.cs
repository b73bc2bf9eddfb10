/*
 * Handles server replies that arrive as Photon Hashtables keyed by byte property codes. They cover
 * challenge rounds, game points, copy entry status, daily sign-up and team matching, chests, mail
 * and soul stone catching, and two further methods post client and user messages over HTTP. Most
 * handlers cast the fields they need out of the table, write them into shared singletons such as
 * CopyManager.MyCopyManager, ChestManager.MyChestManager and Hero.MyHero, and then queue a
 * GameETypes event through Game.Instance.AddNewEvent for listeners elsewhere. State is written
 * before the event is queued, so listeners see the new values. Every key a handler reads must be
 * present with exactly the boxed type it is cast to, because the casts are direct unboxing.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using LitJson;


public partial class GlobalTools
{
    /// <summary>
    /// When ChallengeIsFinished is true, the only effect is the ChallengeFinished font effect and
    /// no other key is read. Otherwise the challenge, turn, strategy point and fastest name and
    /// time go into CopyManager, and only then is the enter event queued.
    /// </summary>
    public void ShiLian_Start(Hashtable htList)
    {
        bool challengeIsfinished = (bool)htList[(byte)ChallengeRoundServerProtocol.ChallengeIsFinished];
        if (challengeIsfinished)
        {
            // Font effect events take a three-element array whose first element is the text key;
            // the same shape recurs throughout this class.
            object[] param = { "ChallengeFinished", null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
        }
        else
        {
            int challengeID = (int)htList[(byte)ChallengeRoundServerProtocol.ChallengeID];
            int currentRound = (int)htList[(byte)ChallengeRoundServerProtocol.CurrentTurn];
            // This value is read from raw byte key 10 rather than a named protocol member;
            // ShiLian_EndRound reads the same key.
            int strategyPoint = (int)htList[(byte)10];
            String fastName = (String)htList[(byte)ChallengeRoundServerProtocol.FastName];
            int fastTime = (int)htList[(byte)ChallengeRoundServerProtocol.FastTime];
            CopyManager.MyCopyManager.FastName = fastName;
            CopyManager.MyCopyManager.FastTime = fastTime;
            CopyManager.MyCopyManager.m_nCurrentChallenge = challengeID;
            CopyManager.MyCopyManager.m_nCurrentTurn = currentRound;
            CopyManager.MyCopyManager.m_nStrategyPoint = strategyPoint;
            // Called last so that whatever handles Challenge_EnterChallenge finds the challenge
            // fields already filled in.
            StartRankChallenge();
        }
    }

    /// <summary>
    /// Queues Challenge_EnterChallenge with no parameters.
    /// </summary>
    void StartRankChallenge()
    {
        Game.Instance.AddNewEvent(GameETypes.Challenge_EnterChallenge, null);

    }

    /// <summary>
    /// Acts only when Result is true; a false result changes nothing and queues no event. Unlike
    /// ShiLian_Start, it also stores the chosen strategy in m_Strategy.
    /// </summary>
    public void ShiLian_StartRound(Hashtable htList)
    {
        bool result = (bool)htList[(byte)ChallengeRoundServerProtocol.Result];
        if (result)
        {
            int challengeID = (int)htList[(byte)ChallengeRoundServerProtocol.ChallengeID];
            int currentRound = (int)htList[(byte)ChallengeRoundServerProtocol.CurrentTurn];
            int nStrategy = (int)htList[(byte)ChallengeRoundServerProtocol.StrategyID];
            int strategyPoint = (int)htList[(byte)ChallengeRoundServerProtocol.StrategyPoint]; // 策略点
            String fastName = (String)htList[(byte)ChallengeRoundServerProtocol.FastName];
            int fastTime = (int)htList[(byte)ChallengeRoundServerProtocol.FastTime];
            CopyManager.MyCopyManager.m_nCurrentChallenge = challengeID;
            CopyManager.MyCopyManager.m_nCurrentTurn = currentRound;
            CopyManager.MyCopyManager.m_Strategy = nStrategy;
            CopyManager.MyCopyManager.m_nStrategyPoint = strategyPoint;
            CopyManager.MyCopyManager.FastName = fastName;
            CopyManager.MyCopyManager.FastTime = fastTime;
            // The refresh is queued before BeginCurrentTurn, so the info display is updated ahead
            // of the turn starting.
            Game.Instance.AddNewEvent(GameETypes.Challenge_RefreshChallengeInfo, null);
            Game.Instance.AddNewEvent(GameETypes.Challenge_BeginCurrentTurn, null);
        }
    }

    /// <summary>
    /// On success it recomputes the remaining restart counts and the next restart cost, revives the
    /// hero and queues refresh then restart events. On failure it leaves the copy.
    /// </summary>
    public void ShiLian_RestartRound(Hashtable htList)
    {
        bool result = (bool)htList[(byte)ChallengeRoundServerProtocol.Result];
        if (result)
        {
            int freeTimeUsage = (int)htList[(byte)ChallengeRoundServerProtocol.FreeTimeUsage];
            int restartTimes = (int)htList[(byte)ChallengeRoundServerProtocol.RestartTimes];
            int strategyPoint = (int)htList[(byte)ChallengeRoundServerProtocol.StrategyPoint];
            // Remaining free restarts are the maximum less the used count. The total remaining
            // restarts are the paid maximum less the server's restart count plus those free ones.
            // For example, with a free maximum of 1, usage 0, a maximum of 3 and restartTimes 1,
            // the free count is 1 and the total is 3 - 1 + 1 = 3.
            CopyManager.MyCopyManager.m_nRestartTimeFree = CopyManager.m_nMaxRestartTimeFree - freeTimeUsage;
            CopyManager.MyCopyManager.m_nRestartTime = CopyManager.m_nMaxRestartTime - restartTimes + CopyManager.MyCopyManager.m_nRestartTimeFree;
            // The cost grows linearly with the restarts already used, so restartTimes 1 gives (1 +
            // 1) * 2 = 4 and restartTimes 4 gives 10.
            CopyManager.MyCopyManager.m_nChallengeRestartCost = (restartTimes + 1) * 2;
            CopyManager.MyCopyManager.m_nStrategyPoint = strategyPoint;
            // The hero is revived before the events are queued, so the restart listeners run after
            // Relive.
            Hero.MyHero.Relive();
            Game.Instance.AddNewEvent(GameETypes.Challenge_RefreshChallengeInfo, null);
            Game.Instance.AddNewEvent(GameETypes.Challenge_RestartCurrentTurn, null);
        }
        else
        {
            CopyManager.MyCopyManager.LeaveCopy();
        }
    }

    /// <summary>
    /// StrategyPoint and byte key 9 are read before Result is checked, so both must be present even
    /// on failure.
    /// </summary>
    public void ShiLian_CostCeLue(Hashtable htList)
    {
        bool result = (bool)htList[(byte)ChallengeRoundServerProtocol.Result];
        int strategyPoint = (int)htList[(byte)ChallengeRoundServerProtocol.StrategyPoint];
        int strategyid = (int)htList[(byte)9];
        if (result)
        {
            CopyManager.MyCopyManager.m_nStrategyPoint = strategyPoint;
        }

        // The refresh is queued whether or not the spend succeeded.
        Game.Instance.AddNewEvent(GameETypes.Challenge_RefreshChallengeInfo, null);
    }

    /// <summary>
    /// Uses the same counting scheme as the restart handler, with its own maxima and a step of 5
    /// for the cost.
    /// </summary>
    public void ShiLian_Revive(Hashtable htList)
    {
        bool result = (bool)htList[(byte)ChallengeRoundServerProtocol.Result];
        if (result)
        {
            // The free usage count comes from raw byte key 12.
            int freeTimeUsage = (int)htList[(byte)12];
            int revivetimes = (int)htList[(byte)ChallengeRoundServerProtocol.Revivetimes];
            CopyManager.MyCopyManager.m_nChallengeReviveTimeFree = CopyManager.m_nMaxReviveTimeFree - freeTimeUsage;
            CopyManager.MyCopyManager.m_nChallengeReviveTime = CopyManager.m_nMaxReviveTime - revivetimes + CopyManager.MyCopyManager.m_nChallengeReviveTimeFree;
            // The cost is (revivetimes + 1) * 5, so a server count of 2 makes the next revive cost
            // 15.
            CopyManager.MyCopyManager.m_nChallengeReviveCost = (revivetimes + 1) * 5;
            Hero.MyHero.Relive();
        }

        // The refresh is queued even when the revive failed, so the UI redraws from unchanged
        // values.
        Game.Instance.AddNewEvent(GameETypes.Challenge_RefreshChallengeInfo, null);
    }

    /// <summary>
    /// When the challenge is finished, only the evaluation start time is reset and no event is
    /// queued.
    /// </summary>
    public void ShiLian_EndRound(Hashtable htList)
    {
        bool IsFinished = (bool)htList[(byte)ChallengeRoundServerProtocol.IsFinished];
        if (IsFinished)
        {
            CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fBeginTime = Time.time;
        }
        else
        {
            int strategyPoint = (int)htList[(byte)10];
            String fastName = (String)htList[(byte)ChallengeRoundServerProtocol.FastName];
            int fastTime = (int)htList[(byte)ChallengeRoundServerProtocol.FastTime];
            CopyManager.MyCopyManager.m_nStrategyPoint = strategyPoint;
            // The turn number is advanced locally by one rather than read from the reply, so it
            // stays correct only if every round end reaches this handler exactly once.
            CopyManager.MyCopyManager.m_nCurrentTurn++;
            CopyManager.MyCopyManager.FastName = fastName;
            CopyManager.MyCopyManager.FastTime = fastTime;
            // The start time and kill count are reset so that the next round's evaluation starts
            // from now with zero kills.
            CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fBeginTime = Time.time;
            CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum = 0;
            Game.Instance.AddNewEvent(GameETypes.Challenge_RefreshChallengeInfo, null);
        }
    }

    public void ShiLianTopList(Hashtable htList)
    {
    }

    /// <summary>
    /// A null table is ignored. The point and last time are logged, then forwarded as { int, long }
    /// with Hero_GamePoint; the last time is a long here but an int in UpdateDayGamePoint.
    /// </summary>
    public void UpdateGamePoint(Hashtable htData)
    {
        if(htData == null)
        {
            return;
        }

        int point = (int)htData[(byte)HeroGamePointProperties.GamePoint];
        long lasttime = (long)htData[(byte)HeroGamePointProperties.LastTime];

        UTools.__LogInfo("GamePoint = " + point.ToString() + " : lasttime = " + lasttime.ToString());

        object[] _params = {point, lasttime };
        Game.Instance.AddNewEvent(GameETypes.Hero_GamePoint, _params);
    }

    /// <summary>
    /// A zero return leaves everything unchanged and queues no event. Any other value reactivates
    /// every type 2 copy configured for the given group and then queues UI_FUBEN.
    /// </summary>
    public void RevertHeroCopyInfo(int nReturn, int nGroupId)
    {
        if(nReturn == 0)
        {
            return;
        }

        foreach(KeyValuePair<int,CopyConfig> pair in CopyConfig.dic)
        {
            if(pair.Value.m_nCopyType == 2 && pair.Value.m_nGroupid == nGroupId)
            {
               // This assumes m_SingleCopyStatus holds an entry for each type 2 copy id in the
               // group.
               Hero.MyHero.myRoleData.m_SingleCopyStatus[pair.Value.m_nCopyID].m_bActive = true;
            }
        }

        Game.Instance.AddNewEvent(GameETypes.UI_FUBEN, null);
    }

    /// <summary>
    /// Each value in htData is a per-group table. All copies are first marked active, and each
    /// group's table then deactivates copies or updates counters. A single UI_FUBEN event follows
    /// once every group has been processed.
    /// </summary>
    public void UpdateHeroCopyInfo(Hashtable htData)
    {
        if(htData == null)
        {
            return;
        }

        // Resetting every copy to active first means a copy stays inactive only if a group table
        // in this reply names it again.
        foreach(CopyStatus copyStatus in Hero.MyHero.myRoleData.m_SingleCopyStatus.Values)
        {
            copyStatus.m_bActive = true;
        }

        foreach (System.Collections.DictionaryEntry pair in htData)
        {
            Hashtable hash = (Hashtable)pair.Value;
            // Absent LeftTimes or GroupID fields default to 0 through the null-coalescing
            // operator. A missing key yields null from the Photon Hashtable, which would otherwise
            // fail to unbox.
            int nLeftTime = (int)(hash[(byte)UpdateCopyGroupEnterNum.LeftTimes] ?? 0);
            int nGroupId = (int)(hash[(byte)UpdateCopyGroupEnterNum.GroupID] ?? 0);

            // An empty group table carries no copy ids. In that case type 2 and type 7 copies are
            // marked active, and the group's reset count is updated only if the group is already
            // tracked; an empty table gives group 0 and 0 left times from the defaults above.
            if (hash.Count == 0)
            {
                if(Hero.MyHero.myRoleData != null)
                {
                    foreach(KeyValuePair<int, CopyStatus> copyStatus in Hero.MyHero.myRoleData.m_SingleCopyStatus)
                    {
                        CopyConfig config = null;
                        int nCopyId = copyStatus.Value.m_nCopyID;
                        if(CopyConfig.dic.TryGetValue(nCopyId,out config))
                        {
                            if(config.m_nCopyType == 2 || config.m_nCopyType == 7)
                            {
                                copyStatus.Value.m_bActive = true;
                            }
                        }
                    }
                }

                if (CopyManager.MyCopyManager.m_ResetEliteTime.ContainsKey(nGroupId))
                    CopyManager.MyCopyManager.m_ResetEliteTime[nGroupId] = nLeftTime;
            }
            else
            {
                // The bound is the table's total count, so keys from StartCopyID to Count - 1 are
                // read. This lines up with the copy ids only when the other fields use keys below
                // StartCopyID and the copy id keys are contiguous.
                for (byte copyId = (byte)UpdateCopyGroupEnterNum.StartCopyID; copyId < hash.Count; copyId++)
                {
                    int nCopyID = (int)hash[copyId];
                    if (CopyConfig.dic.ContainsKey(nCopyID))
                    {
                        if (CopyConfig.dic[nCopyID].m_nCopyType == 2)
                        {
                            // For type 2 copies, the group's left count is updated or inserted,
                            // and that copy is marked inactive.
                            if (CopyManager.MyCopyManager.m_ResetEliteTime.ContainsKey(nGroupId))
                                CopyManager.MyCopyManager.m_ResetEliteTime[nGroupId] = nLeftTime;
                            else
                                CopyManager.MyCopyManager.m_ResetEliteTime.Add(nGroupId, nLeftTime);

                            Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyID].m_bActive = false;
                        }
                        else if(CopyConfig.dic[nCopyID].m_nCopyType == 5)
                        {
                            // For type 5, the key after the copy id holds the enter count. The
                            // pre-increment consumes that key, so the loop does not read it as a
                            // copy id.
                            int nEnterTime = (int)hash[++copyId];
                            foreach(int copyId2 in Hero.MyHero.myRoleData.m_SingleCopyStatus.Keys)
                            {
                                if(Hero.MyHero.myRoleData.m_SingleCopyStatus[copyId2].m_nGroupID == nGroupId)
                                {
                                    Hero.MyHero.myRoleData.m_SingleCopyStatus[copyId2].m_nEnterTime = nEnterTime;
                                    Hero.MyHero.myRoleData.m_SingleCopyStatus[copyId2].m_nBuyTime = nLeftTime;
                                    // Refresh runs once for each copy in the group, not once per
                                    // reply.
                                    HotchpotchManager.MyHotchpotchManager.Refresh();
                                }
                            }
                           
                            // Ends this group's copy loop, so ids after a type 5 entry in the same
                            // table are not read.
                            break;
                        }
                        else if(CopyConfig.dic[nCopyID].m_nCopyType == 7)
                        {
                            Hero.MyHero.myRoleData.m_SingleCopyStatus[nCopyID].m_bActive = false;
                        }
                    }

                    // Every id in the range is logged, including ids that have no configuration.
                    UTools.__LogInfo("======== hero copy id " + nCopyID.ToString());
                }
            }
        }

         Game.Instance.AddNewEvent(GameETypes.UI_FUBEN,null);
    }

    /// <summary>
    /// A null table is ignored. Otherwise it sets the hero's game point and queues GamePoint_CanGet
    /// with the last time in both branches. When MailIsGot is true it also shows an hour-dependent
    /// tip, and finally it stores the last time on the role data.
    /// </summary>
    public void UpdateDayGamePoint(Hashtable htData)
    {
        if (htData == null)
        {
            return;
        }

        bool IsGetGamePoint = (bool)htData[(byte)DayGamePointProperties.MailIsGot];
        int lasttime = (int)htData[(byte)DayGamePointProperties.LastTime];
        int point = (int)htData[(byte)DayGamePointProperties.GamePoint];

        Hero.MyHero.AttrData.SetHeroGamePoint(point);

        if (IsGetGamePoint)
        {
            object[] _params = { lasttime };
            Game.Instance.AddNewEvent(GameETypes.GamePoint_CanGet, _params);

            // The hour comes from LocalTimeAdjustment's Now, not directly from DateTime.Now.
            DateTime date = LocalTimeAdjustment.Localtimeadjustment.Now;
            // Hours 12 to 18 show the box and close the hourglass, and hours from 19 show the
            // second tip. Hours before 12 show neither.
            if (date.Hour >= 12 && date.Hour < 19)
            {
                MessageBox.Show("tip", "DayGPTip1", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP, 6);
                if(Instance.onShaLou != null)
                {
                    // onShaLou is called with false only in the afternoon branch, and only when a
                    // handler is attached.
                    Instance.onShaLou(false);
                }
            }
            else if (date.Hour >= 19)
            {
                object[] param = { "DayGPTip2"};
                Game.Instance.AddNewEvent(GameETypes.UI_OnMessageBox, param);
            }
        }
        else
        {
            object[] _params = { lasttime };
            Game.Instance.AddNewEvent(GameETypes.GamePoint_CanGet, _params);
        }

        // Stored after the events are queued and whichever branch ran.
        Hero.MyHero.myRoleData.nDayPointtime = lasttime;
    }
    #region 通用系统维护
    /// <summary>
    /// Every non-null reply shows the SystemMaintenance box and then queues Leave_Copy, whatever
    /// the title type; the TitleType key must still be a boxed byte.
    /// </summary>
    public void SystemMaintenance(Hashtable htdata)
    {
        if (htdata == null)
        {
            return;
        }

        byte byOpType = (byte)htdata[(byte)SystemMaintenanceProperty.TitleType];
        object[] param = { "SystemMaintenance", null, true };
        Game.Instance.AddNewEvent(GameETypes.UI_OnMessageBox, param);
        Game.Instance.AddNewEvent(GameETypes.Leave_Copy, null);
    }
    #endregion
    #region 每日报名回调函数
    /// <summary>
    /// CopyID is read before Result is checked, so it must be present on failure as well.
    /// </summary>
    public void SignUpReturn(Hashtable htdata)
    {
        if (htdata == null)
        {
            return;
        }

        bool bResult = (bool)htdata[(byte)DailypkProperties.Return];
        int nCopyID = (int)htdata[(byte)DailypkProperties.CopyID];
        if (bResult)
        {
            // The apply start is stamped with Unity's Time.time. TeamMatchStop resets it to 0.
            CopyManager.MyCopyManager.m_bStartApplyTime = Time.time;
            object[] _p = { nCopyID };
            Game.Instance.AddNewEvent(GameETypes.Muti_copy_teamSignOk, _p);
            object[] param3 = { "SignUpSccess", null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param3);
        }
        else
        {
            // Failure clears the sign-up state before the failure text is shown.
            CopyManager.MyCopyManager.ClearSignUp();
            object[] param3 = { "SignUpFail", null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param3);
        }

        // onShaLou(false) runs after either outcome, when a handler is attached.
        if (Instance.onShaLou != null)
        {
            Instance.onShaLou(false);
        }
    }

    /// <summary>
    /// Forwards the result and revive count with revive_event. The revive count must arrive as a
    /// byte, because unboxing it as an int would fail.
    /// </summary>
    public void CopyRevive(Hashtable htdata)
    {
        if (htdata == null)
        {
            return;
        }

        bool bResult = (bool)htdata[(byte)CopyReviveProperties.Result];
        byte nReviveTime = (byte)htdata[(byte)CopyReviveProperties.ReviveTime];
        object[] _params = { bResult, nReviveTime };
        Game.Instance.AddNewEvent(GameETypes.revive_event, _params);
    }

    /// <summary>
    /// The copy id is read only on success. Failure shows CreateMutiGameFailAll.
    /// </summary>
    public void MutiCopy_CreateRoomReturn(Hashtable htdata)
    {
        if (htdata == null)
        {
            return;
        }

        bool bResult = (bool)htdata[(byte)MutiCopyProperties.Result];
        if (bResult)
        {
            int nCopyID = (int)htdata[(byte)MutiCopyProperties.CopyID];
            object[] param2 = { nCopyID };
            Game.Instance.AddNewEvent(GameETypes.Muti_copy_CreateMultiGame, param2);
        }
        else
        {
            object[] param2 = { "CreateMutiGameFailAll", null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param2);
        }
    }

    /// <summary>
    /// The table's contents are not read, but a null table still makes the handler do nothing.
    /// Otherwise it clears the applying flag, the ready id and the apply start time, then queues
    /// the SignUpStop text followed by Muti_copy_Create_team.
    /// </summary>
    public void TeamMatchStop(Hashtable htdata)
    {
        if (htdata == null)
        {
            return;
        }

        CopyManager.MyCopyManager.m_bIsApplying = false;
        CopyManager.MyCopyManager.m_nMultiGameReadyID = 0;
        CopyManager.MyCopyManager.m_bStartApplyTime = 0;
        object[] param = { "SignUpStop", null, true };
        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
        Game.Instance.AddNewEvent(GameETypes.Muti_copy_Create_team, null);
    }
    #endregion
    #region 组队匹配回调函数
    /// <summary>
    /// Results 1 and 2 return early, 1 with the NotEnoughGP text and 2 silently, and neither
    /// reaches the onShaLou call at the end. Any other result updates the match ids, forwards the
    /// team list and picks one follow-up event from the leader id and match status.
    /// </summary>
    public void UpdateMatchInfo(Hashtable htdata)
    {
        if (htdata == null)
        {
            return;
        }

        byte byReson = (byte)htdata[(byte)matchReplyProperties.MatchReslut];
        if (byReson == 1)
        {
            object[] param = { "NotEnoughGP", null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
            return;
        }
        else if (byReson == 2)
        {
            return;
        }

        long nLeaderID = (long)htdata[(byte)matchReplyProperties.LeaderID];
        // The status is unboxed as a byte first, then converted to MatchStatus.
        MatchStatus playerMatchStatus = (MatchStatus)(byte)htdata[(byte)matchReplyProperties.PlayerMatchStatus];
        int nCopyID = (int)htdata[(byte)matchReplyProperties.CopyID];
        CopyManager.MyCopyManager.m_nMultiGameCopyID = nCopyID;
        // Ids at or above 8388608 are stored as the leader id and smaller ones as the ready id;
        // the other field keeps its old value.
        if (nLeaderID >= 8388608L)
        {
            CopyManager.MyCopyManager.m_nMultiGameLeaderID = nLeaderID;
        }
        else
        {
            CopyManager.MyCopyManager.m_nMultiGameReadyID = nLeaderID;
        }
        ExitGames.Client.Photon.Hashtable htList = (ExitGames.Client.Photon.Hashtable)htdata[(byte)matchReplyProperties.TeamList];

        object[] _params = { htList };
        // The team list is forwarded before any of the status branches run.
        Game.Instance.AddNewEvent(GameETypes.match_event_update, _params);

        // The branches are tested in order. For example, an id below the threshold with status
        // Waiting queues Muti_copy_Show_Copy. The same Waiting status with an id at or above the
        // threshold falls through to the last branch and queues Muti_copy_Create_team.
        if (nLeaderID < 8388608L && ((int)playerMatchStatus == 0 || playerMatchStatus == MatchStatus.MatchStatus_Waiting || playerMatchStatus == MatchStatus.MatchStatus_BeAskInfo))
        {
            Game.Instance.AddNewEvent(GameETypes.Muti_copy_Show_Copy, null);
        }
        else if(playerMatchStatus == MatchStatus.MatchStatus_Match || playerMatchStatus == MatchStatus.MatchStatus_MatchReady)
        {
            Game.Instance.AddNewEvent(GameETypes.Muti_copy_update, null);
        }
        else
        {
            if (nLeaderID >= 8388608L)
            {
                if (playerMatchStatus == MatchStatus.MatchStatus_InRoom || playerMatchStatus == MatchStatus.MatchStatus_Waiting)
                {
                    Game.Instance.AddNewEvent(GameETypes.Muti_copy_Create_team, null);
                }
            }
        }

        if (this.onShaLou != null)
        {
            this.onShaLou(false);
        }
    }

    /// <summary>
    /// Any non-null table, whatever the type argument, shows the Notfoundplayer text.
    /// </summary>
    public void ShowErrorMessage(Hashtable htdata, byte type)
    {
        if (htdata == null)
        {
            return;
        }

        object[] param = { "Notfoundplayer", null, true };
        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
    }

    /// <summary>
    /// The Return key must be present as a bool. A detailed result byte is passed to
    /// ResolveMatchTeamError only when the Result key exists.
    /// </summary>
    public void MatchAccectpError(Hashtable list)
    {
        if (list == null)
        {
            return;
        }

        bool ret = (bool)list[(byte)MailManagerProperties.MATCH_AcceptMatch_Return];

        if (list.ContainsKey((byte)MailManagerProperties.MATCH_AcceptMatch_Result))
        {
            byte by = (byte)list[(byte)MailManagerProperties.MATCH_AcceptMatch_Result];
            ResolveMatchTeamError(by);
        }
    }

    /// <summary>
    /// Shows the openMultigame text, then calls CopyManager.Clean.
    /// </summary>
    public void MatchTimeOver()
    {
        object[] _ButtonParam = { "openMultigame", null, true };
        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, _ButtonParam);
        CopyManager.MyCopyManager.Clean();
    }
    #endregion
    #region 宝箱回调函数
    //接收到宝箱的各种信息
    public void ChestPiece(Hashtable htData)
    {

        if (htData == null)
        {
            return;
        }

        // Types 1 to 6 each go to their own handler; any other type is ignored. The handlers rely
        // on the null check here and do not repeat it.
        byte type = (byte)htData[(byte)ChestProperties.Type];
        switch (type)
        {
            case 1:
                Chest_OpenUi(htData);
                break;
            case 4:
                Chest_GetChest(htData);
                break;
            case 3:
                Chest_Combie(htData);
                break;
            case 5:
                Chest_AvoidWar(htData);
                break;
            case 2:
                Chest_RefreshTarget(htData);
                break;
            case 6:
                Chest_StopCooldown(htData);
                break;
        }
    }

    /// <summary>
    /// The avoid window is read only when Avoid is true. A false flag sets mbAvoidBattle to false
    /// but leaves AvoidTime and AvoidLastTime as they were.
    /// </summary>
    public void Chest_OpenUi(Hashtable htData)
    {
        int nRob = (int)htData[(byte)ChestProperties.RobTimes];
        byte nBuyRob = (byte)htData[(byte)ChestProperties.BuyTimes];
        bool bAvoid = (bool)htData[(byte)ChestProperties.Avoid];
        long nBeginTime = 0;
        int nLastTime = 0;
        if (bAvoid)
        {
            nBeginTime = (long)htData[(byte)ChestProperties.BeginTime];
            nLastTime = (int)htData[(byte)ChestProperties.LastTime];
            // The begin time is a long turned back into a DateTime with DateTime.FromBinary.
            ChestManager.MyChestManager.AvoidTime = DateTime.FromBinary(nBeginTime);
            ChestManager.MyChestManager.AvoidLastTime = nLastTime;
        }
        byte nBuyAvoid = (byte)htData[(byte)ChestProperties.AvoidTimes];

        int nVipLevel = Hero.MyHero.myRoleData.mVIPLevel;
        VIP vipdata;
        // Falls back to 10 when the hero's VIP level has no VIP entry.
        int nTotalRobTimes = 10;
        if (VIP.dic.TryGetValue(nVipLevel, out vipdata))
        {
            nTotalRobTimes = vipdata.ChestRobTime;
        }
        // Remaining robs are the total less the used count, clamped at 0. With a VIP limit of 12,
        // nRob 5 gives 7, and nRob 15 gives -3, which is clamped to 0.
        ChestManager.MyChestManager.m_nLeftRobTime = nTotalRobTimes - nRob;
        if (ChestManager.MyChestManager.m_nLeftRobTime < 0)
        {
            ChestManager.MyChestManager.m_nLeftRobTime = 0;
        }
        ChestManager.MyChestManager.m_nBuyRobTime = nBuyRob;
        ChestManager.MyChestManager.m_nBuyAvoidTime = nBuyAvoid;
        ChestManager.MyChestManager.mbAvoidBattle = bAvoid;
        //宝箱
        Hashtable htChestStatus = (Hashtable)htData[(byte)ChestProperties.ChestList];
        if (htChestStatus != null)
        {
            int nCount = htChestStatus.Count;
            // The counter runs from 1 to the count, and each chest is read from key i - 1 and
            // stored at slot i - 1. m_ChestStatus, CombineBeginTime and m_ChestPieces need a slot
            // for every chest in the list.
            for (byte i = 1; i <= nCount; i++)
            {
                Hashtable htStatus = (Hashtable)htChestStatus[(byte)(i - 1)];
                byte nChestStatus = (byte)htStatus[(byte)ChestProperties.ChestStatus];
                ChestManager.MyChestManager.m_ChestStatus[i - 1] = (ChestStatus)nChestStatus;
                int nRestPropertyStartIndex = 1;
                long nTemp = 0;
                // Status 1 puts a combine begin time at byte key 1, which moves the piece data to
                // start at key 2. Other statuses start it at key 1.
                if (nChestStatus == 1)
                {
                    nRestPropertyStartIndex = 2;
                    nTemp = (long)htStatus[(byte)1];
                    ChestManager.MyChestManager.CombineBeginTime[i - 1] = DateTime.FromBinary(nTemp);
                }
                int nPieceListLength = htStatus.Count;
                // The table's count includes the keys before the piece data. For example, status 1
                // with a count of 5 gives 3 pieces, from keys 2, 3 and 4.
                int nPieceLength = nPieceListLength - nRestPropertyStartIndex;
                byte[] bypiece = new byte[nPieceLength];
                byte byIndex = 0;
                // Piece bytes are read from the piece data start upward and written into the
                // chest's existing piece array in place.
                for (byte pieceIndex = (byte)nRestPropertyStartIndex; pieceIndex < nPieceListLength; pieceIndex++)
                {
                    bypiece[byIndex] = (byte)htStatus[pieceIndex];
                    ChestManager.MyChestManager.m_ChestPieces[i - 1][byIndex] = bypiece[byIndex];
                    byIndex++;
                }
            }
        }

        Game.Instance.AddNewEvent(GameETypes.Chest_OpenUI, null);

    }

    public void Chest_GetChest(Hashtable htData)
    {
        // The chest index and result are read from raw byte keys 1 and 3.
        byte index = (byte)htData[(byte)1];
        bool result = (bool)htData[(byte)3];
        Hashtable pieces = (Hashtable)htData[(byte)ChestProperties.ChestResult];
        if (pieces != null)
        {
            int length = pieces.Count;
            byte[] temp = new byte[length];
            // Piece bytes at keys 0 to length - 1 overwrite the start of that chest's existing
            // piece array, which must be at least that long. An absent pieces table leaves the
            // array unchanged but still queues the event.
            for (byte i = 0; i < length; i++)
            {
                temp[i] = (byte)pieces[i];
                ChestManager.MyChestManager.m_ChestPieces[index][i] = temp[i];
            }
        }
        object[] _params = { result, index };
        Game.Instance.AddNewEvent(GameETypes.Chest_GetChest, _params);
    }

    /// <summary>
    /// Forwards the combine result and chest index without changing any chest state.
    /// </summary>
    public void Chest_Combie(Hashtable htData)
    {
        bool result = (bool)htData[(byte)ChestProperties.Result];
        byte Index = (byte)htData[(byte)ChestProperties.ChestIndex];
        object[] _params = { result, Index };
        Game.Instance.AddNewEvent(GameETypes.Chest_Combine, _params);
    }

    public void Chest_AvoidWar(Hashtable htData)
    {
        bool bOldStatus = (bool)htData[(byte)ChestProperties.OldAvoidStatus];
        bool bNewStatus = (bool)htData[(byte)ChestProperties.NewAvoidStatus];
        byte nBuyAvoid = (byte)htData[(byte)ChestProperties.BuyTime];
        // All five fields are read before the branch, so BeginTime and LastTime must be present
        // even when the window is being cleared.
        long nTime = (long)htData[(byte)ChestProperties.BeginTime];
        int nLastAvoidTime = (int)htData[(byte)ChestProperties.LastTime];

        // A new on renews the avoid window, whatever the old state; old on and new off clears it.
        // Old off and new off leaves it off and only updates the buy count.
        if (bNewStatus)
        {

            ChestManager.MyChestManager.mbAvoidBattle = bNewStatus;
            ChestManager.MyChestManager.AvoidTime = DateTime.FromBinary(nTime);
            ChestManager.MyChestManager.AvoidLastTime = nLastAvoidTime;
        }
        else if (bOldStatus)
        {
            ChestManager.MyChestManager.mbAvoidBattle = false;
            ChestManager.MyChestManager.AvoidTime = null;
            ChestManager.MyChestManager.AvoidLastTime = 0;
        }

        // The buy count is updated in every case.
        ChestManager.MyChestManager.m_nBuyAvoidTime = nBuyAvoid;

        Game.Instance.AddNewEvent(GameETypes.Chest_Refresh, null);
    }

    /// <summary>
    /// Forwards the target table unchanged for the UI to read.
    /// </summary>
    public void Chest_RefreshTarget(Hashtable htData)
    {
        Hashtable htData2 = (Hashtable)htData[(byte)ChestProperties.Targets];
        object[] _params = { htData2 };
        Game.Instance.AddNewEvent(GameETypes.Chest_RefreshPlayer, _params);
    }

    /// <summary>
    /// The Tag key must be present as a byte. Only the host-win flag and the two byte counts are
    /// forwarded, in that order.
    /// </summary>
    public void ChestPkEnd(Hashtable htData)
    {
        if (htData == null)
        {
            return;
        }

        byte tag = (byte)htData[(byte)PkMessageProperty.Tag];
        bool result = (bool)htData[(byte)PkMessageProperty.HostWin];
        byte renum = (byte)htData[(byte)PkMessageProperty.ChestNum];
        byte itemnum = (byte)htData[(byte)PkMessageProperty.ItemNum];
        object[] _params1 = { result, renum, itemnum };
        Game.Instance.AddNewEvent(GameETypes.Chest_PKResult, _params1);
    }

    public void ChestGetItems(Hashtable htData)
    {
        if (htData == null)
        {
            return;
        }

        // The ids arrive as an int array. Each becomes a new item with a count of 1, at the same
        // position in ItemInChest, which needs room for every id.
        int[] ids = (int[])htData[(byte)PkMessageProperty.ItemID];
        int length = ids.Length;
        for (byte i = 0; i < length; ++i)
        {
            int itemid = ids[i];
            ChestManager.MyChestManager.ItemInChest[i] = InvGameItem.createNewItem(itemid, 1);
        }
        Game.Instance.AddNewEvent(GameETypes.Chest_GetItemInChest, null);
    }

    public void ChestGetReward(Hashtable htData)
    {
        if (htData == null)
        {
            return;
        }

        // The index is appended to GotItem, and then Chest_GetItem is queued.
        byte index = (byte)htData[(byte)PkMessageProperty.ItemIndex];
        ChestManager.MyChestManager.GotItem.Add(index);
        Game.Instance.AddNewEvent(GameETypes.Chest_GetItem, null);
    }

    /// <summary>
    /// Success resets that chest to Chest_Normal and queues a refresh. Failure changes nothing and
    /// queues no event.
    /// </summary>
    public void Chest_StopCooldown(Hashtable htData)
    {
        bool result = (bool)htData[(byte)ChestProperties.Result];
        byte index = (byte)htData[(byte)ChestProperties.ChestIndex];
        if (result)
        {
            ChestManager.MyChestManager.m_ChestStatus[index] = ChestStatus.Chest_Normal;
            Game.Instance.AddNewEvent(GameETypes.Chest_Refresh, null);
        }
    }
    #endregion

    #region 邮件回调函数
    public void MessageBoxOperate(Hashtable htData)
    {

        if (htData == null)
        {
            return;
        }

        // Type 1 forwards the mail list, and type 3 forwards the reward result with the mail id.
        // Type 2 reads the Time field as a bool and queues nothing; other types are ignored.
        byte type = (byte)htData[(byte)MailManagerProperties.Type];
        switch (type)
        {
            case 1:
                ShowMessages(htData);
                break;
            case 3:
                bool retResult = (bool)htData[(byte)MailManagerProperties.Result];
                int n = (int)htData[(byte)MailManagerProperties.MailID];
                object[] _params = { retResult,n };
                Game.Instance.AddNewEvent(GameETypes.Mail_getward, _params);
                break;
            case 2:
                bool bRetResult = (bool)htData[(byte)MailManagerProperties.Time];
                break;
        }
    }


    public void ShowMessages(Hashtable htData)
    {
        // When the reply has no mail list, no event is queued.
        Hashtable htdata = (Hashtable)htData[(byte)MailManagerProperties.MailList];
        if (htdata == null)
        {
            return;
        }

        object[] _params1 = { htdata };
        Game.Instance.AddNewEvent(GameETypes.Mail_NewMail, _params1);
    }
    #endregion
    #region 获取灵魂石的回调
    public void CatchSoulStoneReturn(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }

        // Only return values 0 and 1 call onShaLou(false) and queue SOUL_AUTOCATCH. Other values
        // leave everything as it is.
        byte returnValueType = (byte)ht[(byte)CatchProperty.ReturnValue];
        if (returnValueType == 0 || returnValueType == 1)
        {
            if (Instance.onShaLou != null)
            {
                Instance.onShaLou(false);
            }
            Game.Instance.AddNewEvent(GameETypes.SOUL_AUTOCATCH, null);
        }
    }
    #endregion

    #region 客户端消息上报逻辑
    /// <summary>
    /// 向服务器发送消息
    /// </summary>
    /// <param name="strCon"></param>
    public void ClientMessageCommit(String strCon)
    {
        if(strCon == null || strCon.Length == 0)
        {
            return;
        }

        // Messages are deduplicated by string hash for the life of this instance. A repeated
        // message is dropped, and so is a different message whose hash collides with one already
        // sent.
        int nHashCode = strCon.GetHashCode();
        if(this.mErrorList.ContainsKey(nHashCode))
        {
            return;
        }

        // The entry is recorded before sending, and the hash is taken before the system and mac
        // fields are appended, so the same text is sent only once.
        this.mErrorList.Add(nHashCode, strCon);
        strCon = string.Format("{0} ;system={1};mac={2}", strCon, Game.strOp, Game.strUID);

        String url = LoginInfo.Instance.Get("ClientMessage");

        WWWForm form = new WWWForm();
        form.AddField("server", Game.Instance.GameServerIP);
        form.AddField("info", strCon);
        // Constructing the WWW starts the POST. The method returns at once and does not read the
        // response.
        WWW www = new WWW(url, form);
    }

    /// <summary>
    /// The message must be 10 to 150 characters inclusive. A null or 9-character message returns
    /// false and nothing is posted.
    /// </summary>
    public bool UserMessageCommit(String strCon)
    {
        String url = LoginInfo.Instance.Get("UserCommit");
        if (strCon == null || strCon.Length > 150 || strCon.Length < 10)
        {
            return false;
        }

        WWWForm form = new WWWForm();
        form.AddField("user", Hero.MyHero.myRoleData.RoleName);
        form.AddField("userinfo", Hero.MyHero.myRoleData.RoleID.ToString());
        form.AddField("server", Game.Instance.GameServerID);
        form.AddField("info", strCon);

        WWW www = new WWW(url, form);

        // A true result means only that the request was started, not that the server accepted it.
        return true;
    }

    #endregion
}

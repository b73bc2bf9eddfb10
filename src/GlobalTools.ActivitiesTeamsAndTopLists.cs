/*
 * Handles server replies that arrive as Photon hashtables, covering dynamic activities, equipment
 * attribute refreshes, normal multiplayer team events, assistant counts, activity copies, common
 * UI notices and top lists. Each handler reads values under fixed keys and casts them to the types
 * it expects, so a reply whose key holds a different type fails the cast. The values are written
 * into singleton managers such as ActivityManager, CopyManager and ListManager before a Game event
 * is raised or a manager callback is invoked, so listeners read state that is already updated.
 * Many handlers finish with onShaLou(false), which clears the busy indicator after the reply is
 * processed.
 */
using System;
using System.Collections;
using System.Security.Policy;
using ExitGames.Client.Photon;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public partial class GlobalTools
{
    /// <summary>
    /// 更新活动
    /// </summary>
    /// <param name="ht"></param>
    public void UpdateDynamicActiveInfo(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        // ht[0] holds one Hashtable per activity, and its keys are not used. ht[1] is the server
        // open time as a DateTime binary value, and it is the base for every day-offset activity
        // below.
        Hashtable hActivePlayerCount = (Hashtable)ht[(byte)0];
        long lOpenServerTime = (long)ht[(byte)1];

        // The visible list is rebuilt on every update, and entry 0 of m_ActivitiesAll is placed
        // first whatever the server sends. m_ActivitiesAll keeps its objects; only their fields
        // are overwritten below.
        ActivityManager.MyActivityManager.m_Activities.Clear();
        ActivityManager.MyActivityManager.m_Activities.Add(ActivityManager.MyActivityManager.m_ActivitiesAll[0]);

        foreach (DictionaryEntry ob in hActivePlayerCount)
        {
            Hashtable ht3 = (Hashtable)ob.Value;
            // A null entry ends the whole method, so the entries after it are not processed and
            // Activity_OpenUI is not raised.
            if (ht3 == null)
            {
                return;
            }

            // Each entry carries the activity id under key 0, one tracked value under key 1 and an
            // array of reward statuses under key 2.
            int nActiveID = (int)ht3[(byte)0];
            int nTempValue = (int)ht3[(byte)1];
            int[] nStatus = (int[])ht3[(byte)2];

            if (ActivityManager.MyActivityManager.m_ActivitiesAll.ContainsKey(nActiveID))
            {
                // Activity 1040 stores the whole array as its lottery counts, reassigned on each
                // pass. Other activities map status i onto gift slot i. An index beyond m_GetGift
                // throws; the exception is caught and logged, and the loop moves on to the next
                // index.
                for (int i = 0; i < nStatus.Length; i++)
                {
                    try
                    {
                        if (nActiveID == 1040)
                            ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].LotteryCount = nStatus;
                        else
                            ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_GetGift[i] = (GiftStatus)nStatus[i];
                    }
                    catch
                    {
                        UTools.__LogInfo("----------" + nActiveID.ToString() + " dfsdf " + i.ToString());
                    }
                }
                ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_TempValue[0] = nTempValue;
                // Time type 0 makes the dates relative to the server open day. The config fields
                // are strings parsed here, and a failed parse leaves nTemp at 0.
                // ActivityConfig.dic must hold an entry for every id found in m_ActivitiesAll.
                if (ActivityConfig.dic[nActiveID].nTimeType == 0)
                {
                    int nTemp = 0;
                    // Begin is the open time plus (starttime - 1) days, so a starttime of 1 begins
                    // on the open day itself and a starttime of "3" begins two days after it.
                    ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_BeginTime = DateTime.FromBinary(lOpenServerTime);
                    int.TryParse(ActivityConfig.dic[nActiveID].starttime, out nTemp);
                    ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_BeginTime =
                        ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_BeginTime.Value.AddDays(nTemp - 1);

                    // End is begin plus (continuetime + 1) days, minus one second. For example, a
                    // continuetime of "5" ends one second before begin + 6 days.
                    int.TryParse(ActivityConfig.dic[nActiveID].continuetime, out nTemp);
                    ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_EndTime =
                        ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_BeginTime.Value.AddDays(nTemp + 1);
                    ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_EndTime =
                        ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_EndTime.Value.AddSeconds(-1);

                    // The pull-off time uses the same formula with nStaticTime, and it is also
                    // counted from begin rather than from the open time.
                    int.TryParse(ActivityConfig.dic[nActiveID].nStaticTime, out nTemp);
                    ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_PullOffTime =
                        ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_BeginTime.Value.AddDays(nTemp + 1);
                    ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_PullOffTime =
                        ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_PullOffTime.Value.AddSeconds(-1);
                }

                // Ids 999, 1000 and 1001 switch on features in other managers and then continue,
                // so they never enter the visible activity list. Their statuses and tracked value
                // are still stored above.
                if (nActiveID == 999)
                {
                    // For 999, the tracked value is taken as the current treasure level.
                    ExchangeManager.MyExchangeManager.m_nTreasureLevel = nTempValue;
                    ExchangeManager.MyExchangeManager.m_bTreasureGodOpen = true;
                    Game.Instance.AddNewEvent(GameETypes.TreasureGod_GetStatus, null);
                    continue;
                }

                if (nActiveID == 1000)
                {
                    GiftManager.MyGiftManager.bGemGift = true;
                    // Bits are only ORed in here and never cleared. Status 0 sets 0x01 and status
                    // 1 sets 0x02, so this id needs at least two statuses.
                    if (nStatus[0] == 1)
                        GiftManager.MyGiftManager.GemGift |= 0x01;
                    if (nStatus[1] == 1)
                        GiftManager.MyGiftManager.GemGift |= 0x02;
                    Game.Instance.AddNewEvent(GameETypes.GemGift_Enable, null);
                    continue;
                }

                if (nActiveID == 1001)
                {
                    GambleManager.MyGambleManager.m_bOpen = true;
                    Game.Instance.AddNewEvent(GameETypes.Gamble_Enable, null);
                    continue;
                }

                // Only ids known in m_ActivitiesAll reach the list; unknown ids are skipped
                // without any log.
                ActivityManager.MyActivityManager.m_Activities.Add(ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID]);
            }
        }
        Game.Instance.AddNewEvent(GameETypes.Activity_OpenUI, null);
    }
    /// <summary>
    /// 完成兑换
    /// </summary>
    /// <param name="ht"></param>
    public void DynamicActiveRewardReturn(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        // Keys 1, 2 and 5 are read for both reply shapes. Key 3 holds an int array when key 6 is
        // present and a single int when it is absent.
        int nActiveID = (int)ht[(byte)1];
        int nIndex = (int)ht[(byte)2];
        int nTempValue = (int)ht[(byte)5];
        if (ht.ContainsKey((byte)6))
        {
            // In the bulk form, the first nIndex statuses are copied, stopping at the length of
            // m_GetGift. For example, nIndex 4 with three gift slots copies three statuses.
            int[] nValueArr = (int[])ht[(byte)3];
            if (ActivityManager.MyActivityManager.m_ActivitiesAll.ContainsKey(nActiveID))
            {
                for (int i = 0; i < nIndex; i++)
                {
                    if (i >= ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_GetGift.Length)
                        break;
                    ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_GetGift[i] = (GiftStatus)nValueArr[i];
                }
                ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_TempValue[0] = nTempValue;
            }
        }
        else
        {
            int nValue = (int)ht[(byte)3];
            // For 999, nIndex is reused as the new treasure level and nValue as the draw result.
            // The method returns here, so Activity_RefreshActivity is not raised.
            if (nActiveID == 999)
            {
                ExchangeManager.MyExchangeManager.m_nTreasureLevel = nIndex;
                ExchangeManager.MyExchangeManager.m_nTreasurResult = nValue;
                Game.Instance.AddNewEvent(GameETypes.TreasureGod_GetResult, null);
                return;
            }
            // For 1000, the busy indicator is hidden and GemGift is adjusted from the slot index
            // and the new status. It then falls through to the shared status update below instead
            // of returning.
            if (nActiveID == 1000)
            {
                if (onShaLou != null) onShaLou(false);

                if (nIndex == 0)
                {
                    if (nValue == 1)
                        GiftManager.MyGiftManager.GemGift = 0x01;
                    else if (nValue == 2)
                        GiftManager.MyGiftManager.GemGift &= 0x02;
                }
                else if (nIndex == 1)
                {
                    if (nValue == 1)
                        GiftManager.MyGiftManager.GemGift = 0x02;
                    else if (nValue == 2)
                        GiftManager.MyGiftManager.GemGift = 0x00;
                }
            }
            // nIndex must be a valid slot of m_GetGift for any known activity, because this write
            // is not bounds-checked.
            if (ActivityManager.MyActivityManager.m_ActivitiesAll.ContainsKey(nActiveID))
            {
                ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_GetGift[nIndex] = (GiftStatus)nValue;
                ActivityManager.MyActivityManager.m_ActivitiesAll[nActiveID].m_TempValue[0] = nTempValue;
            }
        }
        // The activity id is passed along so listeners can refresh just that activity.
        object[] objs = new object[] { nActiveID };
        Game.Instance.AddNewEvent(GameETypes.Activity_RefreshActivity, objs);
    }
    /// <summary>
    /// 刷新装备返回
    /// </summary>
    /// <param name="ht"></param>
    public void RefreshEquipReturn(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        // Type 0 delivers newly rolled extra attributes, type 1 delivers per-attribute deltas held
        // as temporary attributes, and type 2 sets the refresh button state.
        byte type = (byte)ht[0];
        if (type == 0)
        {
            Hashtable htAttr = (Hashtable)ht[1];

            // Both the committed and the temporary lists are emptied, so the new roll replaces
            // every attribute and no earlier temporary result remains.
            RefreshManager.MyRefreshManager.EquipToRefresh.m_ExAttr.Clear();
            if (RefreshManager.MyRefreshManager.EquipToRefresh.m_TempExAttr.Count > 0)
            {
                RefreshManager.MyRefreshManager.EquipToRefresh.m_TempExAttr.Clear();
            }
            // Values arrive in triples keyed from 1: attribute type, value and quality. i advances
            // three times per pass, so a Count of 6 reads keys 1 to 6, builds two attributes and
            // stops when i reaches 7.
            for (byte i = 1; i <= htAttr.Count;)
            {
                ExtraAttr vAttr = new ExtraAttr();
                vAttr.m_Index = (ItemAddAttr)(int)htAttr[i++];
                vAttr.m_Attr = (int)htAttr[i++];
                vAttr.m_nQuality = (int)htAttr[i++];
                // The item level comes from the ItemCreate row chosen by the base item's
                // CreateRule, and it is the same for every attribute.
                vAttr.m_nItemLv = ItemCreate.dic[(int)RefreshManager.MyRefreshManager.EquipToRefresh.baseItem.CreateRule].Level1;
                RefreshManager.MyRefreshManager.EquipToRefresh.m_ExAttr.Add(vAttr);
            }

            if (RefreshManager.MyRefreshManager.OnRefreshAttrResult != null)
            {
                RefreshManager.MyRefreshManager.OnRefreshAttrResult();
            }
        }
        else if (type == 1)
        {
            // Delta i is added to committed attribute i, so 100 with a delta of 15 gives a
            // temporary 115. Deltas beyond the m_ExAttr count are ignored, and m_ExAttr itself is
            // not changed.
            int[] htAttr = (int[])ht[1];
            byte BaoJiRates = (byte)htAttr[3];

            RefreshManager.MyRefreshManager.EquipToRefresh.m_TempExAttr.Clear();
            for (byte i = 0; i < htAttr.Length; i++)
            {
                if (i >= RefreshManager.MyRefreshManager.EquipToRefresh.m_ExAttr.Count)
                    break;
                ExtraAttr vAttra = new ExtraAttr();
                vAttra.m_Index = RefreshManager.MyRefreshManager.EquipToRefresh.m_ExAttr[i].m_Index;
                vAttra.m_Attr = (RefreshManager.MyRefreshManager.EquipToRefresh.m_ExAttr[i].m_Attr + htAttr[i]);
                vAttra.m_nQuality = RefreshManager.MyRefreshManager.EquipToRefresh.m_ExAttr[i].m_nQuality;
                vAttra.m_nItemLv = RefreshManager.MyRefreshManager.EquipToRefresh.m_ExAttr[i].m_nItemLv;
                RefreshManager.MyRefreshManager.EquipToRefresh.m_TempExAttr.Add(vAttra);
            }
            if (RefreshManager.MyRefreshManager.OnRefreshAttrResult != null)
            {
                RefreshManager.MyRefreshManager.OnRefreshAttrResult();
            }
        }
        else if (type == 2)
        {
            byte OpenType = (byte)ht[1];

            RefreshManager.MyRefreshManager.RefreshButtonOpen = 2;

            if (RefreshManager.MyRefreshManager.OnUpdateRefreshButton != null)
            {
                RefreshManager.MyRefreshManager.OnUpdateRefreshButton();
            }
        }
        // This runs for every type, including unknown ones, so hero stats are recomputed and the
        // busy indicator is hidden after any reply.
        Hero.MyHero.UpdateAttrData();

        if (onShaLou != null) onShaLou(false);
    }    
    /// <summary>
    /// 保存刷新装备返回
    /// </summary>
    /// <param name="ht"></param>
    public void SaveRefreshEquipReturn(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        // Only a true result raises the event that keeps the temporary attributes. A false result
        // only hides the busy indicator.
        bool result = (bool)ht[0];
        if (result)
        {
            Game.Instance.AddNewEvent(GameETypes.RefreshEQ_KeepTempAttr, null);
        }

        if (onShaLou != null) onShaLou(false);
    }
   
    /// <summary>
    /// Handles replies to team operations: ht[1] is the operation and ht[2] the error code, where 0
    /// means success and nothing further is done.
    /// </summary>
    public void DoNormalMutiCopy_Return(Hashtable ht)
    {
        try
        {
            byte nOperation = (byte)ht[(byte)1];
            byte error = (byte)ht[(byte)2];

            if (error != 0)
            {
                // Only operations 2 and 3 surface their errors to the player. Nonzero errors for
                // other operations are dropped here.
                if (nOperation == 2 || nOperation == 3)
                {
                    ResolveMatchTeamError(error);
                }
                return;
            }
        }
        catch (Exception e)
        {
            // A missing or mistyped field ends up here and is only logged.
            UTools.__LogInfo("DoNormalMutiCopy =" + e.Message);
        }
        finally
        {
        }
    }
    /// <summary>
    /// 之前已经进入等待，或者已有组队
    /// 不在主城
    /// 没有投队伍，或者队伍已经开始了
    /// 次数不足，不能挑战
    /// 目标拒绝
    /// 目标不在线
    /// 其他错误
    /// 队伍人数已满
    /// </summary>
    /// <param name="errorCode"></param>
    public void ResolveMatchTeamError(byte errorCode)
    {
        object[] obj = null;
        // Every code becomes a text key sent with UI_ONFONTEFFECT as {key, null, true}. Team full,
        // not in main city, no team or already started, other errors and unknown codes also clear
        // copy state through Clean(). The remaining codes leave the team state untouched.
        switch (errorCode)
        {
            case (byte)ENUMRECOMMENDRESULT.ENUMRECOMMENDRESULT_TEAMISFULL:
                obj = new object[] { "teamisfull", null, true };
                CopyManager.MyCopyManager.Clean();
                break;
            case (byte)ENUMRECOMMENDRESULT.ENUMRECOMMENDRESULT_INTEAMORINSIGN:
                obj = new object[] { "InTeamOrInSign", null, true };
                break;
            case (byte)ENUMRECOMMENDRESULT.ENUMRECOMMENDRESULT_NOINMAINCITY:
                obj = new object[] { "NoInMainCity", null, true };
                CopyManager.MyCopyManager.Clean();
                break;
            case (byte)ENUMRECOMMENDRESULT.ENUMRECOMMENDRESULT_NOTEAMORSTART:
                obj = new object[] { "NoTeamOrStart", null, true };
                CopyManager.MyCopyManager.Clean();
                break;
            case (byte)ENUMRECOMMENDRESULT.ENUMRECOMMENDRESULT_NOTENOUGHTIMES:
                obj = new object[] { "NotEnoughTimes", null, true };
                break;
            case (byte)ENUMRECOMMENDRESULT.ENUMRECOMMENDRESULT_TARGETOFFLINE:
                obj = new object[] { "TargetOffLine", null, true };
                break;
            case (byte)ENUMRECOMMENDRESULT.ENUMRECOMMENDRESULT_TARGETREFUSE:
                obj = new object[] { "TargetRefuse", null, true };
                break;
            case (byte)ENUMRECOMMENDRESULT.ENUMRECOMMENDRESULT_OTHERERROR:
                obj = new object[] { "MultiOtherError", null, true };
                CopyManager.MyCopyManager.Clean();
                break;
            // Unknown codes are treated exactly like the other-error case.
            default:
                obj = new object[] { "MultiOtherError", null, true };
                CopyManager.MyCopyManager.Clean();
                break;
        }
        Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, obj);
    }

    #region 与服务器规则交互——组队逻辑Start
    /// <summary>
    /// 普通组队副本专用
    /// </summary>
    /// <param name="ht"></param>
    public void DoNormalMutiCopy(Hashtable ht)
    {
        try
        {
            // ht[1] selects the handler, and each handler reads its own fields from key 2 upward.
            // Unlisted operations are ignored, and an exception thrown inside a handler is logged
            // as an error instead of propagating.
            byte nOperation = (byte)ht[(byte)1];
            switch (nOperation)
            {
                // 受邀入队
                case (byte)OperationCmd.Operation_NormalMutiCopy_LetInTeam:
                    Normal_LetInTeamReturn(ht);
                    break;
                // 解散队伍
                case (byte)OperationCmd.Operation_NormalMutiCopy_ReleaseTeam:
                    Normal_ReleaseTeamReturn(ht);
                    break;
                // 离开队伍
                case (byte)OperationCmd.Operation_NormalMutiCopy_QuitTeam:
                    Normal_QuitTeamReturn(ht);
                    break;
                // 进入队伍
                case (byte)OperationCmd.Operation_NormalMutiCopy_EnterTeam:
                    Normal_EnterTeamReturn(ht);
                    break;
                // 获取队伍信息
                case (byte)OperationCmd.Operation_NormalMutiCopy_GetTeamInfo:
                    Normal_GetTeamInfoReturn(ht);
                    break;
                // 创建队伍
                case (byte)OperationCmd.Operation_NormalMutiCopy_CreateTeamOK:
                    Normal_CreateTeamOK(ht);
                    break;
            }
        }
        catch (Exception e)
        {
            UTools.__LogError("DoNormalMutiCopy =" + e.Message);
        }
        finally
        {
        }
    }

    public void Normal_CreateTeamOK(Hashtable ht)
    {
        // The reply carries only the copy id, which is forwarded to the create-game listeners.
        int nCopyID = (int)ht[(byte)2];
        object[] objs = new object[1] { nCopyID };
        Game.Instance.AddNewEvent(GameETypes.Muti_copy_CreateMultiGame, objs);
    }

    public void Normal_LetInTeamReturn(Hashtable ht)
    {
        int nCopyID = (int)ht[(byte)2];
        string nLeaderName = (string)ht[(byte)3];
        long nLeaderID = (long)ht[(byte)4];
        // The invitation is shown only while m_bRejectInvite is true, the network is up and the
        // copy's type is 3 or 6. Both types send the same payload {leader name, copy id, leader
        // id}, and any other case drops the invitation here. CopyConfig.dic must contain nCopyID.
        if (CopyManager.m_bRejectInvite)
        {
            if (Game.Instance.NetWorkOk())
            {
                if (CopyConfig.dic[nCopyID].m_nCopyType == 3)
                {
                    object[] objs = new object[] { nLeaderName, nCopyID, nLeaderID };
                    Game.Instance.AddNewEvent(GameETypes.Muti_copy_Receive_Invitation, objs);
                }
                else if (CopyConfig.dic[nCopyID].m_nCopyType == 6)
                {
                    object[] objs = new object[] { nLeaderName, nCopyID, nLeaderID };
                    Game.Instance.AddNewEvent(GameETypes.Muti_copy_Receive_Invitation, objs);
                }
            }
        }
    }

    public void Normal_QuitTeamReturn(Hashtable ht)
    {
        long nLeaderID = (long)ht[(byte)2];
        long nOwnerID = (long)ht[(byte)3];
        string nLeaderName = (string)ht[(byte)4];
        // When the leaver is this hero, every team field is reset and the team UI is closed, the
        // same as a release. Otherwise only the first entry with that role id is removed.
        if (nOwnerID == Hero.MyHero.myRoleData.RoleID)
        {
            CopyManager.MyCopyManager.m_nMultiGameCopyID = 0;
            CopyManager.MyCopyManager.m_nMultiGameLeaderID = 0;
            CopyManager.MyCopyManager.m_nMultiGameReadyID = 0;
            CopyManager.MyCopyManager.m_MultiPlayerList.Clear();
            Game.Instance.AddNewEvent(GameETypes.Muti_copy_closeTeam, null);
            return;
        }
        for (int i = 0; i < CopyManager.MyCopyManager.m_MultiPlayerList.Count; i++)
        {
            if (CopyManager.MyCopyManager.m_MultiPlayerList[i].m_nRoleID == nOwnerID)
            {
                CopyManager.MyCopyManager.m_MultiPlayerList.RemoveAt(i);
                break;
            }
        }
        Game.Instance.AddNewEvent(GameETypes.Muti_copy_updateteaminfo, null);
    }

    public void Normal_ReleaseTeamReturn(Hashtable ht)
    {
        // The payload is not read. Any release wipes the copy id, the leader, the ready marker and
        // the member list.
        CopyManager.MyCopyManager.m_nMultiGameCopyID = 0;
        CopyManager.MyCopyManager.m_nMultiGameLeaderID = 0;
        CopyManager.MyCopyManager.m_nMultiGameReadyID = 0;
        CopyManager.MyCopyManager.m_MultiPlayerList.Clear();
        Game.Instance.AddNewEvent(GameETypes.Muti_copy_closeTeam, null);
    }

    public void Normal_EnterTeamReturn(Hashtable ht)
    {
        long nRoleID = (long)ht[(byte)2];
        string RoleName = (string)ht[(byte)3];
        int nLevel = (int)ht[(byte)4];
        int nPower = (int)ht[(byte)5];
        int nRoleType = (int)ht[(byte)6];
        // The list is capped at three. A join that arrives while three members are already held is
        // ignored, and no update event is raised.
        if (CopyManager.MyCopyManager.m_MultiPlayerList.Count < 3)
        {
            MultiPlayerInfo multiPlayerInfo = new MultiPlayerInfo();
            multiPlayerInfo.m_nLevel = nPower;
            multiPlayerInfo.m_nRoleID = nRoleID;
            multiPlayerInfo.m_Name = RoleName;
            multiPlayerInfo.m_nRoleType = nRoleType;
            // A member added by a join starts idle, while members loaded from team info start
            // ready.
            multiPlayerInfo.m_Status = MultipleStatus.MultipleStatus_Idle;
            CopyManager.MyCopyManager.m_MultiPlayerList.Add(multiPlayerInfo);
            Game.Instance.AddNewEvent(GameETypes.Muti_copy_updateteaminfo, null);
        }
    }

    public void Normal_GetTeamInfoReturn(Hashtable ht)
    {
        Hashtable ht2 = (Hashtable)ht[(byte)2];
        if (ht2 == null)
        {
            return;
        }

        // The list is rebuilt from keys 1 to Count - 1. With keys 0 to 3, members come from keys
        // 1, 2 and 3, and key 0 is not read as a member.
        int nLength = ht2.Count;
        CopyManager.MyCopyManager.m_MultiPlayerList.Clear();
        for (byte i = 1; i < nLength; i++)
        {
            Hashtable memberData_Info = (Hashtable)ht2[i];
            long nMemberID = (long)memberData_Info[(byte)2];
            string nMemberName = (string)memberData_Info[(byte)3];
            int force = (int)memberData_Info[(byte)4];
            int nLevel = (int)memberData_Info[(byte)5];
            int nRoleType = (int)memberData_Info[(byte)6];

            MultiPlayerInfo multiPlayerInfo = new MultiPlayerInfo();
            multiPlayerInfo.m_nLevel = nLevel;
            multiPlayerInfo.m_nRoleID = nMemberID;
            multiPlayerInfo.m_Name = nMemberName;
            multiPlayerInfo.m_nRoleType = nRoleType;
            multiPlayerInfo.m_Status = MultipleStatus.MultipleStatus_Ready;
            CopyManager.MyCopyManager.m_MultiPlayerList.Add(multiPlayerInfo);
        }
        Game.Instance.AddNewEvent(GameETypes.Muti_copy_OnJoinMultiGame, null);
    }
    #endregion

    public void UpdateActiveCountInfo(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }      
        int active = (int)ht[(byte)1];
        int count = (int)ht[(byte)2];
        // Adds count to the tally for that action type first, so the gift re-evaluation that
        // follows sees the new total.
        AssistantManager.MyAssistantManager.AddAssistantNum((AssistActionType)active, count);
        AssistantManager.MyAssistantManager.UpdateAssistantGift();
    }

    public void UpdateActCopyInfo(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }

        Hashtable htList = (Hashtable)ht[(byte)0];
        byte bRandomCompleted = (byte)ht[(byte)1];
        int nRandomID = (int)ht[(byte)2];

        // The keys must be ints and the values bytes. A value of 0 marks the copy active, and any
        // higher value marks it inactive.
        foreach (int id in htList.Keys)
        {
            UTools.__LogInfo(htList[id]);
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(id))
            {
                Hero.MyHero.myRoleData.m_SingleCopyStatus[id].m_bActive = ((byte)htList[id] < 1 ? true : false);
            }
            else
            {
                // A copy not yet known is created with levels {0, -1, -1} before its active flag
                // is set.
                Hero.MyHero.myRoleData.m_SingleCopyStatus.Add(id, new CopyStatus()
                {
                    m_nCopyID = id,
                    m_nCopyLevel = new int[3] { (byte)0, -1, -1 },
                });

                Hero.MyHero.myRoleData.m_SingleCopyStatus[id].m_bActive = ((byte)htList[id] < 1 ? true : false);
            }
        }
        // Any value of 1 or more counts as completed.
        CopyManager.MyCopyManager.m_nRandomCompleted = bRandomCompleted >= 1 ? true : false;
        CopyManager.MyCopyManager.m_nRandomCopyID = nRandomID;

        Game.Instance.AddNewEvent(GameETypes.RandomCopy_Refresh, null);
    }

    public void UpdateCommonUIInfo(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }

        byte type = (byte)ht[(byte)0];
        Hashtable htTemp = null;

        switch (type)
        {
            case (byte)OperationCmd.OPERATION_REWARDSTATS_TOTALPAY:
                int nPrice = (int)ht[(byte)1];
                Hashtable htRewards = (Hashtable)ht[(byte)2];
                int nFirstPayStatus = (int)ht[(byte)3];

                PayGiftManager.MyPayGiftManager.m_nTotalPayment = nPrice;
                // Reward statuses are keyed by byte from 0 and written to the matching slots of
                // m_Status, so Count must not exceed the length of m_Status.
                for (byte i = 0; i < htRewards.Count; i++)
                {
                    PayGiftManager.MyPayGiftManager.m_Status[i] = (GiftStatus)(int)htRewards[i];
                }
                PayGiftManager.MyPayGiftManager.m_FirstPayState = (GiftStatus)nFirstPayStatus;
                Game.Instance.AddNewEvent(GameETypes.PayGift_OnUpdateTotalPayGift, null);
                Game.Instance.AddNewEvent(GameETypes.PayGift_OnUpdateFirstPayGift, null);
                break;
            case (byte)OperationCmd.OPERATION_TREASURINFO:
                htTemp = (Hashtable)ht[(byte)1];
                // The treasure list is rebuilt from int keys 0 to Count - 1, and each entry is a
                // {name, gem} pair.
                ExchangeManager.MyExchangeManager.m_Info.Clear();
                for (int i = 0; i < htTemp.Count; i++)
                {
                    Hashtable tht = (Hashtable)htTemp[i];
                    TreasurePlayerInfo temp = new TreasurePlayerInfo();
                    temp.m_Name = (string)tht[0];
                    temp.m_Gem = (int)tht[1];
                    ExchangeManager.MyExchangeManager.m_Info.Add(temp);
                }
                Game.Instance.AddNewEvent(GameETypes.TreasureGod_GetPlayerInfo, null);
                break;
            case (byte)OperationCmd.OPERATION_DEMONSQUARE_NOTICE:
                htTemp = (Hashtable)ht[(byte)1];
                int nLeftTime = (int)htTemp[(byte)0];
                int nRecoverTime = (int)htTemp[(byte)1];
                CopyManager.MyCopyManager.m_nDSTime = nLeftTime;
                // The recovery moment is stored as an absolute time on the adjusted clock, so 90
                // means 90 seconds after the reply arrives.
                CopyManager.MyCopyManager.m_DSRecoverTime = LocalTimeAdjustment.Localtimeadjustment.Now.AddSeconds(nRecoverTime);
                if (CopyManager.MyCopyManager.onRefreshDemonCopy != null)
                {
                    CopyManager.MyCopyManager.onRefreshDemonCopy();
                }
                break;
            case (byte)OperationCmd.OPERATION_NOTIC_DIGGINGPLAYER:
                htTemp = (Hashtable)ht[(byte)1];
                // Every slot is cleared first, so names from an earlier list do not linger.
                for (int i = 0; i < ActivityManager.MyActivityManager.playerName.Length; i++)
                {
                    ActivityManager.MyActivityManager.playerName[i] = null;
                }
                int lenArray = ActivityManager.MyActivityManager.playerName.Length;
                foreach (DictionaryEntry item in htTemp)
                {
                    // Keys are 1-based slots, so key 1 fills slot 0. Key 0 and keys past the array
                    // length are dropped.
                    int index = (byte)item.Key;
                    string nPlayerName = (string)item.Value;
                    index = index - 1;
                    if (index >= 0 && index < lenArray)
                        ActivityManager.MyActivityManager.playerName[index] = nPlayerName;
                }
                if (ActivityManager.MyActivityManager.onOpenPlayerListUI != null)
                    ActivityManager.MyActivityManager.onOpenPlayerListUI();
                break;
            case (byte)OperationCmd.OPERATION_NOTIC_PLATFORMSHARE:
                htTemp = (Hashtable)ht[(byte)1];
                UpdatePlatformReward(htTemp);
                break;
            default:
                break;
        }
        // The busy indicator is hidden for every type, including unknown ones.
        if (onShaLou != null) onShaLou(false);
    }

    public void UpdatePlatformReward(Hashtable msglist)
    {
        // Byte i becomes platform gift status i. A null array leaves the statuses unchanged, but
        // the busy indicator is still hidden and the refresh callback still fires.
        byte[] point = (byte[])msglist[(byte)0];
        if (point != null)
        {
            for (int i = 0; i < point.Length; i++)
            {
                GiftManager.MyGiftManager.m_PlatformGiftStatus[i] = (GiftStatus)point[i];
            }
        }
        if (onShaLou != null) onShaLou(false);
        if (GiftManager.MyGiftManager.OnRefreshPlatformGift != null)
            GiftManager.MyGiftManager.OnRefreshPlatformGift();
    }

    public void ReturnTopList(Hashtable htData)
    {
        byte type = (byte)htData[(byte)0];
        Hashtable htTemp = (Hashtable)htData[(byte)1];

        // The list is cleared before dispatch, so holy grail, arena and unknown types leave it
        // empty when TopList_GetPlayer is raised.
        ListManager.MyListManager.m_PlayerInfo.Clear();
        switch (type)
        {
            case (byte)OperationCmd.OPERATION_TOPLIST_LEVEL:
                ShowTop_Level(htTemp);
                break;
            case (byte)OperationCmd.OPERATION_TOPLIST_PKVALUE:
                ShowTop_Pk(htTemp);
                break;
            case (byte)OperationCmd.OPERATION_TOPLIST_POWERLEVEL:
                ShowTop_Pow(htTemp);
                break;
            case (byte)OperationCmd.OPERATION_TOPLIST_PHYSTRENGTH:
                ShowTop_Shilian(htTemp);
                break;
            case (byte)OperationCmd.OPERATION_TOPLIST_HOLYGRAIL:
                break;
            case (byte)OperationCmd.OPERATION_TOPLIST_ARENA:
                break;
            // The count reply and the holy grail champion reply raise their own events and return
            // early, skipping TopList_GetPlayer.
            case (byte)OperationCmd.OPERATION_TOPLIST_COUNT:
                ShowRankType_Count(htTemp);
                Game.Instance.AddNewEvent(GameETypes.TopList_OpenUI, null);
                if (onShaLou != null) onShaLou(false);
                return;
            case (byte)OperationCmd.OPERATION_TOPLIST_TOWER:
                ShowTop_Tower(htTemp);
                break;
            case (byte)OperationCmd.OPERATION_TOPLIST_WORLDBOSS:
                ShowTop_WorldBoss(htTemp);
                break;
            case (byte)OperationCmd.OPERATION_TOPLIST_PETRANK:
                ShowTop_PetRank(htTemp);
                break;
            case (byte)OperationCmd.OPERATION_TOPLIST_HOLYGRAIL_MANINFO:
                GetTop1(htTemp);
                Game.Instance.AddNewEvent(GameETypes.GetTop1Name, null);
                if (onShaLou != null) onShaLou(false);
                return;
        }

        Game.Instance.AddNewEvent(GameETypes.TopList_GetPlayer, null);
        if (onShaLou != null) onShaLou(false);
    }

    private void GetTop1(Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        // Keys 0 to 2 and 5 to 8 are read, and keys 3 and 4 are not used here. A null table
        // returns before SetHolyGrail is called.
        long nRoleId = (long)ht[(byte)0];
        string nRoleName = (string)ht[(byte)1];
        int nlastTime = (int)ht[(byte)2];
        Hashtable htEquips = (Hashtable)ht[(byte)5];
        Hashtable htJewels = (Hashtable)ht[(byte)6];
        int nHpMax = (int)ht[(byte)7];
        int nPow = (int)ht[(byte)8];
        ListManager.MyListManager.SetHolyGrail(nRoleId, nRoleName, nlastTime, htEquips, htJewels, nHpMax, nPow);
    }

    private void ShowTop_Level(Hashtable ht)
    {
        int nCount = ht.Count;
        // Keys 0 and 1 hold this player's rank and the page, and rows start at key 2. With fewer
        // than three entries, no rows are read and the stored rank and page stay unchanged.
        if (nCount < 3) return;
        byte bRank = (byte)ht[(byte)0];
        byte bPage = (byte)ht[(byte)1];

        ListManager.MyListManager.m_nSelfRank = bRank;
        ListManager.MyListManager.m_ListPage = bPage;
        ListManager.MyListManager.m_PlayerInfo.Clear();
        // With a Count of 5, rows are read from keys 2, 3 and 4. Row layout: 0 id, 1 role type, 2
        // ranked value, 3 name, 4 position.
        for (byte i = 2; i < nCount; i++)
        {
            Hashtable htPlayerInfo = (Hashtable)ht[i];
            long nId = (long)htPlayerInfo[(byte)0];
            byte RoleType = (byte)htPlayerInfo[(byte)1];
            int param = (int)htPlayerInfo[(byte)2];
            string name = (string)htPlayerInfo[(byte)3];
            int index = (int)htPlayerInfo[(byte)4];
            ListPlayerInfo playerInfo = new ListPlayerInfo();
            playerInfo.m_nRoleID = nId;
            playerInfo.m_RoleType = RoleType;
            playerInfo.m_nParam = param;
            playerInfo.m_nIndex = index;
            playerInfo.m_RoleName = name;
            ListManager.MyListManager.m_PlayerInfo.Add(playerInfo);
        }
    }

    private void ShowTop_Pk(Hashtable ht)
    {
        int nCount = ht.Count;
        if (nCount < 3) return;
        byte bRank = (byte)ht[(byte)0];
        byte bPage = (byte)ht[(byte)1];
        // The rank is shifted down by one, so 5 becomes 4 and 255 stays 255. A rank of 0 wraps to
        // 255 under default unchecked byte arithmetic.
        if (bRank != 255) bRank--;

        ListManager.MyListManager.m_nSelfRank = bRank;
        ListManager.MyListManager.m_ListPage = bPage;
        ListManager.MyListManager.m_PlayerInfo.Clear();
        for (byte i = 2; i < nCount; i++)
        {
            Hashtable htPlayerInfo = (Hashtable)ht[i];
            long nId = (long)htPlayerInfo[(byte)0];
            // The row layout differs from the level list: the name is at key 1 and the role type
            // at key 3.
            byte RoleType = (byte)htPlayerInfo[(byte)3];
            int param = (int)htPlayerInfo[(byte)2];
            string name = (string)htPlayerInfo[(byte)1];
            int index = (int)htPlayerInfo[(byte)4];
            ListPlayerInfo playerInfo = new ListPlayerInfo();
            playerInfo.m_nRoleID = nId;
            playerInfo.m_RoleType = RoleType;
            playerInfo.m_nParam = param;
            playerInfo.m_nIndex = index;
            playerInfo.m_RoleName = name;
            ListManager.MyListManager.m_PlayerInfo.Add(playerInfo);
        }
    }

    private void ShowTop_Pow(Hashtable ht)
    {
        int nCount = ht.Count;
        if (nCount < 3) return;
        // Uses the same layout and rules as the level list, and the rank is stored without
        // shifting.
        byte bRank = (byte)ht[(byte)0];
        byte bPage = (byte)ht[(byte)1];

        ListManager.MyListManager.m_nSelfRank = bRank;
        ListManager.MyListManager.m_ListPage = bPage;
        ListManager.MyListManager.m_PlayerInfo.Clear();
        for (byte i = 2; i < nCount; i++)
        {
            Hashtable htPlayerInfo = (Hashtable)ht[i];
            long nId = (long)htPlayerInfo[(byte)0];
            byte RoleType = (byte)htPlayerInfo[(byte)1];
            int param = (int)htPlayerInfo[(byte)2];
            string name = (string)htPlayerInfo[(byte)3];
            int index = (int)htPlayerInfo[(byte)4];
            ListPlayerInfo playerInfo = new ListPlayerInfo();
            playerInfo.m_nRoleID = nId;
            playerInfo.m_RoleType = RoleType;
            playerInfo.m_nParam = param;
            playerInfo.m_nIndex = index;
            playerInfo.m_RoleName = name;
            ListManager.MyListManager.m_PlayerInfo.Add(playerInfo);
        }
    }
}

/*
 * Builds and sends the game client's requests to the server. Each public method packs its
 * arguments under protocol keys and hands them off, and the class keeps almost no state of its
 * own. Most methods fill a RaiseEventData keyed by OpCode and OpParam values, set its sendGroup to
 * MasterClient and pass it to EventDataQueue.Instance.EnRaiseData. The guild, Angell,
 * skill-resource, sidekick and server-time methods instead build a Dictionary<byte, object> and
 * call OpCustom on the peer from Game.Instance.GetPeer(). Many requests share one opcode and
 * differ only by a sub-type value in the payload. Chat keeps static state between calls so it can
 * refuse a repeated message within 60 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Lite;
using Lite.Guild;
using Lite.Angell;

/// <summary>
/// Callers reach the object through Instance. The chat throttle lives in static fields, so every
/// NetLogic object shares it, while the effect table and the drop-position buffer belong to each
/// object.
/// </summary>
public class NetLogic
{
    /// <summary>
    /// Backing field for Instance. It is public and static, so any code may read it or replace it
    /// directly, and it stays null until Instance or CreateInstance is first called.
    /// </summary>
    public static NetLogic mInstance;

    /// <summary>
    /// Effects keyed by an integer id. In this class only DeleteNetEffect touches it, and only to
    /// remove one entry; nothing here adds entries, and the field is public.
    /// </summary>
    public Dictionary<int, NetEffectObj> m_EffectSelf = new Dictionary<int, NetEffectObj>();

    int m_nIndex;
    /// <summary>
    /// Time of the last accepted non-publish Chat message, taken from LocalTimeAdjustment. It is
    /// static, so the 60-second repeat window covers all NetLogic objects. It stays null until the
    /// first chat that passes the level and empty-content checks.
    /// </summary>
    static System.DateTime? nLastTimes;
    /// <summary>
    /// Text of the last accepted non-publish chat message, which Chat compares with the next one to
    /// spot a repeat. Because it starts empty and Chat rejects empty content before the comparison,
    /// the first message can never count as a repeat.
    /// </summary>
    static string oldstr = string.Empty;

    float[] m_tmp = new float[5];
    /// <summary>
    /// Three-slot buffer that AskDropItem refills on every call and adds to the outgoing request.
    /// The same array object is used by every drop request from this instance.
    /// </summary>
    float[] pos = new float[3];

    /// <summary>
    /// Lazy accessor: every read goes through CreateInstance, so the first read creates the object
    /// and later reads return that same object.
    /// </summary>
    public static NetLogic Instance
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }
    /// <summary>
    /// Creates the shared object only while mInstance is null. Repeated calls never replace an
    /// existing instance; they return without doing anything.
    /// </summary>
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new NetLogic();
        }
    }
    /// <summary>
    /// Removes one effect by id. An id that is not in m_EffectSelf returns at once without any
    /// change, so a second call for the same id has no effect.
    /// </summary>
    public void DeleteNetEffect(int id)
    {
        if (!m_EffectSelf.ContainsKey(id))
            return;
        if (Game.Instance.m_GameMode == GameMode.MODE_NET)
        {
        }

        m_EffectSelf.Remove(id);
    }

    /// <summary>
    /// 捡取点击物品
    /// </summary>
    /// <param name="getType"></param>
    /// <param name="itemId"></param>
    public void Net_GetItem(byte getType, int itemId)
    {
        // Asks to pick up a dropped item: getType goes under GetDropItem_type and itemId under
        // GetDropItem_itemidx. The constructor receives ReceiverGroup.Others, but the next line
        // overwrites sendGroup with MasterClient. Nearly every RaiseEventData sender below follows
        // this same pattern.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetDropItem, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.GetDropItem_type, getType);
        Data.HashData.Add(OpParam.GetDropItem_itemidx, itemId);
        EventDataQueue.Instance.EnRaiseData(Data);
        // The log line is written right after the request is handed to the queue, before any reply
        // can have arrived, so it records the attempt and not its outcome.
        UTools.__LogInfo("Net_GetItem =" + itemId.ToString());
    }

    //宠物丹使用相关
    public void UsePetItem(int nParam, string name)
    {
        // Pet item use goes out on the general Raise_Use_Item opcode. UseItemEvent.Pet in
        // UseItem_type separates it from other kinds of item use, and nParam and the name string
        // are its arguments.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_Use_Item, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.UseItem_type, (byte)UseItemEvent.Pet);
        Data.HashData.Add(OpParam.UseItem_param, nParam);
        // The name string travels under UseItem_paramid. CostMoneyAndOther fills that same key
        // with an integer acId, so the type of the value under this key depends on UseItem_type.
        Data.HashData.Add(OpParam.UseItem_paramid, name);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    /// <summary>
    /// General spend request on Raise_Use_Item, with the caller supplying UseItem_type. type and
    /// nParam are always sent, and nParam defaults to 0. The other three arguments are optional and
    /// use markers for "absent": -1 for nparam2 and acId, and null for htList.
    /// </summary>
    public void CostMoneyAndOther(byte type, int nParam = 0, int nparam2 = -1, Hashtable htList = null, int acId = -1)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_Use_Item, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.UseItem_type, type);
        Data.HashData.Add(OpParam.UseItem_param, nParam);
        // An nparam2 of -1 leaves UseItem_param2 out instead of sending -1. As a result, a real
        // value of -1 cannot be carried in this slot.
        if (nparam2 != -1)
        {
            Data.HashData.Add(OpParam.UseItem_param2, nparam2);
        }
        // A null htList leaves Item_LIst out of the payload. An empty table that is not null is
        // still added and sent.
        if (null != htList)
        {
            Data.HashData.Add(OpParam.Item_LIst, htList);
        }

        // acId is added under UseItem_paramid only when it is not -1. Example:
        // CostMoneyAndOther(3, 10) sends type 3 and param 10 and nothing more, while
        // CostMoneyAndOther(3, 10, 5, null, 7) also adds param2 5 and paramid 7.
        if (acId != -1)
        {
            Data.HashData.Add(OpParam.UseItem_paramid, acId);
        }

        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //获取物品属性信息
    public void GetItemPropertyInfo(int nGuid, byte type)
    {
        // Asks for an item's property details by the item's unique id. The type byte selects which
        // kind of information is wanted and is passed through unchanged.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetItemValueInfo, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.GetItemValueInfo_itemuid, nGuid);
        Data.HashData.Add(OpParam.GetItemValueInfo_param, type);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void SoulStonePosChange(int npos, int itemGuid, bool equip = true)
    {
        // Puts a stone into module position npos, or takes it out. equip defaults to true, so a
        // call that leaves it out equips the stone; pass false to remove it.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ByStoneChape, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.Raise_ByStoneChape_equip, equip);
        Data.HashData.Add(OpParam.Raise_ByStoneChape_modulepos, npos);
        Data.HashData.Add(OpParam.Raise_ByStoneChape_itemguid, itemGuid);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void SoulStonesCombine(int itemGuid1, int[] itemGuid2)
    {
        // The int array itemGuid2 is added whole under Raise_Bystone_Combine_ZhouDizhiUid, and the
        // single itemGuid1 goes under Raise_Bystone_Combine_ZhuBoshiUid. The receiver reads values
        // by key, so the order of these Add calls does not matter even though the parameters come
        // in the opposite order.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_Bystone_Combine, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.Raise_Bystone_Combine_ZhouDizhiUid, itemGuid2);
        Data.HashData.Add(OpParam.Raise_Bystone_Combine_ZhuBoshiUid, itemGuid1);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void EquipSealItem(int nPos, int ItemGuid, bool bEquip = true)
    {
        // Same shape as SoulStonePosChange but on Raise_ZhuangbeiZhuling: an equip-or-remove flag
        // (default equip), a position and an item uid.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ZhuangbeiZhuling, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.Raise_ZhuangbeiZhuling_equip, bEquip);
        Data.HashData.Add(OpParam.Raise_ZhuangbeiZhuling_pos, nPos);
        Data.HashData.Add(OpParam.Raise_ZhuangbeiZhuling_uid, ItemGuid);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 聊天
    /// </summary>
    /// <param name="channel">聊天种类</param>
    /// <param name="con">聊天内容</param>
    /// <param name="exCon">扩展内容</param>
    public void Chat(byte channel, string con, string exCon = "", string exCon2 = "", string target = null, bool publish = false)
    {
        // A call with publish set skips every check below and leaves oldstr and nLastTimes
        // unchanged. A published message is therefore never throttled and never becomes the text
        // that later messages are compared with.
        if (!publish)
        {
            // Current-channel chat needs role level 20 or higher. Below 20 the levelChatTip box is
            // shown and nothing is sent. If myRoleData is null the level test is skipped and the
            // message continues through the checks.
            if (channel == (byte)TalkEvent.Current && null != Hero.MyHero.myRoleData && Hero.MyHero.myRoleData.Level < 20)
            {
                MessageBox.Show("tip", "levelChatTip", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP, 6);
                return;
            }

            // Only null, the empty string and exactly one space are rejected here; longer
            // whitespace such as two spaces gets through. These early returns happen before any
            // throttle state is touched.
            if (null == con || con == " " || string.Empty == con)
            {
                return;
            }

            // The first accepted call seeds the timer with the adjusted local clock. This
            // guarantees nLastTimes holds a value when the repeat comparison below reads it.
            if (null == nLastTimes)
            {
                nLastTimes = LocalTimeAdjustment.Localtimeadjustment.Now;
            }

            // Repeat guard. It compares only with the immediately previous accepted message, using
            // string.Compare, which is culture-sensitive and returns 0 on a match. Sending two
            // texts in turns, such as a, b, a, is therefore never blocked.
            if (string.Compare(con, oldstr) == 0)
            {
                if (null != nLastTimes)
                {
                    System.TimeSpan startDate = LocalTimeAdjustment.Localtimeadjustment.Now - nLastTimes.Value;
                    // A repeat within 60 seconds of the last accepted send is refused with the
                    // sameChatTip box. Example: "hi" at 0 s is sent; "hi" again at 30 s is refused
                    // and the timer stays at 0 s; "hi" at 70 s passes because 70 is not below 60,
                    // and the timer moves to 70 s. Refused attempts do not restart the wait.
                    if (startDate.TotalSeconds < 60)
                    {
                        MessageBox.Show("tip", "sameChatTip", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP, 6);
                        return;
                    }
                    else
                    {
                        nLastTimes = LocalTimeAdjustment.Localtimeadjustment.Now;
                    }
                }
                else
                {
                    nLastTimes = LocalTimeAdjustment.Localtimeadjustment.Now;
                }
            }
            else
            {
                // A message different from the previous one is always allowed, and it restarts the
                // 60-second window from now.
                nLastTimes = LocalTimeAdjustment.Localtimeadjustment.Now;
            }

            // The text is recorded only after every check has passed, so a refused or empty
            // message never becomes the comparison text.
            oldstr = con;
        }

        // Unlike the other senders in this class, Chat sets sendGroup to ReceiverGroup.All instead
        // of MasterClient. Both extra content strings are always included, and they default to
        // empty strings.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_Talk, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.All;
        Data.HashData.Add(OpParam.Talk_ChannelType, channel);
        Data.HashData.Add(OpParam.Talk_Content, con);
        Data.HashData.Add(OpParam.Talk_exContent, exCon);
        Data.HashData.Add(OpParam.Talk_exContent2, exCon2);
        // A null target leaves Talk_ReceiverName out of the payload. Any non-null name, even an
        // empty one, is added.
        if (target != null)
        {
            Data.HashData.Add(OpParam.Talk_ReceiverName, target);
        }
        EventDataQueue.Instance.EnRaiseData(Data);
    }



    /// <summary>
    /// 获取聊天装备信息
    /// </summary>
    /// <param name="nRoleID"></param>
    /// <param name="ItemUID"></param>
    public void GetLinkItemInfo(long nRoleID, int ItemUID)
    {
        // Asks for an item linked in chat, identified by the owning role's long id together with
        // the item uid.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_LinkItem, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.Raise_LinkItem_roleid, nRoleID);
        Data.HashData.Add(OpParam.Raise_LinkItem_itemuid, ItemUID);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    public void AskDropItem(int DropID, int MonsterType, Vector3 position)
    {
        // The object initializer sets sendGroup to MasterClient at construction. The result is the
        // same as the separate assignment used by the senders above.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_DropItem, ReceiverGroup.Others) { sendGroup = ReceiverGroup.MasterClient };
        Data.HashData.Add(OpParam.DropItem_Dropid, DropID);
        Data.HashData.Add(OpParam.Dropitem_Monstertype, MonsterType);
        // Coordinates are stored in the order x, z, y. For example, Vector3 (3, 1, 7) becomes pos
        // [3, 7, 1], so the two ground-plane values come first and the height comes last.
        pos[0] = position.x;
        pos[1] = position.z;
        pos[2] = position.y;
        // The shared pos field itself is added to the payload, not a freshly made array. The next
        // AskDropItem call writes over the same three slots.
        Data.HashData.Add(OpParam.DropItem_Droppositoin, pos);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    public void AskHongOn(bool state)
    {
        // Sends a single on-or-off flag under HongMingState_State, with nothing else in the
        // payload.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_HongMingState, ReceiverGroup.Others) { sendGroup = ReceiverGroup.MasterClient };
        Data.HashData.Add(OpParam.HongMingState_State, state);
        EventDataQueue.Instance.EnRaiseData(Data);
    }



    #region 装备更换
    /// <summary>
    /// Equip or unequip request. equip defaults to false, so a call that leaves it out unequips;
    /// the flag is turned into ChangeEquipWay.Equip or UnEquip. showFashion is sent with every
    /// request, whether or not it changed.
    /// </summary>
    public void ChangeEquip(int nslot, int itemUID, bool equip = false, bool showFashion = false)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ChangeEquip, ReceiverGroup.Others) { sendGroup = ReceiverGroup.MasterClient };
        byte tequip = equip == true ? (byte)ChangeEquipWay.Equip : (byte)ChangeEquipWay.UnEquip;
        Data.HashData.Add(OpParam.ChangeEquip_EquipType, tequip);
        Data.HashData.Add(OpParam.ChangeEquip_ItemUid, itemUID);
        Data.HashData.Add(OpParam.ChangeEquip_ChangeShowFashion, showFashion);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void ChangeShowFashion(bool showFashion)
    {
        // Uses the same Raise_ChangeEquip opcode as ChangeEquip, but with
        // ChangeEquipWay.ShowFashion. It carries no item uid, only the fashion flag.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ChangeEquip, ReceiverGroup.Others) { sendGroup = ReceiverGroup.MasterClient };
        Data.HashData.Add(OpParam.ChangeEquip_EquipType, (byte)ChangeEquipWay.ShowFashion);
        Data.HashData.Add(OpParam.ChangeEquip_ChangeShowFashion, showFashion);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    #endregion
    #region 玩家好友相关

    /// <summary>
    /// 好友操作
    /// </summary>
    /// <param name="name"></param>
    /// <param name="nType"></param>
    /// <param name="MesType"></param>
    public void FriendOperate(string name, byte MesType, byte nType)
    {
        // Here the opcode is not fixed: the caller's MesType goes into the constructor. nType then
        // selects the friend operation within that message, and name identifies the other player.
        RaiseEventData Data = new RaiseEventData(MesType, ReceiverGroup.Others) { sendGroup = ReceiverGroup.MasterClient };
        Data.HashData.Add(OpParam.FriendOpertae, nType);
        Data.HashData.Add(OpParam.FriendName, name);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 获得其他玩家信息
    /// </summary>
    /// <param name="name"></param>
    public void AskOtherPeopleInfo(string name)
    {
        // Looks a player up by name, using the same FriendName key that FriendOperate uses.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_AskOtherPeopleInfo, ReceiverGroup.Others) { sendGroup = ReceiverGroup.MasterClient };
        Data.HashData.Add(OpParam.FriendName, name);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    //副本扫荡接口

    public void UpdateCopyInfoStatus(int nCopyId, int nLevel, int nStar)
    {
        // Reports progress in a copy: nLevel goes under the difficulty key and nStar under the
        // star key, next to the copy id.
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_CopyUpdateStatus, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.CopyUpdateStatus_copyid, nCopyId);
        rd.HashData.Add(OpParam.CopyUpdateStatus_difficult, nLevel);
        rd.HashData.Add(OpParam.CopyUpdateStatus_star, nStar);
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    public void CopyCleanOut(int nCopyID, byte nType, bool bQuick = false)
    {
        // nType is the clean-out option byte. bQuick defaults to false and is always sent under
        // CopyCleanOut_isallchoice.
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_CopyCleanOut, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.CopyCleanOut_copyid, nCopyID);
        rd.HashData.Add(OpParam.CopyCleanOut_option, nType);
        rd.HashData.Add(OpParam.CopyCleanOut_isallchoice, bQuick);
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    public void SubmitMission(int nMisID, int nMisStatus)
    {
        // Sends a mission id together with the status number the caller supplies for it.
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_TaskSubmit, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.TaskSubmit_missionid, nMisID);
        rd.HashData.Add(OpParam.TaskSubmit_missionstatus, nMisStatus);
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    // 加入组队
    public void MatchSingUp(int nCopyId, long[] ids, long nTeamMasterId = -1)
    {
        // nTeamMasterId defaults to -1 and is always added, so -1 reaches the server as a value
        // rather than being left out.
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_MatchSingUp, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.MatchSingUp_copyid, nCopyId);
        rd.HashData.Add(OpParam.MatchSingUp_teamid, nTeamMasterId);

        // The id array becomes a table keyed by byte index: ids {11, 22} become {0: 11, 1: 22}. A
        // null ids array throws at ids.Length, and in that case nothing is queued.
        Hashtable table = new Hashtable();
        for (byte i = 0; i < ids.Length; ++i)
        {
            table[i] = ids[i];
        }
        rd.HashData.Add(OpParam.MatchSingUp_roleids, table);
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    /// <summary>
    /// reason defaults to MatchAskResult.Ready cast to byte, and all three values are always sent.
    /// A call with bready false that leaves reason out therefore still sends Ready as the reason.
    /// </summary>
    public void MatchReady(long nIndex, bool bready, byte reason = (byte)MatchAskResult.Ready)
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_MatchReady, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.MatchReady_index, nIndex);
        rd.HashData.Add(OpParam.MatchReady_bready, bready);
        rd.HashData.Add(OpParam.MatchReady_reason, reason);
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    //请求加入
    public void MatchAskInto(long MRoleid, int ncopyid, string TargeName)
    {
        // Join request carrying the asking role's id, the copy id and the target's name.
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_MatchAskInto, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.MatchAskInto_FromIndex, MRoleid);
        rd.HashData.Add(OpParam.MatchAskInto_copyid, ncopyid);
        rd.HashData.Add(OpParam.MatchAskInto_Targe, TargeName);
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    //创建队伍
    public void MatchCreateTeam(int ncopyid)
    {
        // Opening a team needs only the copy id.
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_MatchCreateTeam, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.MatchCreateTeam_copyid, ncopyid);
        EventDataQueue.Instance.EnRaiseData(rd);
    }


    //接受入队
    public void MatchAccecptAsk(long nMRoleId, bool yes)
    {
        // Answers a join request from role nMRoleId: yes true accepts it and false declines it.
        // Both values are always sent.
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_MatchAccept, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.MatchAccept_from, nMRoleId);
        rd.HashData.Add(OpParam.MatchAccept_result, yes);
        EventDataQueue.Instance.EnRaiseData(rd);
    }
    //离开队伍
    public void MatchLeaveTeam(long nMRoleId)
    {
        // Leave-team request that names the leaving role by its long id.
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_MatchLeaveTeam, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.MatchLeaveTeam_from, nMRoleId);
        EventDataQueue.Instance.EnRaiseData(rd);
    }
    //取消匹配
    public void MatchCancelSingUp(int nCopyId)
    {
        // Withdraws from matching for one copy. The copy id is the only data sent.
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_MatchCancelSingUp, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        rd.HashData.Add(OpParam.MatchCancelSingUP_copyid, nCopyId);
        EventDataQueue.Instance.EnRaiseData(rd);
    }   

		

    public void GetOtherDataInfo(long nRoleId, byte nType)
    {
        // No payload is built here. The call is passed to Game.Instance.GetOtherDataInfo together
        // with the Raise_OtherDateInfo opcode as an int, so how it is sent is decided there.
        Game.Instance.GetOtherDataInfo((int)OpCode.Raise_OtherDateInfo, nRoleId, nType);
    }

    public void NetWork_Revive()
    {
        // Revive request with no parameters; the opcode alone carries the meaning.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_Revive, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
        // After queueing, the onShaLou callback on GlobalTools is invoked with true if one is
        // registered. The null check means nothing happens when no callback is set.
        // NetWork_PkStart and some HoleBattle senders call it before building the request instead.
        if (null != GlobalTools.Instance.onShaLou) { GlobalTools.Instance.onShaLou(true); }


    }

    //保存技能
    public void NetWork_SaveSkill()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_SaveSkill, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;

        // The six slots, keyed by byte 0 to 5, are always all written, so the server receives a
        // full list even when some slots are empty.
        Hashtable skillValue = new Hashtable();

        for (byte nslot = 0; nslot < 6; ++nslot)
        {
            int nSkill = -1;
            // Slots 0 and 1 are not taken from the selection list; their ids are worked out from
            // the role type. With RoleType 2, slot 0 gives 2*10000 + 1*100 = 20100 and slot 1
            // gives 2*10000 + 2*100 = 20200.
            if (nslot <= 1)
            {
                nSkill = Hero.MyHero.RoleType * 10000 + (nslot + 1) * 100;
            }
            else if (Hero.MyHero.myRoleData.m_SelectedSkill[nslot - 2] != null)
            {
                nSkill = Hero.MyHero.myRoleData.m_SelectedSkill[nslot - 2].m_nSkillID;
            }
            else
            {
                nSkill = -1;
            }
            skillValue.Add(nslot, nSkill);
        }

        Data.HashData.Add(OpParam.Raise_SaveSkill_SkillList, skillValue);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //-------------- pk ----------------------
    //获取pk列表
    public void NetWork_GetPkInfo()
    {
        // Sub-type 0 on Raise_GetPKInfoEntry asks for the PK list. NetWork_GetPkPlayerInfo sends
        // sub-type 1 on the same opcode for other players' PK details.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetPKInfoEntry, ReceiverGroup.Others);
        Data.HashData[OpParam.GetPKInfoEntry_Type] = (byte)0;
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //获取其他玩家pk信息
    public void NetWork_GetPkPlayerInfo()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetPKInfoEntry, ReceiverGroup.Others);
        Data.HashData[OpParam.GetPKInfoEntry_Type] = (byte)1;
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 开启pk
    /// </summary>
    /// <param name="nTargetId"></param>
    /// <param name="nType"></param>
    /// <param name="ChestIndex">Type=Top时,使用勾铜箱子序号</param>
    /// <param name="ChestType">Type=Top时,使用勾铜箱子种类</param>
    public void NetWork_PkStart(long nTargetId, byte nType = (byte)PKType.PK_Arena, byte ChestIndex = 0, byte ChestType = 0)
    {
        // The onShaLou callback fires with true before the request is built. nType defaults to
        // PKType.PK_Arena.
        if (null != GlobalTools.Instance.onShaLou) { GlobalTools.Instance.onShaLou(true); }
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_PKStart, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.PKStart_Type, nType);
        Data.HashData.Add(OpParam.PKStart_ChallangerID, nTargetId);
        //top使用箱子
        Data.HashData.Add(OpParam.PKStart_ChestIndex, ChestIndex);
        // Both chest values are always sent, as 0 by default, even when nType is not the PK type
        // they belong to.
        Data.HashData.Add(OpParam.PKStart_ChestType, ChestType);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void NetWork_PkEnd(long WinerId, long LossId, byte nType)
    {
        // Reports a finished PK with the winner and loser ids; nType names which PK mode ended.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_PKEnd, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.PKEnd_Type, nType);
        Data.HashData.Add(OpParam.PKEnd_WinerId, WinerId);
        Data.HashData.Add(OpParam.PKEnd_LossId, LossId);
        EventDataQueue.Instance.EnRaiseData(Data);
    }


    public void GetLoginInfo()
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_LoginInfo, ReceiverGroup.Others);
        rd.sendGroup = ReceiverGroup.MasterClient;
        // Sends the publish setting from Game.Instance.m_Publish as an int, then logs that the
        // request was made.
        rd.HashData.Add(OpParam.LoginInfo_Platform, (int)Game.Instance.m_Publish);
        EventDataQueue.Instance.EnRaiseData(rd);
        UTools.__LogInfo("GetLoginInfo");
        return;
    }

    public void NetWork_UpdatePow(int nPow)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_UpdatePow, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        // Sends the caller's power number under UpdatePow_Power. No check is made on the value.
        Data.HashData.Add(OpParam.UpdatePow_Power, nPow);
        EventDataQueue.Instance.EnRaiseData(Data);
    }


    public void NetWork_HoleBattle_OpenUI()
    {
        // All Raise_KongBattle senders share this opcode and pick the action with
        // KongBattleInfo_Type. This one sends 1; the others use 2 refresh, 3 hole info, 4 ask own
        // hole, 5 give up, 6 reward, 7 show all and 8 take my hole.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_KongBattle, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.KongBattleInfo_Type, (byte)1);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    public void NetWork_HoleBattle_Refresh()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_KongBattle, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        // Refresh is type 2 and has no other data.
        Data.HashData.Add(OpParam.KongBattleInfo_Type, (byte)2);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    public void NetWork_HoleBattle_GetHoleInfo(int nHoleKey, int nPageId, int HoleId)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_KongBattle, ReceiverGroup.Others);
        // Packs three values into one int: HoleId in bits 0-3, nPageId from bit 4 and nHoleKey
        // from bit 16. Key 2, page 3, hole 5 gives 131072 | 48 | 5 = 131125. The parts are OR-ed
        // rather than added, so HoleId must stay within 0-15 and nPageId within 0-4095, or their
        // bits run into the neighbouring field.
        int nparam = (nHoleKey << 16) | (nPageId << 4) | HoleId;
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.KongBattleInfo_Type, (byte)3);
        Data.HashData.Add(OpParam.KongBattleInfo_Param, nparam);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    public void NetWork_HoleBattle_GiveUp()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_KongBattle, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        // Give up is type 5 and needs no other data.
        Data.HashData.Add(OpParam.KongBattleInfo_Type, (byte)5);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    /// <summary>
    /// Type 6 with the reward choice nType, which defaults to 0, under KongBattleInfo_Ward.
    /// </summary>
    public void NetWork_HoleBattle_GetWard(byte nType = 0)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_KongBattle, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.KongBattleInfo_Type, (byte)6);
        Data.HashData.Add(OpParam.KongBattleInfo_Ward, nType);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    public void NetWork_HoleBattle_TakeMyHole(int nPageId, int HoleId)
    {
        // Fires onShaLou first. It then sends type 8 with HoleId and nPageId under separate keys,
        // unlike types 3, 4 and 7, which send the packed value.
        if (null != GlobalTools.Instance.onShaLou) { GlobalTools.Instance.onShaLou(true); }
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_KongBattle, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.KongBattleInfo_Type, (byte)8);
        Data.HashData.Add(OpParam.KongBattleInfo_HoleId, HoleId);
        Data.HashData.Add(OpParam.KongBattleInfo_PageId, nPageId);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    public void NetWork_HoleBattle_AskOwnHole(int nHoleKey, int nPageId, int HoleId)
    {
        if (null != GlobalTools.Instance.onShaLou) { GlobalTools.Instance.onShaLou(true); }
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_KongBattle, ReceiverGroup.Others);
        // Uses the same packing as NetWork_HoleBattle_GetHoleInfo, so the same field ranges apply.
        int nparam = (nHoleKey << 16) | (nPageId << 4) | HoleId;
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.KongBattleInfo_Type, (byte)4);
        Data.HashData.Add(OpParam.KongBattleInfo_Param, nparam);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    public void NetWork_HoleBattle_ShowAllBattle(int nHoleKey, int nPageId)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_KongBattle, ReceiverGroup.Others);
        // Page-wide request: no hole is named, so the low four bits stay zero. Key 2, page 3 gives
        // 131072 | 48 = 131120.
        int nparam = (nHoleKey << 16) | (nPageId << 4);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.KongBattleInfo_Type, (byte)7);
        Data.HashData.Add(OpParam.KongBattleInfo_Param, nparam);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    public void GetShiLianInfo()
    {
        // Hands the request entirely to Game.Instance.GetShiLianInfo; nothing is queued here.
        Game.Instance.GetShiLianInfo();
        return;
    }

    public void NetWork_ShiLian_Skip(int nslid)
    {
        // Raise_ShiLian actions are picked by ShiLian_Type. Skip sends 9. Start, StartRound,
        // EndRound, GiveUp, RestartRound, Revive, CostCeLue and NetWorkShiLian_TopList use 1
        // through 8, while BuyCelue and DoubleCharge use 10 and 11.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)9);
        Data.HashData.Add(OpParam.ShiLian_shilianid, nslid);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    public void NetWork_ShiLian_BuyCelue()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)10);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    public void NetWork_ShiLian_DoubleCharge()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)11);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }
    #region  副本奖励

    public void GetCopyClearanceReward(int nCopyID, int nDifficulty)
    {
        // Raise_GetInformation is shared by many senders, and Information_Type selects the
        // request. Here it is InformationType.Copy_Reward, with the copy id in the first param and
        // the difficulty in the second.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.Information_Type, (byte)InformationType.Copy_Reward);
        Data.HashData.Add(OpParam.Information_Param, nCopyID);
        Data.HashData.Add(OpParam.Information_Param2, nDifficulty);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }

    #endregion

    public void NetWork_ShiLian_Start(int nSLId, bool step)
    {
        // Type 1 starts the given ShiLian id. The step flag is always sent with it.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)1);
        Data.HashData.Add(OpParam.ShiLian_shilianid, nSLId);
        Data.HashData.Add(OpParam.ShiLian_step, step);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void NetWork_ShiLian_StartRound(int nCelue, byte nwave)
    {
        // Type 2: nCelue goes under ShiLian_cost and the wave number under ShiLian_Wave.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)2);
        Data.HashData.Add(OpParam.ShiLian_cost, nCelue);
        Data.HashData.Add(OpParam.ShiLian_Wave, nwave);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void NetWork_ShiLian_EndRound(int nsecond, byte nwave)
    {
        // Type 3 reports the survival time nsecond for a wave, using the same ShiLian_Wave key as
        // StartRound.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)3);
        Data.HashData.Add(OpParam.ShiLian_SurvivalTime, nsecond);
        Data.HashData.Add(OpParam.ShiLian_Wave, nwave);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void NetWork_ShiLian_GiveUp()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)4);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }
    //重新开始
    public void NetWork_ShiLian_RestartRound()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)5);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }
    //复活消息
    public void NetWork_ShiLian_Revive()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)6);
        EventDataQueue.Instance.EnRaiseData(Data);
        return;
    }
    //消耗策略
    public void NetWork_ShiLian_CostCeLue(int nIndex)
    {
        // Type 7 with the chosen index under ShiLian_Param.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)7);
        Data.HashData.Add(OpParam.ShiLian_Param, nIndex);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void NetWorkShiLian_TopList(int nSid)
    {
        // Type 8 asks for the top list of one ShiLian id.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ShiLian, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.ShiLian_Type, (byte)8);
        Data.HashData.Add(OpParam.ShiLian_shilianid, nSid);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    //获取地图时间
    public void NetWork_Gamble_IndexRequest(int nGambleID)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_Gamble_Request, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        // The id is sent under the Gamble_mapId key; it is the only data.
        Data.HashData.Add(OpParam.Gamble_mapId, nGambleID);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //获取时间奖励
    public void GetGamePoint()
    {
        // Point request with no parameters; only the opcode is sent.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GamePoint, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void GetDayGamePoint()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetDayGameReward, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void TeamLeader_Stop(long nTeamId)
    {
        // Sends the team id under TeamLeader_Stop_Team as the only data.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_TeamLeader_Stop, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.TeamLeader_Stop_Team, nTeamId);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    public void GetMatchInfo()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetMatchMsg, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }


    #region MyRegion 开宝箱
    public void FirstLoginGetData()
    {
    }
    //获取宝箱数据
    public void OpenChestUI()
    {
        // Gold chest requests share the Rasie_GoldChest opcode and are told apart by
        // GoldChest_EventType. The keys here are cast to byte explicitly before they are added.
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_GoldChest, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add((byte)OpParam.GoldChest_EventType, (byte)GoldChestEvent.GetChestData);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    //换颜色
    public void RefreshChestTarget(byte nIndex, byte nType)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_GoldChest, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        // RefreshChest sends both the box index and a box type byte.
        Data.HashData.Add((byte)OpParam.GoldChest_EventType, (byte)GoldChestEvent.RefreshChest);
        Data.HashData.Add((byte)OpParam.GoldChest_boxIndex, nIndex);
        Data.HashData.Add((byte)OpParam.GoldChest_boxType, nType);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    //换钥匙
    public void CommbieChest(byte nIndex)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_GoldChest, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        // GoldChestEvent.Commond needs only the box index.
        Data.HashData.Add((byte)OpParam.GoldChest_EventType, (byte)GoldChestEvent.Commond);
        Data.HashData.Add((byte)OpParam.GoldChest_boxIndex, nIndex);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    //开箱子请求
    public void GetChest(byte nIndex, bool type = false)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_GoldChest, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add((byte)OpParam.GoldChest_EventType, (byte)GoldChestEvent.OpenChest);
        Data.HashData.Add((byte)OpParam.GoldChest_boxIndex, nIndex);
        // type defaults to false and is always sent under GoldChest_bEnjoy.
        Data.HashData.Add((byte)OpParam.GoldChest_bEnjoy, type);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    //避战
    public void Chest_AvoidWar(bool bset, byte nIndex)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_GoldChest, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add((byte)OpParam.GoldChest_EventType, (byte)GoldChestEvent.SetAvoidWar);
        Data.HashData.Add((byte)OpParam.GoldChest_Bset, bset);
        // The index argument is sent under GoldChest_boxType, not GoldChest_boxIndex, together
        // with the on/off flag bset.
        Data.HashData.Add((byte)OpParam.GoldChest_boxType, nIndex);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    public void ChestStopCooldown(byte nIndex)//取消冷却
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_GoldChest, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        // StopCooldown names the box by its index under GoldChest_boxIndex.
        Data.HashData.Add((byte)OpParam.GoldChest_EventType, (byte)GoldChestEvent.StopCooldown);
        Data.HashData.Add((byte)OpParam.GoldChest_boxIndex, nIndex);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    #region MyRegion 消息

    public void GetMessage()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetMsg, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        // Mail-style messages share Raise_GetMsg; GetMsg_Type picks GET here, Read in ReadMessage
        // and GetReward in GetMessageWard.
        Data.HashData.Add((byte)OpParam.GetMsg_Type, (byte)MsgEventViction.GET);
        EventDataQueue.Instance.EnRaiseData(Data);


    }

    public void ReadMessage(int msId, bool bAll = false)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetMsg, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add((byte)OpParam.GetMsg_Type, (byte)MsgEventViction.Read);

        // The read-all flag and msId are both always sent, so msId is included even when bAll is
        // true.
        Data.HashData.Add((byte)OpParam.IsReadAll, bAll);
        Data.HashData.Add((byte)OpParam.ReadMsgId, msId);

        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void GetMessageWard(int nmsId)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetMsg, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add((byte)OpParam.GetMsg_Type, (byte)MsgEventViction.GetReward);

        // The reward request uses the GetMsg_MsgId key, while ReadMessage puts its id under
        // ReadMsgId.
        Data.HashData.Add((byte)OpParam.GetMsg_MsgId, nmsId);

        EventDataQueue.Instance.EnRaiseData(Data);
    }

    #endregion

    #region MyRegion 宝箱

    #region MyRegion 宝箱
    public void AskForChestRewardIndex(ChestType type = ChestType.Type_Normal)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_ClientOpenChest, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        // The chest type enum is sent as an int, and it defaults to ChestType.Type_Normal.
        Data.HashData.Add((byte)OpParam.ClientOpenChest_State, (int)type);
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    #endregion

    #region MyRegion 动态活动


    /// <summary>
    /// 请求成长基金|vip成长基金 信息，成功后发送回 EventCode_DynamicActiveList
    /// </summary>
    public void GetDynamicAcitveList()
    {
        // Has no parameters; the opcode alone asks for the list.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_RequestDynamicActive, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 请求领奖|vip成长基金，成功发送回 EventCode_DynamicActiveGet
    /// </summary>
    /// <param name="activeId"></param>
    /// <param name="rewardIndex"></param>
    public void GetDynamicAcitveReward(int activeId, int rewardIndex)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetDynamixActionReward, ReceiverGroup.Others);
        //活动类型，成长基金，成长基金Index
        Data.HashData.Add(OpParam.DynamixActionReward_Type, activeId);
        Data.HashData.Add(OpParam.DynamixActionReward_Value, rewardIndex);
        // sendGroup is set after the parameters in this group of senders. The order has no effect,
        // because every field is set before EnRaiseData receives the object.
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 许愿树兑换(活动标识40)
    /// </summary>
    /// <param name="nLotteryType">兑换类型1-10</param>
    /// <param name="nActivityID">活动ID</param>
    public void WishingTreeActive(int nLotteryType, int nActivityID)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.WishingTreeActive);
        // nLotteryType is cast to byte, which keeps only its low eight bits: 5 stays 5 and 300
        // would become 44. The documented range 1-10 fits without loss.
        Data.HashData.Add((byte)OpParam.Information_Param, (byte)nLotteryType);
        Data.HashData.Add((byte)OpParam.Information_Param2, nActivityID);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 宝石转换(活动标识42)
    /// </summary>
    /// <param name="nActivityID">活动ID</param>
    /// <param name="gemGUID">宝石唯一ID</param>
    /// <param name="num">转换数量</param>
    /// <param name="attrtype">属性编号【1--8】</param>
    public void BaoshiZhuanhuan(int nActivityID, int gemGUID, int num, int attrtype)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GemChange);
        // The four values go into Param to Param4 in argument order: activity id, gem id, count
        // and property number.
        Data.HashData.Add((byte)OpParam.Information_Param, nActivityID);
        Data.HashData.Add((byte)OpParam.Information_Param2, gemGUID);
        Data.HashData.Add((byte)OpParam.Information_Param3, num);
        Data.HashData.Add((byte)OpParam.Information_Param4, attrtype);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 新年兑换(活动标识46)
    /// </summary>
    /// <param name="duihuanType">兑换类型1-6</param>
    /// <param name="nActivityID">活动ID</param>
    public void NewYearActive(int duihuanType, int nActivityID)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.New_Year);
        // Unlike WishingTreeActive, the exchange type is sent as a plain int, with no byte cast.
        Data.HashData.Add((byte)OpParam.Information_Param, duihuanType);
        Data.HashData.Add((byte)OpParam.Information_Param2, nActivityID);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 字幕凑成兑换(活动标识47)
    /// </summary>
    /// <param name="duihuanType">兑换类型1-4</param>
    /// <param name="nActivityID">活动ID</param>
    public void ZimucollentActive(int duihuanType, int nActivityID)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.New_Word);
        // Same layout as NewYearActive, but under InformationType.New_Word.
        Data.HashData.Add((byte)OpParam.Information_Param, duihuanType);
        Data.HashData.Add((byte)OpParam.Information_Param2, nActivityID);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 七星宝石强化
    /// </summary>
    /// <param name="qianghuaGuid">强化宝石</param>
    /// <param name="rongheGuid">融合宝石</param>
    public void Jewelry_qianghua(int qianghuaGuid, int rongheGuid = 0)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.Jewelry);
        // Sub-action byte 1 of InformationType.Jewelry. rongheGuid defaults to 0 and is always
        // sent in Param3.
        Data.HashData.Add((byte)OpParam.Information_Param, (byte)(1));
        Data.HashData.Add((byte)OpParam.Information_Param2, qianghuaGuid);
        Data.HashData.Add((byte)OpParam.Information_Param3, rongheGuid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 七星宝石进阶
    /// </summary>
    /// <param name="jinjieGuid">强化宝石</param>
    public void Jewelry_jinjie(int jinjieGuid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.Jewelry);
        // Sub-action byte 2 on the same Jewelry type, with only the gem id.
        Data.HashData.Add((byte)OpParam.Information_Param, (byte)(2));
        Data.HashData.Add((byte)OpParam.Information_Param2, jinjieGuid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 开宝箱
    /// </summary>
    /// <param name="boxGuid">宝箱</param>
    public void BoxGambal(int boxGuid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.BoxGambal);
        // The box id is the only parameter under InformationType.BoxGambal.
        Data.HashData.Add((byte)OpParam.Information_Param, boxGuid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }



    /// <summary>
    /// 领取战宠寻宝奖励
    /// </summary>
    public void GetTreasureReward(bool bBegin)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetTreasureReward, ReceiverGroup.Others);
        //1充值奖励
        Data.HashData.Add(OpParam.dynamixTreasureReward_codevalue, 999);
        // 是假奖励
        Data.HashData.Add(OpParam.dynamixTreasureReward_priant, 0);
        // 是领取时长还是刷新时长
        Data.HashData.Add(OpParam.dynamixTreasureReward_asktime, bBegin ? 0 : 1);

        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    public void SaveEquipExtraAttr(int nGuid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_EquipExtraAttr, ReceiverGroup.Others);
        // Sends the equipment uid as the only data on Raise_EquipExtraAttr.
        Data.HashData.Add(OpParam.EquipExtraAttr_uid, nGuid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }


    // 加入普通组队
    public void CreateNormalMutiTeam(int nCopyId)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_NormalTeam, ReceiverGroup.Others);
        // Normal team requests share Raise_NormalTeam and pick the action by NormalTeam_Type;
        // creating one needs only the copy id.
        Data.HashData.Add(OpParam.NormalTeam_Type, (byte)NormalTeamEvent.Create);
        Data.HashData.Add(OpParam.NormalTeam_copyid, nCopyId);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    //请求加入普通组队
    public void LetInNormalMutiTeam(string TargeName)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_NormalTeam, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.NormalTeam_Type, (byte)NormalTeamEvent.AskInto);
        // The name given is sent under NormalTeam_askerName.
        Data.HashData.Add(OpParam.NormalTeam_askerName, TargeName);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    //接受入队、
    public void AccecptNormalTeamAsk(bool bRet, long nTeamId)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_NormalTeam, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.NormalTeam_Type, (byte)NormalTeamEvent.Accept);
        // The accept-or-decline flag and the asking team's id are both always sent.
        Data.HashData.Add(OpParam.NormalTeam_result, bRet);
        Data.HashData.Add(OpParam.NormalTeam_askerTeamId, nTeamId);

        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //离开普通组队
    public void QuitNormalTeam()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_NormalTeam, ReceiverGroup.Others);
        // Quit and StartCopy carry only their action value.
        Data.HashData.Add(OpParam.NormalTeam_Type, (byte)NormalTeamEvent.Quit);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //开始普通组队副本
    public void NormalTeam_Start()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_NormalTeam, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.NormalTeam_Type, (byte)NormalTeamEvent.StartCopy);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    #region MyRegion 协辅UI
    //更新挑战数据
    public void UpdateActiveCopyInfo(byte type, int copyid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Actieve_Copy_Refresh, ReceiverGroup.Others);
        // Sends a type byte with a copy id on Actieve_Copy_Refresh.
        Data.HashData.Add(OpParam.Actieve_Copy_Type, type);
        Data.HashData.Add(OpParam.Actieve_Copy_Copyid, copyid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void GetActiveCopyInfo()
    {
        // Has no parameters; the opcode alone asks for the data.
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_Actieve_Copy_data, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    #endregion

    #region 公会相关
    /// <summary>
    /// 获取公会列表信息
    /// </summary>
    public void SendGetGuildList(int PageNum)
    {
        // Guild requests do not go through EventDataQueue. A Dictionary<byte, object> goes
        // straight to OpCustom on Raise_Guild_CustomOpCode, with the action in the EventKey entry,
        // and in Photon's OpCustom the final true asks for reliable delivery. The page here uses
        // OpGuildOpParam.PageCount, while SendNextPage uses OpCustomParamCode.PageCount for the
        // same SeachGuildList action.
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.SeachGuildList);
        value.Add((byte)OpGuildOpParam.PageCount, PageNum);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }
	/// <summary>
    /// 公会创建
    /// </summary>
    public void SendCreateGuild(string GuildNeme)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.CreateGuild);
        // The guild name goes under the shared Name key.
        value.Add((byte)OpCustomParamCode.Name, GuildNeme);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 获取公会成员信息
    /// </summary>
    public void SendGetGuildMemberList(int GuildID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildMemberList);
        value.Add((byte)OpCustomParamCode.GuildID, GuildID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 获取公会列表信息
    /// </summary>
    public void SendCopyGetGuildMemberList(int GuildID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        // Same key and guild id as SendGetGuildMemberList, but a different event,
        // CopyGetGuildMemberList.
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.CopyGetGuildMemberList);
        value.Add((byte)OpCustomParamCode.GuildID, GuildID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 获取公会技能信息
    /// </summary>
    public void SendGetGuildSkillList(int GuildID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildSkill);
        value.Add((byte)OpCustomParamCode.GuildID, GuildID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 获取公会详细信息
    /// </summary>
    public void SendGetGuildInfo(int GuildID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.SeachIDGuild);
        value.Add((byte)OpCustomParamCode.GuildID, GuildID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会加入
    /// </summary>
    public void SendJoinGuild(int GuildID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.JoinGuild);
        value.Add((byte)OpCustomParamCode.GuildID, GuildID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会退出
    /// </summary>
    public void SendExitGuild()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.ExitGuild);
        // Exit has no other data; the guild is not named in the request.
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会公告更改
    /// </summary>
    public void SendModilyGuildPurpose(string strPurpose)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.ModifyGuildAnnouncement);
        value.Add((byte)OpCustomParamCode.Purpose, strPurpose);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会申请条件
    /// </summary>
    public void SendModilyGuildJoinTJ(int Power)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.ModifyAutoJoinGuild);
        // The power value travels under the AutoAgree key.
        value.Add((byte)OpCustomParamCode.AutoAgree, Power);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 工会踢人
    /// </summary>
    public void SendExpelGuildMember(long memberID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.KickOut);
        // Kick, promote and demote all name the member by a long RoleID.
        value.Add((byte)OpCustomParamCode.RoleID, memberID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会升职
    /// </summary>
    public void SendPromotion(long memberID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.Promotion);
        value.Add((byte)OpCustomParamCode.RoleID, memberID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会降职
    /// </summary>
    public void SendDemotion(long memberID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.Demotion);
        value.Add((byte)OpCustomParamCode.RoleID, memberID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会会长转让
    /// </summary>
    public void SendGuildTransfer(long memberID, string membername)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.MakeOver);
        // Transfer sends both the member's id and name.
        value.Add((byte)OpCustomParamCode.RoleID, memberID);
        value.Add((byte)OpCustomParamCode.Name, membername);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    public void SendNextPage(int PageCount)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.SeachGuildList);
        value.Add((byte)OpCustomParamCode.PageCount, PageCount);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    public void SendGuildChat(string strChat)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GuildChat);
        // The chat text goes under GuildMessage; unlike Chat, there is no level or repeat check
        // here.
        value.Add((byte)OpCustomParamCode.GuildMessage, strChat);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    public void SendGetGuildChatReocrd(int GuildID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.LoadGuildChatRecord);
        value.Add((byte)OpCustomParamCode.GuildID, GuildID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会捐献
    /// </summary>
    public void SendGuildDonate(int GemNumber)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.Donation);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会祝福使用
    /// </summary>
    public void SendGuildBlessing(int GuildID, long RoleID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.UseZhuFu);
        value.Add((byte)OpCustomParamCode.GuildID, GuildID);
        // The guild id uses the OpCustomParamCode keys, but the target role uses
        // OpGuildOpParam.ZhufuroleID.
        value.Add((byte)OpGuildOpParam.ZhufuroleID, RoleID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 获取公会祝福状态
    /// </summary>
    public void SendGetBlessing()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetZhuFuInfo);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会祝福领取
    /// </summary>
    public void SendGetBlessingGift()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetZhuFuContribution);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会战斗力排行榜
    /// </summary>
    public void GetGuildTopList(int PageNum)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildRanking);
        // Ranking pages use OpGuildOpParam.PageCount, the same key as SendGetGuildList.
        value.Add((byte)OpGuildOpParam.PageCount, PageNum);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会成员战斗力排行榜
    /// </summary>
    public void GetGuildMemberTopList(int PageNum)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetRoleCombatRankList);
        value.Add((byte)OpGuildOpParam.PageCount, PageNum);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会活跃任务
    /// </summary>
    //------公会活跃任务------
    //获取公会活跃信息
    public void GetGuildActivityInfo()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildActiveInfo);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);

    }
    //请求更多奖励
    public void UpMissionReward()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.UpMissionReward);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);

    }
    //完成活跃任务
    public void CompleteMission(int CompleteType)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.UpdateMissionState);
        // CompleteType is cast to byte, which keeps its low eight bits: 3 stays 3 and 259 would
        // become 3.
        value.Add((byte)OpGuildCastle.CompleteState, (byte)CompleteType);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);

    }
    //领取当前奖励
    public void GetCurMissionWard()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetMissionReward);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }
    //领取附加奖励
    public void GetMissionReward()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetMissionFinalReward);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 工会商店
    /// </summary>
    //获取工会商店信息
    public void GetGuildStoreItemList()
    {
        // The store, sign-in and guild war requests below send only their EventKey, with no other
        // data.
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildShopItem);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true); 
    }
    //工会商店升级
    public void GuildStoreUpgrade()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.UpLevelGuildShop);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }
    //刷新工会商店
    public void RefreshGuildStoreItem()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildShopRefresh);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    //---------公会签到--------
    public void GetGuildIsSign()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetIsSign);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }
    public void GuildSign()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.Sign);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }
    public void GetGuildActiveGift()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGiftState);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会战
    /// </summary>
    public void OpenGuildWarUI()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildCombatOpenUI);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 获取公会战公会列表
    /// </summary>
    public void GetGuildCombatList()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildCombatList);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会战刷新
    /// </summary>
    public void RefreshGuildCombatList()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.RefreshGetGuildCombatList);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会战成员列表
    /// </summary>
    public void GetGuildCombatMemberList()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildCombatMemberList);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会战清除挑战次数
    /// </summary>
    public void ClearLostCombatCount()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.ClearLostCombatCount);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 帮派战开始
    /// </summary>
    public void StartGuildPK(long RoleID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GuildCombatStart);
        // Starts a guild fight against the role given by its long id.
        value.Add((byte)OpCustomParamCode.RoleID, RoleID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 帮派战结束
    /// </summary>
    public void GuildPKEnd(long roleID, int isWin, string roleName)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GuildCombatSettlement);
        // roleID is stored under GuildCombatJJ and isWin as an int. The last entry reads
        // GuildManager.Instance.ToGuildID when this runs and stores it under
        // GuildCombatMyTeamName.
        value.Add((byte)OpCustomParamCode.GuildCombatJJ, roleID);
        value.Add((byte)OpCustomParamCode.IsWinGuild, isWin);
        value.Add((byte)OpCustomParamCode.GuildCombatRoleName, roleName);
        value.Add((byte)OpCustomParamCode.GuildCombatMyTeamName, GuildManager.Instance.ToGuildID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 公会战历史记录
    /// </summary>
    public void GetGuildCombatHistoryList()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildCombatHistoryList);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 帮派战日常奖励领取
    /// </summary>
    public void GetGuildPKDayGift()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildCombatDayGift);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    /// <summary>
    /// 帮派战赛季奖励领取
    /// </summary>
    public void GetGuildPKSeasonGift()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildCombatSeasonGift);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    // 打开公会技能界面
    public void OpenGuildSkill(int GuildSkillID, GuildSkillType m_GuildSkillType)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();

        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.OpenSkill);
        value.Add((byte)OpCustomParamCode.GuildSkillID, GuildSkillID);
        // The GuildSkillType enum value is added as it is, without the byte or int cast used
        // elsewhere in this class.
        value.Add((byte)OpCustomParamCode.GuildSkillType, m_GuildSkillType);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    // 技能升级
    public void UpGuildSkillLevel(int GuildSkillID, GuildSkillType m_GuildSkillType)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();

        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.UpLevelSkill);
        value.Add((byte)OpCustomParamCode.GuildSkillID, GuildSkillID);
        value.Add((byte)OpCustomParamCode.GuildSkillType, m_GuildSkillType);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    // 技能时间到
    public void GuildSkillTimeEnd(int skillid)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GuildSkillTimeEnd);
        // Only the skill id is sent when a guild skill's time ends; no skill type is included.
        value.Add((byte)OpCustomParamCode.GuildSkillID, skillid);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }

    #endregion

    #region 龙脊矿战
    /// <summary>
    /// 获取矿战主界面
    /// </summary>
    public void GetGuildCastleList()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildCastleList);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);

    }
    /// <summary>
    /// 任命守护者
    /// </summary>
    public void SetFangshouRole(int kuangid, long fangshouroldid, int ntype)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.SetFangshouRole);
        // The mine id uses the OpGuildCastle key. The chosen role goes under RoleID and ntype
        // under the GuildSkillType key.
        value.Add((byte)OpGuildCastle.Castle_KuangqiId, kuangid);
        value.Add((byte)OpCustomParamCode.RoleID, fangshouroldid);
        value.Add((byte)OpCustomParamCode.GuildSkillType, ntype);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);

    }
    /// <summary>
    /// 领取矿战奖励
    /// </summary>
    public void GetGuildCastleGift()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetGuildCastleGift);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }
    /// <summary>
    /// 矿战可任命守护者的成员列表
    /// </summary>
    public void GetFangshouRoleList(int kuangid)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.GetFangshouRoleList);
        // Asks for the members who can be assigned to one mine, named by its id.
        value.Add((byte)OpGuildCastle.Castle_KuangqiId, kuangid);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }
    public void GetGuildCastleOpen(int castleid)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)OpCustomParamCode.EventKey, GuildEventEnum.IsOpenGuildCastle);
        // The castle id reuses the Castle_KuangqiId key from the mine requests.
        value.Add((byte)OpGuildCastle.Castle_KuangqiId, castleid);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Guild_CustomOpCode, value, true);
    }
    #endregion

    #region 天使神坛挑战

    /// <summary>
    /// 天使神坛界面
    /// </summary>
    public void ApplyOpenAngellUI()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        // Angell requests have their own opcode, Raise_Angell_CustomOpCode, and their own key set,
        // AngellCustomCode, but are sent straight through the peer like the guild requests.
        value.Add((byte)AngellCustomCode.EventKey, AngellRequestCode.Angell_OpenUI);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Angell_CustomOpCode, value, true);
    }
    //搜索选中 id
    public void ApplySearchRoleID()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)AngellCustomCode.EventKey, AngellRequestCode.Angell_GetRole);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Angell_CustomOpCode, value, true);
    }


    //挑战结束
    public void ApplyAngellCombatEnd(int isWin)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)AngellCustomCode.EventKey, AngellRequestCode.Angell_CombatEnd);
        // The win result is sent as an int, not a bool.
        value.Add((byte)AngellCustomCode.IsWin, isWin);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Angell_CustomOpCode, value, true);
    }

    public void ApplyClearAngellCombatTime()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)AngellCustomCode.EventKey, AngellRequestCode.Angell_ResetTime);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Angell_CustomOpCode, value, true);
    }
    #endregion

    #region 天使商店
    //天使商店
    //请求商店界面
    public void ApplyOpenAngellShopUI()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)AngellCustomCode.EventKey, AngellRequestCode.AngellShop_OpenUI);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Angell_CustomOpCode, value, true);
    }

    //刷新
    public void ApplyAngellShopRefresh()
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)AngellCustomCode.EventKey, AngellRequestCode.AngellShop_Refresh);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Angell_CustomOpCode, value, true);
    }

    //购买
    public void ApplyAngellShopBuyItem(int nItemID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)AngellCustomCode.EventKey, AngellRequestCode.AngellShop_Buy);
        value.Add((byte)AngellCustomCode.ItemId, nItemID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Angell_CustomOpCode, value, true);
    }

    //购买宝箱商店
    public void ApplyTreasureAmazShopBuyItem(int nItemID)
    {
        Dictionary<byte, object> value = new Dictionary<byte, object>();
        value.Add((byte)AngellCustomCode.EventKey, AngellRequestCode.BaoXiangShop_Buy);
        // The treasure shop purchase shares the Angell opcode and ItemId key and differs only in
        // its request code.
        value.Add((byte)AngellCustomCode.ItemId, nItemID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_Angell_CustomOpCode, value, true);
    }
    #endregion


    /// <summary>
    /// 切换场景成功
    /// </summary>
    public void ChangeMapOk(int nCopyId)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_RequestPubgPacket, ReceiverGroup.Others);
        // The copy id goes under PubgPacket_type on Raise_RequestPubgPacket.
        Data.HashData.Add(OpParam.PubgPacket_type, nCopyId);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //通用获取ui信息

    public void CommonGetUIInfoEvent(byte type, int param = -1)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetActionData, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.GetExtraData_Type, type);
        // param defaults to -1 and is always sent, so -1 reaches the server as a value.
        Data.HashData.Add(OpParam.GetExtraData_param, param);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void GetTopList(byte nType, byte nPage, byte nParam = 0)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_TopList, ReceiverGroup.Others);

        // Type, page and an extra parameter byte are all sent; the parameter defaults to 0.
        Data.HashData.Add(OpParam.TopList_type, nType);
        Data.HashData.Add(OpParam.TopList_page, nPage);
        Data.HashData.Add(OpParam.TopList_param, nParam);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);

    }

    public void WingOperate(byte bOperateType, byte operateValue, int pos = -1, int uid = -1, bool bequip = false)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_Wings, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.Wings_operatetype, bOperateType);
        Data.HashData.Add(OpParam.Wings_operatevalue, operateValue);
        // Only operation type 2 carries the position, uid and equip flag. For any other type those
        // three arguments are not sent, even if the caller passes them.
        if (bOperateType == 2)
        {
            Data.HashData.Add(OpParam.Wings_pos, pos);
            Data.HashData.Add(OpParam.Wings_uid, uid);
            Data.HashData.Add(OpParam.Wings_bequip, bequip);
        }
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    //精炼发包
    public void MessageSend_TiLian(int nItemGUID)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.TiLian);
        // Sends the item GUID as the only parameter under InformationType.TiLian.
        Data.HashData.Add((byte)OpParam.Information_Param, nItemGUID);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //改名
    public void Change_Rolename(int nItemGUID, string nname)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.ChangName);
        // The item GUID goes in the first param and the new name string in the second.
        Data.HashData.Add((byte)OpParam.Information_Param, nItemGUID);
        Data.HashData.Add((byte)OpParam.Information_Param2, nname);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }


    #region 龙脊结界

    /// <summary>
    /// 使用世界结界消息
    /// </summary>
    public void SendWorldTrapActive(int skillId, byte trapid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        // The skill id and trap id are sent under the WorldCopyCode.UseSkill action.
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.UseSkill);
        Data.HashData.Add(OpParam.WorldCopy_SkillId, skillId);
        Data.HashData.Add(OpParam.WorldCopy_trapId, trapid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 世界结界奖励数据
    /// </summary>
    public void GetCurSelfDamage()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GetSelfDamage);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 求扫荡信息
    /// </summary>
    /// <param name="nLayer"></param>
    public void Enter_TowerCopy(byte nLayer)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.TowerClearance);
        // The layer is a byte, so only layers 0 to 255 can be named.
        Data.HashData.Add((byte)OpParam.Information_Param, nLayer);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 发送爬塔结果
    /// </summary>
    /// <param name="nLayer"></param>
    /// <param name="nStar"></param>
    /// <param name="nSecond"></param>
    public void End_TowerCopy(byte nLayer, byte nStar, int nSecond)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.FinishTower);
        Data.HashData.Add((byte)OpParam.Information_Param, nLayer);
        // The layer, star count and time in seconds go into Param, Param2 and Param3 in that
        // order.
        Data.HashData.Add((byte)OpParam.Information_Param2, (byte)nStar);
        Data.HashData.Add((byte)OpParam.Information_Param3, nSecond);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 领取爬塔奖励
    /// </summary>
    /// <param name="nLayer"></param>
    /// <param name="nIndex"></param>
    public void GetTowerWard(byte nLayer, byte nIndex)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.TowerClearanceWard);
        Data.HashData.Add((byte)OpParam.Information_Param, nLayer);
        // The layer and reward index are both bytes.
        Data.HashData.Add((byte)OpParam.Information_Param2, (byte)nIndex);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //打开兑换码,等级礼包界面
    public void OpenDayGiftUI()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        // Has no parameters; only the GamePoint type is sent.
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GamePoint);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //获取每日礼包
    public void GetDayGift(byte nIndex)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GetDayReward);
        // The reward index byte goes under Information_Param.
        Data.HashData.Add((byte)OpParam.Information_Param, (byte)nIndex);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    #region 排行榜
    /// <summary>
    /// 求副本结界数据
    /// </summary>
    public void GetWorldCopyInfo()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        // WorldCopyCode.GetInfo with no other data.
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.GetInfo);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //求上期排名
    public void GetLastBossRank()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.BossDamageInfo);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 领取伤害奖励
    /// </summary>
    public void GetBossRankWard()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.BossDamageWard);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    #endregion
    #region 装备继承
    /// <summary>
    /// 装备继承
    /// </summary>
    /// <param name="nGuid1"></param>
    /// <param name="nGuid2"></param>
    public void EquipInherit(int nGuid1, int nGuid2)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.EquipInherit);
        // The argument order matters: nGuid1 goes in Param and nGuid2 in Param2, so swapping the
        // arguments swaps the two items' roles.
        Data.HashData.Add((byte)OpParam.Information_Param, nGuid1);
        Data.HashData.Add((byte)OpParam.Information_Param2, nGuid2);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 请求周边数据更新
    /// </summary>
    public void PublicDataUpdate(byte nType, int nValue = 0)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.PublicData);
        Data.HashData.Add((byte)OpParam.Information_Param, nType);
        // nValue defaults to 0 and is always sent with the type byte.
        Data.HashData.Add((byte)OpParam.Information_Param2, nValue);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    #region 新手指导邀请码
    /// <summary>
    /// 任务启动，邀请码输入
    /// </summary>
    public void GetAskKeyInfo()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.AskKeyData);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void GetAskKeyWard(byte nType, byte nIndex)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.AskKeyWard);
        // The type and reward index bytes go into Param and Param2.
        Data.HashData.Add((byte)OpParam.Information_Param, nType);
        Data.HashData.Add((byte)OpParam.Information_Param2, (byte)nIndex);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 使用推广码
    /// </summary>
    /// <param name="strKey"></param>
    public void UseAskKey(String strKey)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.UseAskKey);
        // The key string goes under Information_Param as the only data.
        Data.HashData.Add((byte)OpParam.Information_Param, strKey);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 绑定手机获取表外数据
    /// </summary>
    public void UpdatePhoneAskKey(string strKey)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.UpdatePhoneRecord);
        // Same shape as UseAskKey but under InformationType.UpdatePhoneRecord.
        Data.HashData.Add((byte)OpParam.Information_Param, strKey);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    #region 战宠相关
    /// <summary>
    /// 更改名字
    /// </summary>
    /// <param name="nGuid"></param>
    public void PetOperate_changename(int nGuid, string strName)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        // Pet requests share Rasie_PetData and choose the action through PetData_OperateType. Up
        // to three values follow in OperateParam, OperateParam2 and OperateParam3, and their
        // meaning depends on the action.
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.UpdateName);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, nGuid);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam2, strName);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 激活幻兽
    /// </summary>
    /// <param name="nGuid"></param>
    /// <param name="operatetype"></param>
    public void PetOperate_activepet(int nGuid, byte operatetype)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        // The action sent is PetOperateEvent.PetFeed, with the pet id first and operatetype
        // second.
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.PetFeed);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, nGuid);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam2, operatetype);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 战宠继承
    /// </summary>
    /// <param name="guidleft"></param>
    /// <param name="guidright"></param>
    public void PetOperate_inherite(byte operatetype, int guidleft, int guidright)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        // Here the operation byte comes first, then the two pet ids in the order they are given.
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.Inherit);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, operatetype);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam2, guidleft);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam3, guidright);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 转生
    /// </summary>
    /// <param name="nguid"></param>
    public void PetOperate_makeclass(int nguid, byte nCover, byte ntype)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        // The action sent is PetOperateEvent.Recycle, with the pet id, nCover and ntype in the
        // three param slots.
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.Recycle);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, nguid);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam2, nCover);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam3, ntype);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 战宠技能栏
    /// </summary>
    public void PetOperate_openskillslot()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.OpenSlot);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 战宠技能操作
    /// </summary>
    /// <param name="opType"></param>
    /// <param name="nGuid"></param>
    public void PetOperate_skilloperate(byte opType, int nGuid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.PetSkill);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, opType);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam2, nGuid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 战宠技能升级
    /// </summary>
    /// <param name="nId"></param>
    public void PetOperate_upskill(int nId, int[] nids)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.UpdateSkill);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, nId);
        // The whole id array is sent under OperateParam2.
        Data.HashData.Add((byte)OpParam.PetData_OperateParam2, nids);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 对战宠使用物品
    /// </summary>
    /// <param name="itemuid"></param>
    /// <param name="count"></param>
    /// <param name="petuid"></param>
    public void PetOperate_useitemtopet(int itemuid, int count, int petuid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.UseItem);
        // The item uid, count and pet uid fill the three param slots in that order.
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, itemuid);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam2, count);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam3, petuid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 战宠资质培养
    /// </summary>
    /// <param name="nGuid"></param>
    public void PetOperate_upreinca(int nGuid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.UpqualFeed);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, nGuid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 战宠亲密度
    /// </summary>
    /// <param name="nGuid"></param>
    public void PetOperate_uplove(int nGuid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.Affection);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, nGuid);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 获取宠物技能碎片
    /// </summary>
    public void PetOperate_GetPetSkillItem()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.PetSkillItem);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 战宠祭祀
    /// </summary>
    /// <param name="guidleft"></param>
    /// <param name="guids"></param>
    public void PetOperate_Sacrifice(int guidleft, int[] guids)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.Sacrifice);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, guidleft);
        // The main pet id comes first and the whole array of other ids second.
        Data.HashData.Add((byte)OpParam.PetData_OperateParam2, guids);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 获取战宠合成碎片
    /// </summary>
    public void PetOperate_GetPetPiece()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.Piece);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 合成战宠
    /// </summary>
    /// <param name="id"></param>
    public void PetOperate_CombinePet(int id)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.Combination);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, id);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 战宠守护碎片
    /// </summary>
    public void PetOperate_GetShouhu()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.Guard);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 打开守护界面
    /// </summary>
    public void PetOperate_OpenPetGuardUI()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.GuardInfo);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 守护装备与拆卸
    /// </summary>
    /// <param name="type"></param>
    /// <param name="petuid"></param>
    public void PetOperate_EquipGuardPet(PetEquipType type, int petuid)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Rasie_PetData, ReceiverGroup.Others);
        // The operation type is added last here. The receiver reads by key, so the order of Add
        // calls has no effect; the guard type enum is sent as an int and the action is
        // PetOperateEvent.Create.
        Data.HashData.Add((byte)OpParam.PetData_OperateParam, (int)type);
        Data.HashData.Add((byte)OpParam.PetData_OperateParam2, petuid);
        Data.HashData.Add((byte)OpParam.PetData_OperateType, (byte)PetOperateEvent.Create);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    #region 挑战战宠
    /// <summary>
    /// 开始后获取五个宠物列表
    /// </summary>
    public void rankchallenge_openslot()
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Rasie_ChallengePet, ReceiverGroup.Others);

        // Pet challenge requests share Rasie_ChallengePet, and ChallengePet_OperateType picks
        // Open, Buff, Refresh, BuyItem, Finish, GiftWard, Start or GetProcess.
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateType, (byte)ChallengePetOperate.Open);
        rd.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    /// <summary>
    /// 挑战buff选择
    /// </summary>
    /// <param name="op"></param>
    /// <param name="index"></param>
    public void rankchallenge_selectbuff(byte op, byte index)
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Rasie_ChallengePet, ReceiverGroup.Others);

        rd.HashData.Add((byte)OpParam.ChallengePet_OperateType, (byte)ChallengePetOperate.Buff);
        // Two byte values follow: the buff operation and its index.
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateParam, op);
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateParam2, index);
        rd.sendGroup = ReceiverGroup.MasterClient;

        EventDataQueue.Instance.EnRaiseData(rd);
    }

    /// <summary>
    /// 选buff
    /// </summary>
    public void rankchallenge_randbuff()
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Rasie_ChallengePet, ReceiverGroup.Others);

        rd.HashData.Add((byte)OpParam.ChallengePet_OperateType, (byte)ChallengePetOperate.Refresh);
        rd.sendGroup = ReceiverGroup.MasterClient;

        EventDataQueue.Instance.EnRaiseData(rd);
    }

    /// <summary>
    /// 购买血瓶
    /// </summary>
    public void rankchallenge_buytimes()
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Rasie_ChallengePet, ReceiverGroup.Others);

        rd.HashData.Add((byte)OpParam.ChallengePet_OperateType, (byte)ChallengePetOperate.BuyItem);
        rd.sendGroup = ReceiverGroup.MasterClient;

        EventDataQueue.Instance.EnRaiseData(rd);
    }

    public void rankchallenge_endlayer(byte nlayer, int nsecond, byte nscess)
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Rasie_ChallengePet, ReceiverGroup.Others);

        // Finish reports the layer byte, the time in seconds as an int and a result byte.
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateType, (byte)ChallengePetOperate.Finish);
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateParam, nlayer);
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateParam2, nsecond);
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateParam3, nscess);

        rd.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    /// <summary>
    /// 领取礼包
    /// </summary>
    /// <param name="ngifttype"></param>
    /// <param name="nlayer"></param>
    public void rankchallenge_getgift(byte ngifttype, byte nlayer)
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Rasie_ChallengePet, ReceiverGroup.Others);

        rd.HashData.Add((byte)OpParam.ChallengePet_OperateType, (byte)ChallengePetOperate.GiftWard);
        // The gift type and layer are both bytes.
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateParam, ngifttype);
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateParam2, nlayer);

        rd.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    public void rankchallenge_start(byte nlayer)
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Rasie_ChallengePet, ReceiverGroup.Others);

        rd.HashData.Add((byte)OpParam.ChallengePet_OperateType, (byte)ChallengePetOperate.Start);
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateParam, nlayer);
        rd.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    /// <summary>
    /// 分页查询进度
    /// </summary>
    /// <param name="npage"></param>
    public void getchallenge_info(byte npage)
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Rasie_ChallengePet, ReceiverGroup.Others);

        rd.HashData.Add((byte)OpParam.ChallengePet_OperateType, (byte)ChallengePetOperate.GetProcess);
        // Progress is requested one page at a time, with the page as a byte.
        rd.HashData.Add((byte)OpParam.ChallengePet_OperateParam, npage);
        rd.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(rd);
    }
    #endregion

    #region 平台活动
    public void GetPlatformReward(int plat, int activeindex)
    {
        RaiseEventData rd = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        rd.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GetPlatfomeReward);
        // The platform and activity index go into Param and Param2.
        rd.HashData.Add((byte)OpParam.Information_Param, plat);
        rd.HashData.Add((byte)OpParam.Information_Param2, activeindex);
        rd.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(rd);
    }

    public void GetPlugInReward(int sceneid, int combatpower)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GetPluginReward);
        // The scene id and power values are sent as two ints.
        Data.HashData.Add((byte)OpParam.Information_Param, sceneid);
        Data.HashData.Add((byte)OpParam.Information_Param2, combatpower);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion
    /// <summary>
    /// 打开奖励界面
    /// </summary>
    public void OpenJiangLiUI()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.OpenWardUI);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 发送活动时间
    /// </summary>
    /// <param name="msgtype"></param>
    public void Getservertime(byte msgtype)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.Get_ActiveTime);
        // The message type byte is the only parameter.
        Data.HashData.Add((byte)OpParam.Information_Param, msgtype);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);

    }


    /// <summary>
    /// 符文奖励
    /// </summary>
    public void OpenFuwenUI()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.FuwenInfo);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 求支线任务开启
    /// </summary>
    public void BranchMissionInfo()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_Achievement, ReceiverGroup.Others);
        // This uses the Raise_Achievement opcode, with the action under Achievement_Method.
        Data.HashData.Add((byte)OpParam.Achievement_Method, (byte)AchievementMethod.BranchInfo);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 怪物死亡
    /// </summary>
    /// <param name="copyid"></param>
    /// <param name="monsterid"></param>
    public void MonsterKillMsg(int copyid, int monsterid, int nDropId)
    {
        // Sent only in net mode while Game reports a connection. In any other state the call
        // returns silently and nothing is queued.
        if (Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected)
        {
            RaiseEventData Data = new RaiseEventData(OpCode.Material_Refresh_Material, ReceiverGroup.Others);
            Data.HashData.Add((byte)OpParam.Material_Refresh_Material_copyid, copyid);
            Data.HashData.Add((byte)OpParam.Material_Refresh_Material_monsterid, monsterid);
            Data.HashData.Add((byte)OpParam.Material_Refresh_Material_dropid, nDropId);
            Data.sendGroup = ReceiverGroup.MasterClient;
            EventDataQueue.Instance.EnRaiseData(Data);
        }
    }

    //-------------------伐木累----------------//

    /// <summary>
    /// 请求帮派副本次数
    /// </summary>
    public void GetGuildCopyInfo()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        // World copy requests share Raise_WorldCopy and choose the action with WorldCopy_Type; the
        // guild copy and hunting senders below differ only in that value.
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.GuildCopyCount);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 开启帮派图腾争夺战
    /// </summary>
    public void GuildOpenBattleUI()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.GuildBattleRequest);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 打开富豪狩猎界面
    /// </summary>
    public void GuildOpenHuntingUI()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.GuildMonsterOpen);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 进入富豪狩猎房间
    /// </summary>
    public void EnterGuildHuntingBossRoom()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.EnterGuildMonster);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 帮派狩猎时间到
    /// </summary>
    public void GuildMonsterTimeUseUp()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.oTimeout);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    //准备进入富豪战斗场景，怪物生成
    public void CreateGuildMonster()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.RichManRoom);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 离开帮派狩猎战斗界面
    /// </summary>
    public void LeaveGuildMonsterBattle()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.RichManClose);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 请求帮派狩猎排行榜
    /// </summary>
    public void GetGuildMonsterRank()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.RichManRank);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }


    /// <summary>
    /// 开启帮派图腾争夺战
    /// </summary>
    public void GuildOpenBattle()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.OPenBattle);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 领取副本次数
    /// </summary>
    /// <param name="nIndex"></param>
    public void GuildRandGet(byte nIndex)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.GetGuildCopyReward);
        // The index byte goes under WorldCopy_index.
        Data.HashData.Add(OpParam.WorldCopy_index, nIndex);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 领取帮派图腾战排名奖励
    /// </summary>
    public void GuildGetRankWard()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.GetWarRankReward);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }


    //守卫战，准备进入地图，怪物生成
    public void CreateGuildGuardMonster()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_WorldCopy, ReceiverGroup.Others);
        Data.HashData.Add(OpParam.WorldCopy_Type, (byte)WorldCopyCode.Request_Castle);
        // The castle id is read from GuildPKManager.MyManager.CastleID at the moment of the call,
        // so the request carries whatever value that manager holds then.
        Data.HashData.Add(OpParam.WorldCopy_GuildCastleId, GuildPKManager.MyManager.CastleID);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    #region 新手登陆
    /// <summary>
    /// 新手登陆翻牌
    /// </summary>
    public void OpenDailyRegisterUI()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.DayReward);
        // DayReward with param 0 opens the view; GetDailyRegisterGift sends 1 on the same type to
        // collect.
        Data.HashData.Add((byte)OpParam.Information_Param, (byte)0);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    /// <summary>
    /// 获取新手登陆奖励
    /// </summary>
    public void GetDailyRegisterGift()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.DayReward);
        Data.HashData.Add((byte)OpParam.Information_Param, (byte)1);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion
    ////****************技能
    //打开技能界面
    public void OpenSkillUI()
    {
        Dictionary<byte, object> Data = new Dictionary<byte, object>();
        // Skill-resource requests go straight to OpCustom on Raise_SkillResource_CustomOpCode,
        // with the action under ResourceInfo_Type.
        Data.Add((byte)OpParam.ResourceInfo_Type, (byte)OpReourceParam.GetSkillEquip);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_SkillResource_CustomOpCode, Data, true);
    }
    //升级关联技能
    public void SkillLvUp(int skillID)
    {
        Dictionary<byte, object> Data = new Dictionary<byte, object>();
        Data.Add((byte)OpParam.ResourceInfo_Type, (byte)OpReourceParam.Levelup);
        Data.Add((byte)OpParam.ResourceInfo_SkillID, skillID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_SkillResource_CustomOpCode, Data, true);
    }
    //关联一个技能
    public void FocusLvUp(int skillID, byte FocusIndex)
    {
        Dictionary<byte, object> Data = new Dictionary<byte, object>();
        Data.Add((byte)OpParam.ResourceInfo_Type, (byte)OpReourceParam.FocusLevelUp);
        Data.Add((byte)OpParam.ResourceInfo_SkillID, skillID);//SkillID
        Data.Add((byte)OpParam.ResourceInfo_FocusIndex, FocusIndex);//关联列表位置
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_SkillResource_CustomOpCode, Data, true);
    }
    //洗点
    public void ResetSkill(int skillID)
    {
        Dictionary<byte, object> Data = new Dictionary<byte, object>();
        Data.Add((byte)OpParam.ResourceInfo_Type, (byte)OpReourceParam.Reset);
        Data.Add((byte)OpParam.ResourceInfo_SkillID, skillID);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_SkillResource_CustomOpCode, Data, true);
    }
    //洗点
    public void ResetFocus(int skillID, byte FocusIndex)
    {
        Dictionary<byte, object> Data = new Dictionary<byte, object>();
        // Resets one linked slot of a skill: the skill id together with its slot index.
        Data.Add((byte)OpParam.ResourceInfo_Type, (byte)OpReourceParam.FocusReset);
        Data.Add((byte)OpParam.ResourceInfo_SkillID, skillID);
        Data.Add((byte)OpParam.ResourceInfo_FocusIndex, FocusIndex);//关联列表位置
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_SkillResource_CustomOpCode, Data, true);
    }

    //获取符文翻牌奖励数据
    public void ObtainCard()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.Card_Begin);
        // Card_Begin with param 1 asks for the data; BuyCards sends 0 on the same type.
        Data.HashData.Add((byte)OpParam.Information_Param, (byte)1);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    //购买翻牌
    public void BuyCards()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.Card_Begin);
        Data.HashData.Add((byte)OpParam.Information_Param, (byte)0);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }




    /// <summary>
    /// 雇佣军发包
    /// </summary>
    /// <param name="type"></param>
    public void SidekickEvents(SidekickType type)
    {
        Dictionary<byte, object> Data = new Dictionary<byte, object>();
        // The enum value is cast to byte and sent as the only entry on Raise_SidekickCustomOpCode.
        Data.Add((byte)OpParam.SidekickEventType, (byte)type);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_SidekickCustomOpCode, Data, true);
    }

    public void ApplySidekick(SidekickCostType type, long roleid)
    {
        Dictionary<byte, object> Data = new Dictionary<byte, object>();
        // The apply event sends the cost type as a byte and the target role's long id.
        Data.Add((byte)OpParam.SidekickEventType, (byte)SidekickEventType.Apply);
        Data.Add((byte)OpParam.SidekickApplyCostType, (byte)type);
        Data.Add((byte)OpParam.SidekickApplyRoleId, roleid);
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_SidekickCustomOpCode, Data, true);
    }


    /// <summary>
    /// 战斗 -By Castle Guardian
    /// </summary>
    /// <param name="playerid"></param>
    public void Castle_ChallengeGuardian(int nCastleID, long playerid, PKType type)
    {
        // Fires onShaLou first. It then sends a PKStart that carries the castle id but none of the
        // chest values that NetWork_PkStart includes.
        if (null != GlobalTools.Instance.onShaLou) { GlobalTools.Instance.onShaLou(true); }
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_PKStart, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.PKStart_CastleId, nCastleID);
        Data.HashData.Add(OpParam.PKStart_Type, (byte)type);
        Data.HashData.Add(OpParam.PKStart_ChallangerID, playerid);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void Castle_ChallengeGuardianEnd(long WinerId, long LossId, int nCastleID, int index, int LeftHP)
    {
        // The PK type is fixed at PKType.Guardian, and the guardian's index and remaining HP are
        // sent with the winner and loser ids.
        if (null != GlobalTools.Instance.onShaLou) { GlobalTools.Instance.onShaLou(true); }
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_PKEnd, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.PKEnd_CastleId, nCastleID);
        Data.HashData.Add(OpParam.PKEnd_Type, (byte)PKType.Guardian);
        Data.HashData.Add(OpParam.PkEnd_GuardianHP, LeftHP);
        Data.HashData.Add(OpParam.PKEnd_GuardianIndex, index);
        Data.HashData.Add(OpParam.PKEnd_WinerId, WinerId);
        Data.HashData.Add(OpParam.PKEnd_LossId, LossId);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    /// <summary>
    /// 将军墓战斗
    /// </summary>
    public void RobMine_Challenge(PKType type, long roleID)
    {
        // A PKStart carrying only the type and opponent id; onShaLou fires before it is built.
        if (null != GlobalTools.Instance.onShaLou) { GlobalTools.Instance.onShaLou(true); }
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_PKStart, ReceiverGroup.Others);
        Data.sendGroup = ReceiverGroup.MasterClient;
        Data.HashData.Add(OpParam.PKStart_Type, (byte)type);
        Data.HashData.Add(OpParam.PKStart_ChallangerID, roleID);
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    #region 获取facebook绑定后的奖励
    public void GetRewardAfterBindFaceBbookCpl()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        // The Facebook group sends only its Information_Type, except SendFacebookIDWhenSendGift,
        // which adds one id string.
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GetRewardAfterBindFaceBook);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void GetFacebookStaminaGift()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GetFacebookStaminaGift);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void SendFacebookIDWhenSendGift(string alreadySentGiftFaceBookID)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.SendFacebookIDWhenSendGift);
        Data.HashData.Add((byte)OpParam.Information_Param, alreadySentGiftFaceBookID);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void GetFaceBookIDAlreadySendGift()
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GetFaceBookIDAlreadySendGift);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    #region 设置各种UI是否已经打开过
    public void SetAlreadyOpenedGuidUI(byte guidType)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.SetAlreadyOpenedGuidUI);
        // The raw byte is passed straight through here, while GetIfGuidUIOpened takes the
        // GuidUIType enum and casts it.
        Data.HashData.Add((byte)OpParam.Information_Param, guidType);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }

    public void GetIfGuidUIOpened(GuidUIType guidUIType)
    {
        RaiseEventData Data = new RaiseEventData(OpCode.Raise_GetInformation, ReceiverGroup.Others);
        Data.HashData.Add((byte)OpParam.Information_Type, (byte)InformationType.GetIfGuidUIOpened);
        Data.HashData.Add((byte)OpParam.Information_Param, (byte)guidUIType);
        Data.sendGroup = ReceiverGroup.MasterClient;
        EventDataQueue.Instance.EnRaiseData(Data);
    }
    #endregion

    #region 服务器时间请求
    public void RequestServerTime()
    {
        // The server time request goes out with a null parameter dictionary; the opcode alone is
        // the message.
        Game.Instance.GetPeer().OpCustom((byte)OpCode.Raise_ServerTime_CustomOpCode, null, true);
    }
    #endregion
}

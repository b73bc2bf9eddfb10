/*
 * Unpacks server messages that arrive as Photon Hashtables into client state. The messages cover
 * branch missions, boss challenge counters, the friend, blocked and stranger lists, another
 * player's profile and gear, copy clean-out loot and copy status, and multiplayer copy teams. Each
 * handler reads values under small byte keys and casts them to fixed types, so a missing or
 * differently typed value throws. It then writes the result into singleton managers
 * (BranchMissionManager, RelationshipManager, Hero, CopyManager, OtherRoleInfo). It tells the UI
 * to refresh by queuing a GameETypes event on Game.Instance or by calling a stored delegate.
 * Writes to the relationship lists and to OtherRoleInfo are partly wrapped in
 * Game.EnterMutex/RealseMutex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

//客户端响应逻辑分流

public partial class GlobalTools
{
    /// <summary>
    /// Does nothing until mTemp is set. The "as" cast yields null when the registered frame is
    /// missing or is not a UINewFuBenFrame, and in that case the data is not pushed.
    /// </summary>
    private void onCallBack()
    {
        if (mTemp == null)
        {
            return;
        }
        UINewFuBenFrame mframe = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NEW_FUBEN_FRAME_ELEM) as UINewFuBenFrame;
        if (mframe != null)
        {
            mframe.SetFubenFrame(mTemp);
        }
    }

    /// <summary>
    /// Key 0 holds the event code. The whole table is passed on, so each target handler reads its
    /// own keys (1, 2, ...) from the same table. Codes other than the two listed are ignored.
    /// </summary>
    public void CommonEventResolve(Hashtable ht)
    {
        if (ht == null)
            return;

        byte type = (byte)ht[(byte)0];
        switch (type)
        {
            case (byte)EventCodes.EventCodes_MissionInfo:
                UpdateBranchMission(ht);
                break;
            case (byte)EventCodes.EventCodes_OpenMissionReward:
                UpdateBranchReward(ht);
                break;
        }
    }

    //刷新分支任务岑月可完成任务ID
    public void UpdateBranchReward(Hashtable ht)
    {
        if (ht == null)
            return;
        // Keys 1 and 2 are stored as received, overwriting the previous values. The manager's
        // completion callback runs only after both are written, and onShaLou(false) follows it.
        int nCompletedMissionGroup = (int)ht[(byte)1];
        int nDoingMissionsGroup = (int)ht[(byte)2];

        BranchMissionManager.MyManager.m_nCompletedMission = nCompletedMissionGroup;
        BranchMissionManager.MyManager.m_nDoingMission = nDoingMissionsGroup;
        if (BranchMissionManager.MyManager.onCompleteBranceMission != null)
            BranchMissionManager.MyManager.onCompleteBranceMission();

        if (onShaLou != null)
        {
            onShaLou(false);
        }
    }

    //刷新分支任务列表
    public void UpdateBranchMission(Hashtable ht)
    {
        if (ht == null)
            return;
        // Key 1 holds a nested table with the mission ID under 1, the status byte under 2 and the
        // progress count under 3.
        Hashtable param = (Hashtable)ht[(byte)1];
        int missionID = (int)param[(byte)1];
        int Num = (int)param[(byte)3];
        byte status = (byte)param[(byte)2];

        // A mission that is unknown and already collected is never stored. A known mission is
        // updated in place and then dropped from m_MissionShow once its status becomes collected.
        if (!BranchMissionManager.MyManager.m_MissionShow.ContainsKey(missionID))
        {
            SingleBranchMission mission = new SingleBranchMission();
            mission.m_MissionID = missionID;
            mission.m_nNum = Num;
            mission.m_RewardStatus = (GiftStatus)status;
            if (status != (byte)GiftStatus.GiftStatus_Collected)
            {
                BranchMissionManager.MyManager.m_MissionShow.Add(missionID, mission);
            }
        }
        else
        {
            SingleBranchMission mission = BranchMissionManager.MyManager.m_MissionShow[missionID];
            mission.m_nNum = Num;
            mission.m_RewardStatus = (GiftStatus)status;
            if (status == (byte)GiftStatus.GiftStatus_Collected)
            {
                if (BranchMissionManager.MyManager.m_MissionShow.ContainsKey(missionID))
                {
                    BranchMissionManager.MyManager.m_MissionShow.Remove(missionID);
                }
            }
        }

        //显示任务完成提示
        if (status == (byte)GiftStatus.GiftStatus_Completed && BranchMissionManager.MyManager.m_MissionShow.ContainsKey(missionID))
        {
            UIFontEffectManager.AddFontEffect("BranchMissionCompletetip", new string[] { BranchMissionManager.MyManager.m_MissionShow[missionID].Name }, true, 3.0f, 0.2f, 0.0f, 0.3f, 0, false, false, 0, 20, 20);
        }

        // Runs after the dictionary has been added to, updated or trimmed. The two manager
        // callbacks and onShaLou(false) fire after it, in that order.
        BranchMissionManager.MyManager.UpdateMission();

        if (BranchMissionManager.MyManager.onCompleteBranceMission != null)
            BranchMissionManager.MyManager.onCompleteBranceMission();
        if(BranchMissionManager.MyManager.onRefreshMissionUI!=null)
            BranchMissionManager.MyManager.onRefreshMissionUI();
        
        if (onShaLou != null)
        {
            onShaLou(false);
        }
    }

    public void UpdateChallageInfo(Hashtable ht)
    {
        if (ht == null)
            return;

        // Keys 1, 2 and 3 carry the daily reset count, the boss HP and the challenge count. All
        // three overwrite the hero's role data.
        int nTodayResetChallageTime = (int)ht[(byte)1];
        int hp = (int)ht[(byte)2];
        int nChallageTime = (int)ht[(byte)3];

        Hero.MyHero.myRoleData.m_nTodayResetChallengeTime = nTodayResetChallageTime;
        Hero.MyHero.myRoleData.m_nBossHP = hp;
        Hero.MyHero.myRoleData.m_nChallengeTime = nChallageTime;
    }

    public void UpdateOtherData(Hashtable ht)
    {
        if (ht == null)
            return;
        // Keys 2 and 3 are read before the switch, so they must be present even for change types
        // that are not handled.
        byte changeType = (byte)ht[(byte)1];

        int nData1 = (int)ht[(byte)2];
        int nData2 = (int)ht[(byte)3];

        switch (changeType)
        {
            case (byte)OtherChangeStatus.ReChargeFubenChallageMap:
                // For this change type nData1 becomes the challenge count and nData2 the boss HP;
                // every other type is read and dropped.
                Hero.MyHero.myRoleData.m_nChallengeTime = nData1;
                Hero.MyHero.myRoleData.m_nBossHP = nData2;
                break;
        }
    }

    // One role of the friend, blocked or stranger list, in the table layout the server sends.
    private Friend ReadFriend(Hashtable hVal)
    {
        Friend f = new Friend();
        // Keys are E_HeroAttr values narrowed to byte. The role is marked online when Attr0 is
        // above zero, e.g. 0 gives offline and 1 gives online.
        f.m_nRoleID = (long)hVal[(byte)(int)E_HeroAttr.E_HeroAttr_Handle];
        f.m_Name = (string)hVal[(byte)(int)E_HeroAttr.E_HeroAttr_Name];
        f.m_nLevel = (int)hVal[(byte)(int)E_HeroAttr.E_HeroAttr_Level];
        f.m_nRoleType = (int)hVal[(byte)(int)E_HeroAttr.E_HeroAttr_Attr3];
        f.m_nSex = (int)hVal[(byte)(int)E_HeroAttr.E_HeroAttr_Attr2];
        int tempStatus = (int)hVal[(byte)(int)E_HeroAttr.E_HeroAttr_Attr0];
        f.m_bOnline = tempStatus > 0;
        return f;
    }

    public void UpdateFriends(Hashtable list)
    {
        if (list == null)
            return;
        // The outer keys of the message are ignored; only each entry's value table is parsed. The
        // clear runs outside the mutex, and each Add is locked on its own.
        RelationshipManager.MyRelationshipManager.m_Friends.Clear();
        foreach (DictionaryEntry entry in list)
        {
            Friend f = ReadFriend((Hashtable)entry.Value);
            Game.EnterMutex();
            RelationshipManager.MyRelationshipManager.m_Friends.Add(f.m_nRoleID, f);
            Game.RealseMutex();
        }
        Game.Instance.AddNewEvent(GameETypes.UI_FRIENDs);
    }

    public void UpdateBadGuys(Hashtable list, short bType)
    {
        if (list == null)
            return;
        // Only the clear runs under the mutex; a type of 1 empties the blocked list and refills
        // it from the message, and any other value empties the strangers.
        Game.EnterMutex();
        if (bType == 1)
            RelationshipManager.MyRelationshipManager.m_BadGuys.Clear();
        else
            RelationshipManager.MyRelationshipManager.m_Strangers.Clear();
        Game.RealseMutex();
        // For any type other than 1 the entries are never read, so after this call the stranger
        // list stays empty until UpdateStrangers refills it.
        if (bType == 1)
        {
            foreach (DictionaryEntry entry in list)
            {
                Friend f = ReadFriend((Hashtable)entry.Value);
                RelationshipManager.MyRelationshipManager.AddBadGuy(f);
            }
        }
        // The queued UI event matches whichever list was cleared above.
        if (bType == 1)
            Game.Instance.AddNewEvent(GameETypes.UI_BADGUYS);
        else
            Game.Instance.AddNewEvent(GameETypes.UI_STRANGER);
    }
    /// <summary>
    /// Same rebuild as UpdateFriends, but neither the clear nor the adds take the mutex.
    /// </summary>
    public void UpdateStrangers(Hashtable list)
    {
        if (list == null)
            return;
        RelationshipManager.MyRelationshipManager.m_Strangers.Clear();
        foreach (DictionaryEntry entry in list)
        {
            Friend f = ReadFriend((Hashtable)entry.Value);
            RelationshipManager.MyRelationshipManager.m_Strangers.Add(f.m_nRoleID, f);
        }
        Game.Instance.AddNewEvent(GameETypes.UI_STRANGER);
    }

    public void FriendOperate(Hashtable list)
    {
        if (list == null)
            return;
        // Nothing but the UI_FRIENDs refresh at the end happens unless the flag is 1. The
        // application type under MyGuildType then picks the outcome.
        byte result = (byte)list[(byte)(int)E_MessageParam.E_MessageParam_Flag];
        if (result == 1)
        {
            byte nType = (byte)list[(byte)(int)E_MessageParam.E_MessageParam_MyGuildType];
            // Every outcome, success or failure, produces both a chat line and a font-effect tip
            // built from the same localization key.
            chatInfor info = new chatInfor();
            info.channel = 4;
            string tipkey = string.Empty;
            switch (nType)
            {
                case (byte)E_ApplicationType.E_ApplicationType_AddFriend:
                    {
                        // The new friend's fields sit flat in the top-level table, under the same
                        // E_HeroAttr keys ReadFriend uses on nested tables.
                        Friend friend = new Friend();
                        friend.m_nRoleID = (long)list[(byte)(int)E_HeroAttr.E_HeroAttr_Handle];
                        friend.m_Name = (string)list[(byte)(int)E_HeroAttr.E_HeroAttr_Name];
                        friend.m_nLevel = (int)list[(byte)(int)E_HeroAttr.E_HeroAttr_Level];
                        friend.m_nSex = (int)list[(byte)(int)E_HeroAttr.E_HeroAttr_Attr2];
                        friend.m_nRoleType = (int)list[(byte)(int)E_HeroAttr.E_HeroAttr_Attr3];
                        int tempStatus = (int)list[(byte)(int)E_HeroAttr.E_HeroAttr_Attr0];
                        friend.m_bOnline = tempStatus > 0;
                        RelationshipManager.MyRelationshipManager.AddFriend(friend);
                        tipkey = "AddFriendSuccess";
                    }
                    break;
                case (byte)E_ApplicationType.E_ApplicationType_Friend_OverLimitNum:
                    tipkey = "AddFriendFailOverLimitCount";
                    break;
                case (byte)E_ApplicationType.E_ApplicationType_Friend_Redundant:
                    tipkey = "AddFriendFailAlreadyExists";
                    break;
                case (byte)E_ApplicationType.E_ApplicationType_Friend_Self:
                    tipkey = "AddFriendFailAddSelf";
                    break;
                case (byte)E_ApplicationType.E_ApplicationType_Friend_NotOnLine:
                    tipkey = "AddFriendFailNotOnLineOrNameError";
                    break;
                default:
                    string name = (string)list[(byte)(int)E_HeroAttr.E_HeroAttr_Name];
                    tipkey = "AddFriendFail";
                    break;
            }
            info.content = Localization.instance.Get(tipkey);

            // The event payload is the tip key, a null slot and true.
            object[] tempObj2 = { tipkey, null, 1 == 1 };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, tempObj2);
            ShowChat(info);
        }
        // Queued whether or not the flag was 1, so the friend UI refreshes after every reply.
        Game.Instance.AddNewEvent(GameETypes.UI_FRIENDs);
    }
    public void BadGuyOperate(Hashtable list)
    {
        if (list == null)
            return;
        // Only a flag of 1 with the AddBadguy type adds an entry, read flat from the message like
        // the friend reply. Any other type with flag 1 is just logged, and UI_BADGUYS is queued in
        // every case.
        byte result = (byte)list[(byte)(int)E_MessageParam.E_MessageParam_Flag];
        if (result == 1)
        {
            byte nType = (byte)list[(byte)(int)E_MessageParam.E_MessageParam_MyGuildType];
            if (nType == (byte)E_ApplicationType.E_ApplicationType_AddBadguy)
            {
                Friend f = new Friend();
                f.m_nRoleID = (long)list[(byte)(int)E_HeroAttr.E_HeroAttr_Handle];
                f.m_Name = (string)list[(byte)(int)E_HeroAttr.E_HeroAttr_Name];
                f.m_nLevel = (int)list[(byte)(int)E_HeroAttr.E_HeroAttr_Level];
                f.m_nSex = (int)list[(byte)(int)E_HeroAttr.E_HeroAttr_Attr2];
                f.m_nRoleType = (int)list[(byte)(int)E_HeroAttr.E_HeroAttr_Attr3];
                int tempStatus = (int)list[(byte)(int)E_HeroAttr.E_HeroAttr_Attr0];
                f.m_bOnline = tempStatus > 0;
                RelationshipManager.MyRelationshipManager.AddBadGuy(f);
            }
            else
            {
                UTools.__LogInfo("add friend error ");
            }
        }
        Game.Instance.AddNewEvent(GameETypes.UI_BADGUYS);
    }
    public void ShowOtherRoleInfo(Hashtable list)
    {
        if (list == null)
            return;
        // The whole parse runs under the mutex. The finally block releases it even when a cast
        // throws partway, and OnShowTarget is called only after release.
        Game.EnterMutex();
        try
        {
        // Resets the shared instance first, so none of the previously viewed role's values carry
        // into the new profile.
        OtherRoleInfo.Instance.Clear();
        OtherRoleInfo.Instance.nRoleID = (long)list[(byte)EHero_RoleInfoProp.RoleID];
        OtherRoleInfo.Instance.name = (string)list[(byte)EHero_RoleInfoProp.RoleName];
        OtherRoleInfo.Instance.roleType = (int)list[(byte)EHero_RoleInfoProp.RoleType];
        OtherRoleInfo.Instance.roleSex = (int)list[(byte)EHero_RoleInfoProp.RoleSex];
        OtherRoleInfo.Instance.Level = (int)list[(byte)EHero_RoleInfoProp.Level];
        OtherRoleInfo.Instance.nPow = (int)list[(byte)EHero_RoleInfoProp.AttackClass];
        OtherRoleInfo.Instance.nVipLevel = (int)list[(byte)EHero_RoleInfoProp.VipLevel];
        OtherRoleInfo.Instance.pkIndex = (int)list[(byte)EHero_RoleInfoProp.Pknum];
        OtherRoleInfo.Instance.peerlevel = (int)list[(byte)EHero_RoleInfoProp.Honor];
        OtherRoleInfo.Instance.guildname = (string)list[(byte)EHero_RoleInfoProp.GuildName];
        //接受其他玩家装备信息
        Hashtable allInfo = (Hashtable)list[(byte)EHero_RoleInfoProp.CurEquipModel];
        // Each gear slot's model ID is read from the nested table under the EquipPart key; all six
        // slots must be present.
        OtherRoleInfo.Instance.EquipModel_Weapon = (int)allInfo[(byte)EquipPart.EquipPart_Weapon];
        OtherRoleInfo.Instance.EquipModel_Head = (int)allInfo[(byte)EquipPart.EquipPart_Helmet];
        OtherRoleInfo.Instance.EquipModel_Body = (int)allInfo[(byte)EquipPart.EquipPart_Clothes];
        OtherRoleInfo.Instance.EquipModel_Hand =(int)allInfo[(byte)EquipPart.EquipPart_Glove];
        OtherRoleInfo.Instance.EquipModel_Shoes = (int)allInfo[(byte)EquipPart.EquipPart_Boot];
        OtherRoleInfo.Instance.EquipModel_Shoulder = (int)allInfo[(byte)EquipPart.EquipPart_Sholder];

        //获取物品信息
        Hashtable othershowequipinfo = (Hashtable)list[(byte)36];

        // Each entry's value is one item table. Its ID, strengthen level and gem level come first,
        // because NetCreateNewItem needs them, and items it cannot build are skipped.
        foreach (DictionaryEntry entry in othershowequipinfo)
        {
            //解析物品包
            Hashtable table = (Hashtable)entry.Value;
            int nItemStrenthenLvType = (int)table[(byte)RetInvInfo_Prop.strenthlevel];
            int nItem_id = (int)table[(byte)RetInvInfo_Prop.itemid];
            byte gemLv = (byte)table[(byte)RetInvInfo_Prop.nLevel];

            //创建物品
            InvGameItem newItem = InvGameItem.NetCreateNewItem(nItem_id, nItemStrenthenLvType, gemLv);
            if (newItem == null)
            {
                continue;
            }
            newItem.m_ItemNum = 1;

            //额外随机属性
            Hashtable extraattribute = (Hashtable)table[(byte)RetInvInfo_Prop.RandomAttr];
            // The random attribute table is a flat run of triples keyed from byte 1: ID, value,
            // quality. The loop reads three keys per pass, e.g. Count 6 gives two attributes from
            // keys 1-3 and 4-6.
            for (byte i = 1; i <= extraattribute.Count; )
            {
                ExtraAttr temp = new ExtraAttr();
                //词条id
                temp.m_Index = (ItemAddAttr)(int)extraattribute[i++];
                //词条值
                temp.m_Attr = (int)extraattribute[i++];
                //词条品级
                temp.m_nQuality = (int)extraattribute[i++];
                // Only these extra attributes get an item level, taken from the ItemCreate rule of
                // the item's base type; the base attributes below do not.
                temp.m_nItemLv = ItemCreate.dic[(int)newItem.baseItem.CreateRule].Level1;
                newItem.m_ExAttr.Add(temp);
            }
            //基础四个属性
            Hashtable randattribute = (Hashtable)table[(byte)RetInvInfo_Prop.nBaseAttrs];
            // Same triple layout as above, filling m_RandomAttr instead.
            for (byte i = 1; i <= randattribute.Count; )
            {
                ExtraAttr temp = new ExtraAttr();
                //词条id
                temp.m_Index = (ItemAddAttr)(int)randattribute[i++];
                //词条值
                temp.m_Attr = (int)randattribute[i++];
                //词条品级
                temp.m_nQuality = (int)randattribute[i++];
                newItem.m_RandomAttr.Add(temp);
            }

            //强化属性
            Hashtable nJingLianAttr = (Hashtable)table[(byte)RetInvInfo_Prop.nJingLianAttr];
            // The refine table may be absent. When present, key k fills m_AddAttr[k - 1], e.g.
            // keys 1..3 fill slots 0..2.
            if (nJingLianAttr != null)
            {
                byte k = 1;
                for (k = 1; k <= nJingLianAttr.Count; k++)
                {
                    newItem.m_AddAttr[k - 1] = (int)nJingLianAttr[k];
                }
            }

            //解析插孔信息
            Hashtable socketInfos = (Hashtable)table[(byte)RetInvInfo_Prop.Sockets];
            // Socket key j maps to slot j - 1 and is used only for IronClad and WEAPON_Wear items.
            // For other item types the loop runs but stores nothing.
            byte j = 1;
            for (j = 1; j <= socketInfos.Count; j++)
            {
                int tempGemID = (int)socketInfos[j];
                if ((int)newItem.baseItem.type == (int)ItemType.IronClad ||
                      (int)newItem.baseItem.type == (int)ItemType.WEAPON_Wear)
                {
                    // The loop stops if the item has no socket array or the message lists more
                    // sockets than it holds. For example, 3 sockets sent for a 2-slot item store
                    // keys 1 and 2 only.
                    if (null == newItem.mSocket)
                        break;
                    if (null != newItem.mSocket && j - 1 >= newItem.mSocket.Length)
                        break;

                    // A gem item is created only for IDs found in itemconfig, but the raw ID is
                    // recorded in mSocketState either way.
                    if (itemconfig.dic.ContainsKey(tempGemID))
                        newItem.mSocket[j - 1] = InvGameItem.createNewItem(tempGemID);
                    newItem.mSocketState[j - 1] = tempGemID;
                }
            }
            //装备穿戴之
            if ((int)newItem.baseItem.type == (int)ItemType.IronClad)
            {
                // IronClad items go into equipments[EQslot - 1], and WEAPON_Wear items are flagged
                // m_bOthers and go into FashionEquipments[EQslot - 2]. For example, EQslot 3 maps
                // to index 2 and index 1 respectively. Items of any other type are parsed but not
                // kept.
                OtherRoleInfo.Instance.equipments[((int)newItem.baseItem.EQslot - 1)] = newItem;
            }
            else if ((int)newItem.baseItem.type == (int)ItemType.WEAPON_Wear)
            {
                newItem.m_bOthers = true;
                OtherRoleInfo.Instance.FashionEquipments[((int)newItem.baseItem.EQslot - 2)] = newItem;
            }
        }
        // The wing table is optional. When it is missing, the wing fields keep whatever Clear
        // left. An ID above zero builds the wing item from itemconfig and WingManager, and any
        // other ID clears the wing model and item.
        Hashtable WingEquip = (Hashtable)list[(byte)58];
        if (WingEquip != null)
        {
            int nWingId = (int)WingEquip[(byte)0];
            byte nWingLevel = (byte)WingEquip[(byte)1];
            int[] nWingStar = (int[])WingEquip[(byte)2];

            if (nWingId > 0)
            {
                OtherRoleInfo.Instance.EquipModel_Wing =  (int)itemconfig.dic[nWingId].eqpartID;
                OtherRoleInfo.Instance.Wing = InvGameItem.createNewItem(nWingId);
                OtherRoleInfo.Instance.Wing.m_ExAttr = WingManager.MyWingManager.WingAttr(nWingId);
            }
            else
            {
                OtherRoleInfo.Instance.EquipModel_Wing = -1;
                OtherRoleInfo.Instance.Wing = null;
            }
        }

        }
        finally
        {
            Game.RealseMutex();
        }
        if (OnShowTarget != null)
        {
            OnShowTarget();
        }
    }
    public void ReturnCleanOut(Hashtable list)
    {
        if (list == null)
            return;
        // Each loot table is a flat run of pairs keyed from byte 0, with the item ID at even keys
        // and the count at odd keys. For example, Count 4 yields two loot entries from keys 0-1
        // and 2-3.
        int moneyNum = (int)list[(byte)CopyCleanoutRet.OtherMoney];
        int exp = (int)list[(byte)CopyCleanoutRet.OtherExp];
        int nSellMoney = (int)list[(byte)CopyCleanoutRet.SaleGetMoney];
        int nSkillPoint = (int)list[(byte)CopyCleanoutRet.SkillPoint];
        Hashtable NormalLoot = (Hashtable)list[(byte)CopyCleanoutRet.GoodsLoot];
        Hashtable DisenchantLoot = (Hashtable)list[(byte)CopyCleanoutRet.DecomposeLoot];
        Hashtable SaleLoot = (Hashtable)list[(byte)CopyCleanoutRet.saleLoot];
        // The new gain is appended to the list GetLoot returns, after any gains already in it, and
        // the UI is told through UI_COPYCLEANOUT.
        List<CleanoutGain> cleanoutList = CopyManager.MyCopyManager.GetLoot();
        CleanoutGain tempGain = new CleanoutGain();
        tempGain.m_nExp = exp;
        tempGain.m_nMoney = moneyNum;
        tempGain.m_nSp = nSkillPoint;
        tempGain.m_nSellMoney = nSellMoney;
        for (byte i = 0; i < NormalLoot.Count; )
        {
            loot tloot = new loot();
            tloot.m_nID = (int)NormalLoot[i++];
            tloot.m_nNum = (int)NormalLoot[i++];
            tempGain.NormalLoot.Add(tloot);
        }
        for (byte i = 0; i < DisenchantLoot.Count; )
        {
            loot tloot = new loot();
            tloot.m_nID = (int)DisenchantLoot[i++];
            tloot.m_nNum = (int)DisenchantLoot[i++];
            tempGain.DisenchantLoot.Add(tloot);
        }
        for (byte i = 0; i < SaleLoot.Count; )
        {
            loot tloot = new loot();
            tloot.m_nID = (int)SaleLoot[i++];
            tloot.m_nNum = (int)SaleLoot[i++];
            tempGain.SaleLoot.Add(tloot);
        }
        cleanoutList.Add(tempGain);
        Game.Instance.AddNewEvent(GameETypes.UI_COPYCLEANOUT);
        // The clean-out tag is optional. When present, it is queued as a one-element payload after
        // the main clean-out event.
        if (list.ContainsKey((byte)HaveOrNotCleanOutProp.HaveOrNotCleanOut))
        {
            int nTag = (int)list[(byte)HaveOrNotCleanOutProp.HaveOrNotCleanOut];

            object[] tempObject = new object[] { nTag };
            Game.Instance.AddNewEvent(GameETypes.Copy_CleanoutReturn, tempObject);
        }
    }

    public void ReturnCopyInfo(Hashtable list)
    {
        if (list == null)
            return;
        // When the status dictionary is null, the method returns before the star total is reset,
        // so the old total stays.
        if (Hero.MyHero.myRoleData.m_SingleCopyStatus == null)
            return;
        // The star total is rebuilt on each message and counts both known and newly added copies.
        CopyManager.MyCopyManager.nCopyClearanceStarCount = 0;

        // Each entry's value holds one copy's status. For example, two copies reporting 3 and 2
        // stars leave the total at 5, whether they were already known or newly added.
        foreach (DictionaryEntry entry in list)
        {
            Hashtable hVal = (Hashtable)entry.Value;
            int copyID = (int)hVal[(byte)CopyStatusAttr.CopyId];
            int[] nCopyLevel = (int[])hVal[(byte)CopyStatusAttr.CopyLevel];
            int nStar = (int)hVal[(byte)CopyStatusAttr.CopyStatus];
            int nEnterTime = (int)hVal[(byte)CopyStatusAttr.SweepNum];
            int[] nRewardStatus = (int[])hVal[(byte)CopyStatusAttr.RewardStatus];
            int nBuyTime = (int)hVal[(byte)CopyStatusAttr.BuyTime];
            // Known copies are updated field by field. Unknown copies get a new CopyStatus holding
            // the same fields except the buy count.
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(copyID))
            {
                Hero.MyHero.myRoleData.m_SingleCopyStatus[copyID].m_nCopyLevel = nCopyLevel;
                Hero.MyHero.myRoleData.m_SingleCopyStatus[copyID].m_nStar = nStar;
                Hero.MyHero.myRoleData.m_SingleCopyStatus[copyID].m_nEnterTime = nEnterTime;
                Hero.MyHero.myRoleData.m_SingleCopyStatus[copyID].m_nRewardStatus = nRewardStatus;
                Hero.MyHero.myRoleData.m_SingleCopyStatus[copyID].m_nBuyTime = nBuyTime;
                CopyManager.MyCopyManager.nCopyClearanceStarCount += nStar;
            }
            else
            {
                Hero.MyHero.myRoleData.m_SingleCopyStatus.Add(copyID, new CopyStatus
                {
                    m_nCopyID = copyID,
                    m_nCopyLevel = nCopyLevel,
                    m_nStar = nStar,
                    m_nEnterTime = nEnterTime,
                    m_nRewardStatus = nRewardStatus
                });
                CopyManager.MyCopyManager.nCopyClearanceStarCount += nStar;
            }
        }
        Game.Instance.AddNewEvent(GameETypes.UI_FUBEN);
    }

    //重置或镜像副本
    public void ReturnEliteCopyStatus(Hashtable list)
    {
        if (list == null)
            return;
        if (Hero.MyHero.myRoleData.m_SingleCopyStatus == null)
            return;
        // Key 1 lists copy IDs and key 2 gives the active flag applied to all of them. The foreach
        // casts each element to int, and each ID is looked up straight in m_SingleCopyStatus.
        ArrayList copys = (ArrayList)list[(byte)1];
        bool bEnable = (bool)list[(byte)2];
        foreach (int copyid in copys)
        {
            Hero.MyHero.myRoleData.m_SingleCopyStatus[copyid].m_bActive = bEnable;
        }
    }

    //任务更新 通知
    public void UpdateMissionInfo(Hashtable list)
    {
        if (list == null)
            return;
        // Forwards the mission ID and the value under MissionStatus as a two-element payload, in
        // that order, without touching local mission data.
        int MissionID = (int)list[(byte)MissionProp.MissionID];
        int nNum = (int)list[(byte)MissionProp.MissionStatus];
        object[] tempObject = new object[] { MissionID, nNum };
        Game.Instance.AddNewEvent(GameETypes.MISSION_UPDATE, tempObject);
    }

    #region 多人副本

    //匹配成功
    public void MatchOk(Hashtable list)
    {
        // Stores the ready ID (key 2) and the copy ID (key 1). The players table under key 3 is
        // passed raw to the UI; m_MultiPlayerList is not filled here.
        long nGameReadyID = (long)list[(byte)2];
        int nCopyID = (int)list[(byte)1];
        CopyManager.MyCopyManager.m_nMultiGameReadyID = nGameReadyID;
        CopyManager.MyCopyManager.m_nMultiGameCopyID = nCopyID;
        Hashtable PlayersInfo = (Hashtable)list[(byte)3];
        object[] tempObject = new object[] { PlayersInfo };
        Game.Instance.AddNewEvent(GameETypes.Muti_copy_update, tempObject);
    }

    //准备或取消准备回应
    public void ReadyOk(Hashtable list)
    {
        if (list == null)
            return;
        long nGameReadyID = (long)list[(byte)2];
        bool bReady = (bool)list[(byte)4];
        long roleid = (long)list[(byte)3];
        // A reply whose ready ID differs from the current match is ignored, with no status change
        // and no event. For a match, each listed player with that role ID switches between Ready
        // and Idle.
        if (CopyManager.MyCopyManager.m_nMultiGameReadyID == nGameReadyID)
        {
            //更改状态
            foreach (MultiPlayerInfo one in CopyManager.MyCopyManager.m_MultiPlayerList)
            {
                if (one.m_nRoleID == roleid)
                {
                    one.m_Status = bReady ? MultipleStatus.MultipleStatus_Ready : MultipleStatus.MultipleStatus_Idle;

                }
            }
            Game.Instance.AddNewEvent(GameETypes.Muti_copy_updateteaminfo);
        }
    }

    //有人请求加入队伍回应
    public void AskInto(Hashtable list)
    {
        if (list == null)
            return;

        bool bRet = (bool)list[(byte)5];

        // On failure, key 6 carries an optional error code that goes to ResolveMatchTeamError. The
        // success-path keys are not read.
        if (bRet == false)
        {
            //常规逻辑错误消息响应
            if (list.ContainsKey((byte)6))
            {
                byte ErrorCode = (byte)list[(byte)6];

                ResolveMatchTeamError(ErrorCode);
            }
            
            return;
        }

        int copyID = (int)list[(byte)2];
        string applyName = (string)list[(byte)4];
        long nApply = (long)list[(byte)1];
        // The invitation reaches the UI only while m_bRejectInvite is true and the network check
        // passes.
        if (CopyManager.m_bRejectInvite)
        {
            if (Game.Instance.NetWorkOk())
            {
                // Only the multi-stairs and deadly-battle copy types forward the invitation, both
                // with the payload name, copy ID and applicant ID; other types drop it. The copy
                // ID must exist in CopyConfig.dic.
                int nCopyType = CopyConfig.dic[copyID].m_nCopyType;

                if (nCopyType == (int)EFubenType.EFubenType_MultiStairs)
                {
                    //无尽之塔
                    object[] tempObject = new object[] { applyName, copyID, nApply };
                    Game.Instance.AddNewEvent(GameETypes.Muti_copy_Receive_Invitation, tempObject);

                }
                else if (nCopyType == (int)EFubenType.EFubenType_MultiDeadlyBattle)
                {
                    //异界生存战
                    object[] tempObject = new object[] { applyName, copyID, nApply };
                    Game.Instance.AddNewEvent(GameETypes.Muti_copy_Receive_Invitation, tempObject);
                }
            }
        }
    }

    //其他玩家加入队伍
    public void OtherIntoTeam(Hashtable list)
    {
        if (list == null)
            return;
        long nApply = (long)list[(byte)1];
        string name = (string)list[(byte)2];
        int level = (int)list[(byte)4];
        int nSex = (int)list[(byte)3];
        int nRoleType = (int)list[(byte)5];
        // A join is recorded only while fewer than three members are listed. With three already
        // present, the message changes nothing and queues no event.
        if (CopyManager.MyCopyManager.m_MultiPlayerList.Count < 3)
        {
            MultiPlayerInfo one = new MultiPlayerInfo();
            one.m_nLevel = level;
            one.m_nRoleID = nApply;
            one.m_Name = name;
            one.m_nRoleType = nRoleType;
            one.m_Status = MultipleStatus.MultipleStatus_Idle;
            CopyManager.MyCopyManager.m_MultiPlayerList.Add(one);
            Game.Instance.AddNewEvent(GameETypes.Muti_copy_updateteaminfo);
        }
    }

    //得到队伍信息
    public void GetTeamMemberInfo(Hashtable list)
    {
        if (list == null)
            return;
        // The raw table is wrapped as the only element of the event payload.
        object[] tempObject = new object[] { list };
        Game.Instance.AddNewEvent(GameETypes.Muti_copy_teaminfo, tempObject);
    }

    //有人离开队伍
    public void LeaveTeam(Hashtable list)
    {
        if (list == null)
            return;
        long nLeaveId = (long)list[(byte)1];
        bool bForce = (bool)list[(byte)2];
        // A forced leave, or the local hero leaving, resets the copy ID, leader ID, ready ID and
        // member list to empty and closes the team UI.
        if (bForce || nLeaveId == Hero.MyHero.myRoleData.RoleID)
        {
            CopyManager.MyCopyManager.m_nMultiGameCopyID = 0;
            CopyManager.MyCopyManager.m_nMultiGameLeaderID = 0L;
            CopyManager.MyCopyManager.m_nMultiGameReadyID = 0L;
            CopyManager.MyCopyManager.m_MultiPlayerList.Clear();
            Game.Instance.AddNewEvent(GameETypes.Muti_copy_closeTeam);
        }
        else
        {
            // Otherwise a new list without the leaver replaces the old one, and the team panel is
            // refreshed.
            CopyManager.MyCopyManager.m_MultiPlayerList = CopyManager.MyCopyManager.m_MultiPlayerList.Where(x => { return x.m_nRoleID != nLeaveId; }).ToList();

            Game.Instance.AddNewEvent(GameETypes.Muti_copy_updateteaminfo);
        }
        // The dismiss tip depends only on the force flag, so it shows in addition to the team
        // reset above.
        if (bForce)
            UIFontEffectManager.AddFontEffect("DismissMutiFubenTeam", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0, false, false, 0, 20, 20);

    }

    //有人离开准备!!!!
    public void LeaveReadyList(Hashtable list)
    {
        if (list == null)
            return;

        long nLeaveId = (long)list[(byte)1];
        string Name = (string)list[(byte)3];

        // Key 3 carries the leaver's name, which is only used in the message about another player.
        if (nLeaveId == Hero.MyHero.myRoleData.RoleID)
        {
            //自己离开
            CopyManager.MyCopyManager.m_nMultiGameCopyID = 0;
            CopyManager.MyCopyManager.m_nMultiGameLeaderID = 0L;
            CopyManager.MyCopyManager.m_nMultiGameReadyID = 0L;
            CopyManager.MyCopyManager.m_MultiPlayerList.Clear();

            Game.Instance.AddNewEvent(GameETypes.Muti_copy_ApplyMultiGame);

            GlobalTools.chatInfor info = new GlobalTools.chatInfor();
            info.channel = 4;
            info.content = Localization.instance.Get("ILeaveReady");
            ShowChat(info);
        }
        else
        {
            //他人离开
            GlobalTools.chatInfor info = new GlobalTools.chatInfor();
            info.channel = 4;
            // The localized text is used as a format string, with the leaver's name filling its
            // first placeholder.
            info.content = String.Format(Localization.instance.Get("OtherLeaveReady"), Name);
            ShowChat(info);
            CopyManager.MyCopyManager.RefreshRegisterUI(nLeaveId);
        }
    }

    //大厅等待状态
    public void ReInWaitingFor()
    {
        // Unlike LeaveTeam, this keeps m_nMultiGameCopyID and sets m_bIsApplying, so the client
        // returns to waiting for the same copy.
        CopyManager.MyCopyManager.m_nMultiGameLeaderID = 0L;
        CopyManager.MyCopyManager.m_nMultiGameReadyID = 0L;
        CopyManager.MyCopyManager.m_bIsApplying = true;
        CopyManager.MyCopyManager.m_MultiPlayerList.Clear();
        Game.Instance.AddNewEvent(GameETypes.Muti_copy_OtherLeave);
    }

    //房间管理员切换通知
    public void ChangeRoomMasterId(Hashtable ht)
    {
        if (ht == null)
            return;
        int roomid = (int)ht[(byte)1];
        MultiplayManager.Instance.RoomMasterID = roomid;
        // Key 1 is compared with the local player's m_nLocalPid, and the event tells the UI
        // whether this client is now the master.
        bool bMaster = roomid == Hero.MyHero.m_nLocalPid;

        object[] tempObject = new object[] { bMaster };
        Game.Instance.AddNewEvent(GameETypes.CHANGE_MONSTER_MASTER, tempObject);
    }

    #endregion
}

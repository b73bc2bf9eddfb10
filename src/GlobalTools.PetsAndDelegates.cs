/*
 * Turns server replies, packed as Photon Hashtables keyed by small byte indices, into client-side
 * pet, arena and fashion state, then raises the matching UI callbacks. Each handler reads fields
 * by fixed keys and casts them directly. The type sent must therefore match the cast exactly: a
 * boxed int cannot be unboxed as a byte. Pet handlers build SinglePet and InvGameItem objects and
 * store them on Hero.MyHero.myRoleData or on the target and info frames. Arena handlers fill
 * ArenaManager.MyArenaManager before firing its refresh delegates. Most handlers end with
 * onShaLou(false) when a listener is attached.
 */
using UnityEngine;
using System.Collections;
using System;
using ExitGames.Client.Photon;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using System.Security.Cryptography;
using Debug = System.Diagnostics.Debug;

public partial class GlobalTools
{
    #region function
    //查看其他玩家宠物信息
    public void ReturnActivePetInfo(ExitGames.Client.Photon.Hashtable htData, ExitGames.Client.Photon.Hashtable htSkill,
        ExitGames.Client.Photon.Hashtable skillslot, int npowskill)
    {
        // The skill power value is stored on the pet manager before anything else, even when every
        // table argument is null.
        UTools.__LogWarning("ReturnActivePetInfo =" + npowskill);
        PetManager.MyPetManager.m_nPetSkillPower = (int)npowskill;
        // The opened skill-slot count from key 1 must be stored before the skill loop below,
        // because that loop compares each skill's slot against it to decide what to keep.
        if (skillslot != null && skillslot.Count > 0)
        {
            byte byte1 = (byte)skillslot[(byte)0];
            byte byte2 = (byte)skillslot[(byte)1];
            Hero.MyHero.myRoleData.m_nOpenedPetSlot = byte1;
            Hero.MyHero.myRoleData.m_nOpenedPetSkillSlot = byte2;
        }
        if (htData != null)
        {
            // This layout matches the entries of ReturnPetInfo for keys 0 through 11, but has no
            // equip type at key 12.
            int nPetID = (int)htData[(byte)0];
            int nPetUID = (int)htData[(byte)1];
            int nLevel = (int)htData[(byte)2];
            int exp = (int)htData[(byte)3];
            byte petClass = (byte)htData[(byte)4];
            byte bState = (byte)htData[(byte)5];
            byte byProximity = (byte)htData[(byte)6];
            int nProximityExp = (int)htData[(byte)7];
            int[] Qualifications = (int[])htData[(byte)8];
            int nRebornNum = (int)htData[(byte)9];
            int[] nTalent = (int[])htData[(byte)10];
            string szName = (string)htData[(byte)11];

            // The pet always goes into slot 0 of m_Pets, replacing whatever was there. Only the
            // first element of the talent array is kept, so nTalent must hold at least one
            // element.
            SinglePet temp = PetManager.CreateNewPet(nPetID, nLevel);
            temp.m_nPetUID = nPetUID;
            temp.m_Info.m_nExp = exp;
            temp.m_nPetClass = petClass;
            temp.m_nProximity = byProximity;
            temp.m_nProximityExp = nProximityExp;
            temp.m_Name = szName;
            temp.m_nQualifications = Qualifications;
            temp.m_Master = Hero.MyHero.m_Controller;
            temp.m_nTalent = nTalent[0];
            Hero.MyHero.myRoleData.m_Pets[0] = temp;
            // EquipPet runs at once. The controller's CallPetOut is then scheduled by name with a
            // delay of 4 seconds.
            temp.EquipPet();
            Hero.MyHero.m_Controller.Invoke("CallPetOut", 4);
        }
        if (htSkill != null && htSkill.Count > 0)
        {
            // The entry keys of htSkill are ignored; each skill's slot comes from key 5 of its own
            // table.
            foreach (DictionaryEntry skill in htSkill)
            {
                ExitGames.Client.Photon.Hashtable skillInfo = (ExitGames.Client.Photon.Hashtable)skill.Value;
                int nItemID = (int)skillInfo[(byte)0];
                int nItemUID = (int)skillInfo[(byte)1];
                int nTotal = (int)skillInfo[(byte)2];
                byte byLevel = (byte)skillInfo[(byte)3];
                int exp = (int)skillInfo[(byte)4];
                int slot = (int)skillInfo[(byte)5];
                // A slot is kept when it is less than or equal to the opened count. For example,
                // with m_nOpenedPetSkillSlot at 2, skills in slots 0, 1 and 2 are stored and a
                // skill in slot 3 is skipped.
                if (slot > Hero.MyHero.myRoleData.m_nOpenedPetSkillSlot)
                {
                    continue;
                }
                InvGameItem item = InvGameItem.createNewItem(nItemID, 1, 0);
                if (item != null)
                {
                    item.ItemUID = nItemUID;
                    item.mPetSkill.m_nLevel = byLevel;
                    item.mPetSkill.m_nExp = exp;
                }
                // A null item from createNewItem is still stored in the slot, and the type check
                // on the next line is skipped for it.
                Hero.MyHero.myRoleData.m_PetSkill[slot] = item;
                // Only SelfPassive skills feed the hero's attributes, which they do by subscribing
                // their GetAttrData to the attribute callback.
                if (item != null && (int)Hero.MyHero.myRoleData.m_PetSkill[slot].mPetSkill.m_SkillConfig.nType == (int)PetSkillType.SelfPassive)
                {
                    Hero.MyHero.AttrData.onAttrCallback += Hero.MyHero.myRoleData.m_PetSkill[slot].GetAttrData;
                }
            }
            // The main-frame attribute refresh is raised once, after the whole loop, and only when
            // htSkill had entries.
            Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr, null);
        }
        if (onShaLou != null)
        {
            onShaLou(false);
        }
    }
    //宠物信息返回
    public void ReturnPetInfo(ExitGames.Client.Photon.Hashtable htData)
    {
        if (htData == null)
            return;
        // Pet entries are read under the byte keys 0 to Count-1, so the keys must run without gaps
        // from 0. m_Pets must also have at least Count slots.
        int nNum = htData.Count;
        // Slot 0 is captured before the loop overwrites it, so that its scene object and AI can be
        // handed to whichever incoming pet is marked as out.
        SinglePet OldPet1 = Hero.MyHero.myRoleData.m_Pets[0];
        // Every equipped pet is unsubscribed from the attribute callback first, and the loop then
        // subscribes only the incoming equipped pets. Without this step, a repeated reply would
        // stack the handlers.
        foreach (SinglePet pet in Hero.MyHero.myRoleData.m_Pets)
        {
            if (pet != null && pet.m_EquipType != PetEquipType.None)
            {
                Hero.MyHero.myRoleData.m_AttrData.onAttrCallback -= pet.GetAttrData;
            }
        }
        for (byte i = 0; i < nNum; i++)
        {
            ExitGames.Client.Photon.Hashtable singlePet = (ExitGames.Client.Photon.Hashtable)htData[i];
            int nPetID = (int)singlePet[(byte)0];
            int nPetUID = (int)singlePet[(byte)1];
            int nLevel = (int)singlePet[(byte)2];
            int exp = (int)singlePet[(byte)3];
            byte petClass = (byte)singlePet[(byte)4];
            byte bState = (byte)singlePet[(byte)5];
            byte byProximity = (byte)singlePet[(byte)6];
            int nProximityExp = (int)singlePet[(byte)7];
            int[] Qualifications = (int[])singlePet[(byte)8];
            int nRebornNum = (int)singlePet[(byte)9];
            int[] nTalent = (int[])singlePet[(byte)10];
            string szName = (string)singlePet[(byte)11];
            int equipType = (int)singlePet[(byte)12];
            SinglePet temp = PetManager.CreateNewPet(nPetID, nLevel);
            temp.m_nPetUID = nPetUID;
            temp.m_Info.m_nExp = exp;
            temp.m_nPetClass = petClass;
            temp.m_nProximity = byProximity;
            temp.m_nProximityExp = nProximityExp;
            temp.m_Name = szName;
            temp.m_nQualifications = Qualifications;
            temp.m_Master = Hero.MyHero.m_Controller;
            temp.m_nTalent = nTalent[0];
            temp.m_EquipType = (PetEquipType)equipType;
            // Key 20 is optional. When it is absent, PetFightPower keeps whatever CreateNewPet
            // gave it.
            if (singlePet.ContainsKey((byte)20))
            {
                int powerValue = (int)singlePet[(byte)20];
                temp.PetFightPower = powerValue;
            }
            // Any equip type above None counts as equipped, and only equipped pets add their
            // attributes.
            if (temp.m_EquipType > PetEquipType.None)
            {
                Hero.MyHero.myRoleData.m_AttrData.onAttrCallback += temp.GetAttrData;
            }
            Hero.MyHero.myRoleData.m_Pets[i] = temp;
            
            // A positive state marks the pet that is out. It reuses the old slot-0 pet's object
            // and AI, when one existed, before EquipPet runs.
            if (bState > 0)
            {
                if (OldPet1 != null)
                {
                    Hero.MyHero.myRoleData.m_Pets[i].PetObj = OldPet1.PetObj;
                    Hero.MyHero.myRoleData.m_Pets[i].m_Ai = OldPet1.m_Ai;
                }
                Hero.MyHero.myRoleData.m_Pets[i].EquipPet();
            }

        }
        if (onShaLou != null)
        {
            onShaLou(false);
        }
        // The pet UI is opened after the loading indicator is turned off.
        if (PetManager.MyPetManager.onOpenPetUI != null)
        {
            PetManager.MyPetManager.onOpenPetUI();
        }
    }
    public void ReturnOtherPetInfo(ExitGames.Client.Photon.Hashtable htData, ExitGames.Client.Photon.Hashtable htSkill, int nPetPow,byte bRankReturn)
    {
        if (htData == null)
            return;
        // The target frame's pet, power and skill slots are reset up front for every reply,
        // whichever frame it is routed to. OtherPetInfoFrame is not reset here.
        int nNum = htData.Count;
        TargetFrame.singlePetFP = nPetPow;
        TargetFrame.singlePet = null;
        for (int i = 0; i < TargetFrame.PetSkills.Length; i++)
            TargetFrame.PetSkills[i] = null;
        // Replies with fewer than eight entries skip the pet and only apply skill data. This
        // layout differs from ReturnPetInfo: the name is at key 0, the level is a byte at key 1,
        // and the talent is a single int.
        if (nNum >= 8)
        {
            string szName = (string)htData[(byte)0];
            byte byLevel = (byte)htData[(byte)1];
            int exp = (int)htData[(byte)2];
            byte petClass = (byte)htData[(byte)3];
            byte byProximity = (byte)htData[(byte)4];
            int[] Qualifications = (int[])htData[(byte)5];
            int nTalent = (int)htData[(byte)6];
            int nRebornNum = (int)htData[(byte)7];
            int nPetID = (int)htData[(byte)8];
            int nPetPowerValue = 0;
            if (htData.ContainsKey((byte)20))
            {
                nPetPowerValue = (int)htData[(byte)20];
                UTools.__LogWarning("ReturnOtherPetInfo = " + nPetPowerValue + " ; nPetPow = " + nPetPow + "bRankReturn = " + bRankReturn);
            }
            SinglePet temp = PetManager.CreateNewPet(nPetID, byLevel);
            // A null pet from CreateNewPet leaves both frames without a pet, but the skills and
            // the callback below still run.
            if (temp != null)
            {
                temp.m_Info.m_nExp = exp;
                temp.m_nPetClass = petClass;
                temp.m_nProximity = byProximity;
                temp.m_Name = szName;
                temp.m_nQualifications = Qualifications;
                temp.m_Master = Hero.MyHero.m_Controller;
                temp.m_nTalent = nTalent;
                temp.PetFightPower = nPetPowerValue;
                // A bRankReturn of 0 routes the pet, its skills and the final callback to
                // TargetFrame. Any other value routes them to OtherPetInfoFrame.
                if (bRankReturn == 0)
                {
                    TargetFrame.singlePet = temp;
                    TargetFrame.singlePetFP = nPetPow;
                }
                else
                {
                    OtherPetInfoFrame.singlePet = temp;
                    OtherPetInfoFrame.singlePetFP = nPetPow;
                }
            }
        }
        if (htSkill != null)
        {
            int nNum1 = htSkill.Count;
            // Skill entries are keyed 0 to Count-1. Key 0 of each entry is the array position it
            // fills, so it must be within the length of PetSkills.
            for (byte i = 0; i < nNum1; i++)
            {
                ExitGames.Client.Photon.Hashtable skillInfo = (ExitGames.Client.Photon.Hashtable)htSkill[i];
                int index = (int)skillInfo[(byte)0];
                int nItemID = (int)skillInfo[(byte)1];
                byte level = (byte)skillInfo[(byte)2];
                int exp = (int)skillInfo[(byte)3];
                InvGameItem item = InvGameItem.createNewItem(nItemID, 1, 0);
                if (item != null)
                {
                   
                    item.mPetSkill.m_nLevel = level;
                    item.mPetSkill.m_nExp = exp;
                    if (bRankReturn == 0)
                    {
                        TargetFrame.PetSkills[index] = item;
                    }
                    else
                    {
                        OtherPetInfoFrame.PetSkills[index] = item;
                    }
                }
            }
        }
        if (onShaLou != null)
        {
            onShaLou(false);
        }
        if (bRankReturn == 0)
        {
            if (PetManager.MyPetManager.onOtherPetInfo != null)
            {
                PetManager.MyPetManager.onOtherPetInfo();
            }
        }
        else
        {
            if (PetManager.MyPetManager.onOtherPetInfoWithoutRole != null)
            {
                PetManager.MyPetManager.onOtherPetInfoWithoutRole();
            }
        }
    }
    //挑战通知
    private void ChallengeMessage_return(ExitGames.Client.Photon.Hashtable htdata)
    {
        if (htdata == null)
        {
            return;
        }
        // Key 0 selects the sub-message, and the meaning of the later keys depends on it.
        byte code = (byte)htdata[(byte)0];
        switch (code)
        {
            // Code 1 records which buff slot is now open and notifies the arena UI.
            case 1://GetBuff
                int nBuffID = (int)htdata[(byte)1];
                ArenaManager.MyArenaManager.m_CurrentBuffSlot = nBuffID;
                if (ArenaManager.MyArenaManager.onOpenBuffSlot != null)
                {
                    ArenaManager.MyArenaManager.onOpenBuffSlot();
                }
                break;
            case 3:
                // Code 3 replaces the add-buff array as a whole, with no filtering.
                int[] buffids = (int[])htdata[(byte)1];
                ArenaManager.MyArenaManager.m_CurrentAddBuff = buffids;
                if (ArenaManager.MyArenaManager.onRefreshAddBuff != null)
                {
                    ArenaManager.MyArenaManager.onRefreshAddBuff();
                }
                break;
            case 2: //SlotBuff
                bool bsuccess = (bool)htdata[(byte)1];
                byte byType = (byte)htdata[(byte)2];
                // A failed slot roll leaves the current buff list untouched and fires no refresh.
                if (bsuccess == true)
                {
                    int[] nBuffIDs = (int[])htdata[(byte)3];
                    ArenaManager.MyArenaManager.m_CurrentBuff.Clear();
                    // Only positive ids are kept. For example, {12, 0, 7} becomes [12, 7].
                    foreach (int nID in nBuffIDs)
                    {
                        if (nID > 0)
                        {
                            ArenaManager.MyArenaManager.m_CurrentBuff.Add(nID);
                        }
                    }
                   
                    if (ArenaManager.MyArenaManager.onRefreshBuff != null)
                    {
                        ArenaManager.MyArenaManager.onRefreshBuff();
                    }
                }
                break;
            case 6:
                byte rewardIndex = (byte)htdata[(byte)1];
                break;
            // Only a win is handled. The floor's stored time is the sum of floor time and time
            // score, so 120 and 30 give 150. m_CurrentRankScore gets the floor time alone.
            // FloorInfo must already hold an entry at byFloor, as filled by
            // ReturnRankChallengeInfo.
            case 4:// End this battle Success
                byte byType1 = (byte)htdata[(byte)1];
                if (byType1 == (byte)PkResult.Result_Win)
                {
                    byte byFloor = (byte)htdata[(byte)2];
                    ExitGames.Client.Photon.Hashtable time = (ExitGames.Client.Photon.Hashtable)htdata[(byte)3];
                    if (time != null)
                    {
                        int nFloorTime = (int)time[(byte)0];
                        byte byGift = (byte)time[(byte)2];
                        int nTimeScore = (int)time[(byte)1];
                        ArenaManager.MyArenaManager.FloorInfo[byFloor].m_nTime = nFloorTime + nTimeScore;
                        ArenaManager.MyArenaManager.FloorInfo[byFloor].m_Gift = (GiftStatus)byGift;
                        ArenaManager.MyArenaManager.m_CurrentRankScore = nFloorTime;
                        ArenaManager.MyArenaManager.m_CurrentTimeScore = nTimeScore;
                        if (ArenaManager.MyArenaManager.onEndBattle != null)
                        {
                            ArenaManager.MyArenaManager.onEndBattle(PkResult.Result_Win);
                        }
                    }
                }
                break;

            case 5://GetGift
                bool bsucces = (bool)htdata[(byte)1];
                byte byRewardType = (byte)htdata[(byte)2];
                byte byReward = (byte)htdata[(byte)3];
                byte byReWardFloor = (byte)htdata[(byte)4];
                if (bsucces == true)
                {
                    // Reward type 0 updates one floor's gift, 1 the clear gift and 2 the rank
                    // gift. Any other type changes nothing. The rank frame is refreshed whether or
                    // not the claim succeeded.
                    if (byRewardType == 0)
                    {
                        ArenaManager.MyArenaManager.FloorInfo[byReWardFloor].m_Gift = (GiftStatus)byReward;
                    }
                    else if (byRewardType == 1)
                    {
                        ArenaManager.MyArenaManager.m_ClearGift = (GiftStatus)byReward;
                    }
                    else if (byRewardType == 2)
                    {
                        ArenaManager.MyArenaManager.m_RankGift = (GiftStatus)byReward;
                    }

                }
                if (ArenaManager.MyArenaManager.onRefreshRankFrame != null)
                {
                    ArenaManager.MyArenaManager.onRefreshRankFrame();
                }
                break;
            case 7://开始闯关
                bool inRank = (bool)htdata[(byte)3];
                // When the player is not in the ranking, a message is shown, applying is reset and
                // the switch breaks, so onShaLou still runs.
                if (!inRank)
                {
                    UIFontEffectManager.AddFontEffect("CantEnterRankChallenge");
                    ArenaManager.MyArenaManager.applying = false;
                    break;
                }
                long[] sam = (long[])htdata[(byte)1];
                ArenaManager.MyArenaManager.m_nCurrentRankFloor = (byte)htdata[(byte)2];
                ArenaManager.MyArenaManager.m_OppoIDs.Clear();
                // The opponent list is cleared before the null check, so a null array leaves it
                // empty. Returning here also skips onShaLou.
                if (sam == null)
                {
                    return;
                }
                foreach (long s in sam)
                {
                   
                    ArenaManager.MyArenaManager.m_OppoIDs.Add(s);
                }
                // The enter handler is cleared before ApplyRankOpponents is added, so it cannot be subscribed
                // twice.
                SidekickManager.MyManager.onClickEnter = null;
                SidekickManager.MyManager.onClickEnter += ApplyRankOpponents;
                // When the player confirms in the sidekick UI, onClickEnter calls
                // ApplyRankOpponents, which requests rank-mode opponents.
                SidekickManager.MyManager.ApplyOpenSidekickUI();
                break;
            case 8://GetRankList
                ExitGames.Client.Photon.Hashtable rankinfo = (ExitGames.Client.Photon.Hashtable)htdata[(byte)1];
                if (rankinfo == null)
                {
                    break;
                }
                // Keys 0 and 1 hold the player's rank and page number, and player entries start at
                // key 2. A count of 5 therefore yields the entries 2, 3 and 4, which is three
                // players.
                int nRankList = rankinfo.Count;
                short nMyRank = (short)rankinfo[(byte)0];
                byte byRankPageNum = (byte)rankinfo[(byte)1];
                ArenaManager.MyArenaManager.m_nMyRank = nMyRank;
                ArenaManager.MyArenaManager.CurrentRankPage = byRankPageNum;
                ArenaManager.MyArenaManager.m_RankChallengePlayer.Clear();
                // With fewer than 3 entries there are no players, so the UI opens on the empty
                // list just cleared. Returning here also skips onShaLou.
                if (nRankList < 3)
                {
                    if (ArenaManager.MyArenaManager.onOpenRankListUI != null)
                    {
                        ArenaManager.MyArenaManager.onOpenRankListUI();
                    }
                    return;

                }
                for (byte i = 2; i < nRankList; i++)
                {
                    ExitGames.Client.Photon.Hashtable playerInfo = (ExitGames.Client.Photon.Hashtable)rankinfo[i];
                    string Name = (string)playerInfo[(byte)0];
                    int RankFloor = (int)playerInfo[(byte)1];
                    short playerRank = (short)playerInfo[(byte)2];
                    RankPlayerInfo mppp = new RankPlayerInfo();
                    mppp.m_PlayerName = Name;
                    mppp.m_nPlayerScore = RankFloor;
                    mppp.m_nPlayerRank = playerRank;

                    ArenaManager.MyArenaManager.m_RankChallengePlayer.Add(mppp);
                }
                if (ArenaManager.MyArenaManager.onOpenRankListUI != null)
                {
                    ArenaManager.MyArenaManager.onOpenRankListUI();
                }
                break;
        }

        // Every case that leaves the switch through break reaches this point. The return paths in
        // cases 7 and 8 do not.
        if (onShaLou != null)
        {
            onShaLou(false);
        }
    }
    //查看红尘竞技信息
    public void ReturnRankChallengeInfo(ExitGames.Client.Photon.Hashtable htData)
    {
        if (htData == null)
        {
            return;
        }
        // Replies with fewer than 7 entries are ignored entirely, and the previous arena state is
        // kept.
        if (htData.Count < 7)
        {
            return;
        }

        // Floor entries are keyed 0 to n-1. A null entry becomes a placeholder with time -1 and no
        // gift, which keeps list positions aligned with the floor indices that
        // ChallengeMessage_return uses.
        ExitGames.Client.Photon.Hashtable Floor = (ExitGames.Client.Photon.Hashtable)htData[(byte)0];
        int nNum = Floor.Count;
        ArenaManager.MyArenaManager.FloorInfo.Clear();
        for (byte i = 0; i < nNum; i++)
        {
            ExitGames.Client.Photon.Hashtable Time = (ExitGames.Client.Photon.Hashtable)Floor[i];
            if (Time == null)
            {
                RankFloorInfo nTime = new RankFloorInfo();
                nTime.m_nTime = -1;
                nTime.m_Gift = GiftStatus.Gift_None;
                ArenaManager.MyArenaManager.FloorInfo.Add(nTime);
            }
            else
            {
                int nFloorTime = (int)Time[(byte)0];
                byte byReward = (byte)Time[(byte)1];
                RankFloorInfo nTime = new RankFloorInfo();
                nTime.m_nTime = nFloorTime;
                nTime.m_Gift = (GiftStatus)byReward;
                ArenaManager.MyArenaManager.FloorInfo.Add(nTime);
            }
        }
        byte byGamePlay = (byte)htData[(byte)1];
        byte byOpenSlot = (byte)htData[(byte)2];
        long nDayPass = (long)htData[(byte)3];
        byte byClear = (byte)htData[(byte)4];
        byte byRankGift = (byte)htData[(byte)5];
        // The value at key 1 is stored as the current buff slot, the same field that challenge
        // code 1 sets.
        ArenaManager.MyArenaManager.m_CurrentBuffSlot = byGamePlay;
        ArenaManager.MyArenaManager.m_RankGift = (GiftStatus)byRankGift;
        ArenaManager.MyArenaManager.m_ClearGift = (GiftStatus)byClear;


        int[] buffs = (int[])htData[(byte)6];
        int[] addBuff = (int[])htData[(byte)7];
        ArenaManager.MyArenaManager.m_CurrentBuff.Clear();
        // The buffs are filtered to positive ids, as in challenge code 2, while the add-buff array
        // is stored as it is.
        foreach (int nID in buffs)
        {
            if (nID > 0)
            {
                ArenaManager.MyArenaManager.m_CurrentBuff.Add(nID);
            }
        }
        ArenaManager.MyArenaManager.m_CurrentAddBuff = addBuff;
        short nMy_Rank = (short)htData[(byte)8];
        int nScore = (int)htData[(byte)9];
        ArenaManager.MyArenaManager.m_nMyRank = nMy_Rank;
       
        ArenaManager.MyArenaManager.m_nRankScore = nScore;

        // While the award-check flag is set, the reply only updates state: no frame opens and
        // onShaLou is not called. The flag is then cleared, so the next reply opens the frame
        // again.
        if (HotchpotchManager.MyHotchpotchManager.IsCheckYongZheTiaoZhanSaiAward == false)
        {
            if (ArenaManager.MyArenaManager.onOpenRankChalleneFrame != null)
            {
                ArenaManager.MyArenaManager.onOpenRankChalleneFrame();
            }
            if (onShaLou != null)
            {
                onShaLou(false);
            }
        }
        else
            HotchpotchManager.MyHotchpotchManager.IsCheckYongZheTiaoZhanSaiAward = false;
    }
    #region NetSyncEvent
    public class NetEffeacArg //NetSyncEvent
    {
        public Vector3 pos;
        public Quaternion qua;
        public int nIndex;
       
    }
    //处理其他玩家或宠物产生的网络同步消息
    public void ResolveOtherSyncEvent(int actorId, ExitGames.Client.Photon.Hashtable htData)
    {
        if (htData == null)
        {
            return;
        }
        // Key 0 selects the sync event type, and each case reads its own keys.
        byte byType = (byte)htData[(byte)0];
        switch (byType)
        {
            case (byte)NetType.NetType_AddPet:
                {
                    float[] position = (float[])htData[(byte)82];
                    int nID = (int)htData[(byte)64];
                    short isync = (short)htData[(byte)85];
                    string szName = (string)htData[(byte)1];
                    int player_level = (int)htData[(byte)2];
                    int quality = (int)htData[(byte)3];
                    // The two floats are x and z, and height is forced to 0. For example, {3.5,
                    // -2} gives (3.5, 0, -2).
                    Vector3 pos = new Vector3(position[0], 0, position[1]);
                    ShadowPlayer pldata;
                    pldata = new ShadowPlayer();
                    // The new ShadowPlayer is overwritten by TryGetValue. A pet is created only
                    // when actorId has a shadow player and its controller converts to true.
                    if (usePhoton.m_ShadowPlayerDict.TryGetValue(actorId, out pldata) && (bool)(pldata.m_controller))
                    {
                        RegionManager.Instance.CreateOtherPet(pldata.m_controller, nID, isync, pos, szName, player_level, quality);

                    }
                }
                break;
            case (byte)NetType.NetType_AddPlayerPet:
                // Player pets go through PlayerSimulate keyed by actorId, so removal at
                // NetType_RemovePlayerPet also needs only the actor id.
                int nPetId = (int)htData[(byte)64];
                string szName1 = (string)htData[(byte)1];
                int petLevel = (int)htData[(byte)2];
                PlayerSimulate.Instance().CreatePet(nPetId, actorId, szName1, petLevel);
                
                break;
            case (byte)NetType.NetType_RemovePet:
                {
                    // Region pets are removed by the sync id from key 85, the same key that
                    // NetType_AddPet passed to CreateOtherPet.
                    short isync = (short)htData[(byte)85];
                    RegionManager.Instance.DestroyPet(isync);
                }
                break;
            case (byte)NetType.NetType_RemovePlayerPet:
                PlayerSimulate.Instance().DestroyPet(actorId);
                break;
        }
    }
    #endregion
    public void UpdatePetSkillItemNew_event(ExitGames.Client.Photon.Hashtable htAll)
    {
        // htAll is read without a null check, so callers must always pass a table.
        byte byGetType = (byte)htAll[(byte)0];
        int nUID = (int)htAll[(byte)1];
        int nItemID = (int)htAll[(byte)2];
        byte level1 = (byte)htAll[(byte)3];

        // Only get type 2 adds an item; other types are read and then ignored.
        if (byGetType == 2)
        {
            InvGameItem temp = InvGameItem.createNewItem(nItemID, 1, 0);
            if (temp != null)
            {
                temp.ItemUID = nUID;
                if (temp.mPetSkill != null)
                {
                    temp.mPetSkill.m_nLevel = level1;
                }
                // The pickup text appears only when the item actually fit in the pack. It shows
                // the localized name wrapped in the item's color tag, with a count of 1.
                bool result = InvGameItem.AddItemToPack(temp);
                if (result == true)
                {
                    string str = Localization.instance.Get(temp.baseItem.name);
                    UIFontEffectManager.AddFontEffect("GetItem", new string[] { "[" + temp.ItemColorHex + "]" + str + "[-]", 1.ToString() });
                }
            }
        }
    }
    //将玩家信息转换成网络同步消息playerId:玩家唯一ID
    //玩家转换为同步消息
    public short GetPetNetIDFromPlayer(int playerId)
    {
        // The sum is truncated to 16 bits, so in the default unchecked context any total above
        // 32767 wraps to a negative id.
        return (short)(MONSTERID_DEFINE.PET_STARTER + playerId);
    }
    public void ChangeEquipReturn(ExitGames.Client.Photon.Hashtable ht)
    {
        if (ht == null)
        {
            return;
        }
        // Key 3 chooses between equip and unequip, and key 2 is the item UID. A UID of zero or
        // less changes nothing but still clears the loading indicator.
        bool dress = (bool)ht[(byte)3];
        int UID = (int)ht[(byte)2];
        if (UID > 0)
        {
            if (dress)
            {
                FashionManager.MyFashionManager.EquipItem(UID);
            }
            else
            {
                FashionManager.MyFashionManager.UnequipItem(UID);
            }

        }

        if (onShaLou != null)
        {
            onShaLou(false);
        }
       
    }
    public enum MatchStatus
    {
        MatchStatus_None = 0,
        MatchStatus_Waiting,
        MatchStatus_Match,
        MatchStatus_MatchReady,
        MatchStatus_BeAskInfo,
        MatchStatus_InRoom,
        MatchStatus_InCopy,
        MatchStatus_InPk
    }
    #endregion

    /// <summary>
    /// This is the handler that challenge code 7 attaches to SidekickManager.onClickEnter.
    /// </summary>
    private void ApplyRankOpponents()
    {
        ArenaManager.MyArenaManager.ApplyOpponentsInfo(PKType.PK_Rank);

    }
    #region Delegate
    //物品信息变更代理
    public delegate void ItemDelegate(InvGameItem item);
    //聊天代理
    public delegate void ChatDelegate(chatInfor info);
    // 通用删除代理
    public delegate void intDelegate(int i);
    //系统设置改变代理
    public delegate void SystemSetDelegate(SYS_SET set);
    //UI界面激活代理
    public delegate void UIACtiveDelegate(int id);
    // 捕获到 CSV 重新加载
    public delegate void CSV_ReloadedDelegate(List<string> names);
    //无参数无返回
    public delegate void VoidDelegate();
    //BOSS血量谷丁
    public delegate void MonsterDelegate(Health h, string szName, int lv, int bossBarNum);
    //界面显示回调
    public delegate void FrameShowDelegate(ID_FRAME id);
    //游戏失去连接回调
    public delegate void GameReConnectDelegate(bool show);

    //邀请码刷新回调（新浪）
    public delegate void RefreshInivteCode();
    //FBShare回调
    public delegate void RefershFBShare();
    //FB邀请回调
    public delegate void RefreshFBinivte();
    //手机验证回调
    public delegate void RefreshPhoneFrame(string phonenum);
    //奇门兵器刷新回调
    public delegate void RefreshDebrisActivitiesFrame();
    //新浪CB
    public delegate void RefershSinaShare();
    // 跑马灯通知
    public delegate void MarqueeDelegate(MarqueeType type, int index, string text, float Dely = 0);
    #endregion
    public class chatInfor
    {
        public byte channel;
        public string content;
        public string target;
        public string exInfor;
        public string exInfor2;
    }
    /// <summary>
    /// SocialFrame knows channels 1 world, 2 nearby, 3 private, 4 system and 6 guild; copy tips take 5.
    /// </summary>
    public enum chatchannel
    {
        CHAT_COPY = 5
    }
    public static class TimeStatus_Return
    {
        internal const int TimeStatus_Ok = 0;
        internal const int TimeStatus_NotOpen = 1;
        internal const int TimeStatus_Out = 2;
    }
}

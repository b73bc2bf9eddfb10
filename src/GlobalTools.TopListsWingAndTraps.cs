/*
 * Turns server reply hashtables, keyed by small byte numbers, into client state. It fills
 * leaderboard pages and each board's last-page index on ListManager, applies wing open and upgrade
 * results to WingManager, and routes short return messages. It also requests trap prefabs, with
 * OnTrapCreate as the load callback, and stores tower floor group progress on CopyManager. Every
 * value is read by a direct cast, so a missing key or a value boxed as another type makes the
 * handler throw partway through. The leaderboard handlers all clear and refill the same shared
 * m_PlayerInfo list, so the last reply handled is what the list shows.
 */
using System;
using System.Collections;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public partial class GlobalTools
{
    //------ 排行榜------//
    private void ShowTop_Tower(Hashtable ht)  //---- 爬塔 ----//
    {
        // A null table, or one with fewer than three entries, returns before anything is written.
        // ListManager then keeps the previous page's rank, page and player list.
        if (ht == null) return;
        int num = ht.Count;

        if (num < 3) return;

        // Key 0 is the player's own rank and key 1 the page number, both boxed as byte. Player
        // entries follow at consecutive byte keys 2 to Count-1.
        byte _nSelfRank = (byte)ht[(byte)0];
        byte _ListPage = (byte)ht[(byte)1];

        ListManager.MyListManager.m_nSelfRank = _nSelfRank;
        ListManager.MyListManager.m_ListPage = _ListPage;

        ListManager.MyListManager.m_PlayerInfo.Clear();

        // Each entry is a nested table laid out as role ID (long), role type (byte), parameter
        // (int), name (string) and index (int).
        for (byte i = 2; i < num; ++i)
        {
            Hashtable hashinfo = (Hashtable)ht[i];
            long nRoleID = (long)hashinfo[(byte)0];
            byte RoleType = (byte)hashinfo[(byte)1];
            int nParam = (int)hashinfo[(byte)2];
            string _RoleName = (string)hashinfo[(byte)3];
            int nIndex = (int)hashinfo[(byte)4];
            ListPlayerInfo info = new ListPlayerInfo();
            info.m_nRoleID = nRoleID;
            info.m_RoleType = RoleType;
            info.m_nParam = nParam;
            info.m_nIndex = nIndex;
            info.m_RoleName = _RoleName;
            ListManager.MyListManager.m_PlayerInfo.Add(info);
        }
    }
    private void ShowTop_WorldBoss(Hashtable ht)  //---- 世界BOSS ----//
    {
        // Same gate as the tower board: nothing changes unless there are at least three entries.
        if (ht == null) return;
        int num = ht.Count;

        if (num < 3) return;

        byte _nSelfRank = (byte)ht[(byte)0];
        byte _ListPage = (byte)ht[(byte)1];

        ListManager.MyListManager.m_nSelfRank = _nSelfRank;
        ListManager.MyListManager.m_ListPage = _ListPage;

        ListManager.MyListManager.m_PlayerInfo.Clear();

        for (byte i = 2; i < num; ++i)
        {
            // This board's entry has six fields. The damage at key 4 goes into m_nParam and the
            // order at key 5 into m_nIndex.
            Hashtable hashinfo = (Hashtable)ht[i];
            long nRoleID = (long)hashinfo[(byte)0];
            byte RoleType = (byte)hashinfo[(byte)1];
            // Key 2 is still cast even though info.m_nParam takes the damage, so it must be an int
            // or the cast throws.
            int nParam = (int)hashinfo[(byte)2];
            string _RoleName = (string)hashinfo[(byte)3];
            int nDamage = (int)hashinfo[(byte)4];
            int order = (int)hashinfo[(byte)5];
            ListPlayerInfo info = new ListPlayerInfo();
            info.m_nRoleID = nRoleID;
            info.m_RoleType = RoleType;
            info.m_nParam = nDamage;
            info.m_nIndex = order;
            info.m_RoleName = _RoleName;
            ListManager.MyListManager.m_PlayerInfo.Add(info);
        }
    }
    private void ShowTop_PetRank(Hashtable ht)  //---- 宠物排行 ----//
    {
        if (ht == null) return;
        int num = ht.Count;

        if (num < 3) return;

        byte _nSelfRank = (byte)ht[(byte)0];
        byte _ListPage = (byte)ht[(byte)1];

        ListManager.MyListManager.m_nSelfRank = _nSelfRank;
        ListManager.MyListManager.m_ListPage = _ListPage;

        ListManager.MyListManager.m_PlayerInfo.Clear();

        for (byte i = 2; i < num; ++i)
        {
            // Pet entries use their own key order: role type (int), pet UID, parameter, name, role
            // ID (long), then index. Only this board also sets m_PetUID.
            Hashtable hashinfo = (Hashtable)ht[i];
            int RoleType = (int)hashinfo[(byte)0];
            int nPetUID = (int)hashinfo[(byte)1];
            int nParam = (int)hashinfo[(byte)2];
            string _RoleName = (string)hashinfo[(byte)3];
            long nRoleID = (long)hashinfo[(byte)4];
            int nIndex = (int)hashinfo[(byte)5];
            ListPlayerInfo info = new ListPlayerInfo();
            info.m_nRoleID = nRoleID;
            info.m_RoleType = RoleType;
            info.m_nParam = nParam;
            info.m_nIndex = nIndex;
            info.m_RoleName = _RoleName;

            info.m_PetUID = nPetUID;
            ListManager.MyListManager.m_PlayerInfo.Add(info);
        }
    }
    private void ShowTop_Shilian(Hashtable ht)  //---- 试炼 ----//
    {
        // There is no null check here, unlike the other board handlers, so ht must be non-null.
        int num = ht.Count;

        // With fewer than four entries, a TopList_GetPlayerFail event is raised and ListManager is
        // left untouched.
        if (num < 4)
        {
            Game.Instance.AddNewEvent(GameETypes.TopList_GetPlayerFail, null);
        }
        else {
            byte _nSelfRank = (byte)ht[(byte)0];
            byte _ListPage = (byte)ht[(byte)1];
            // Key 2 is a byte score that takes the third header slot, which is why player entries
            // start at key 3 here. It must be a byte for the cast to pass.
            byte score = (byte)ht[(byte)2];

            // The self rank is shifted down by one unless it is 255, which is passed through
            // unchanged. For example, 3 is stored as 2.
            if (_nSelfRank != 255)
                --_nSelfRank;

            ListManager.MyListManager.m_nSelfRank = _nSelfRank;
            ListManager.MyListManager.m_ListPage = _ListPage;

            ListManager.MyListManager.m_PlayerInfo.Clear();

            for (byte i = 3; i < num; ++i)
            {
                // Trial entries order their fields as role type (byte), index, parameter, role ID
                // (long), name.
                Hashtable hashinfo = (Hashtable)ht[i];
                long nRoleID = (long)hashinfo[(byte)3];
                byte RoleType = (byte)hashinfo[(byte)0];
                int nParam = (int)hashinfo[(byte)2];
                string _RoleName = (string)hashinfo[(byte)4];
                int nIndex = (int)hashinfo[(byte)1];
                ListPlayerInfo info = new ListPlayerInfo();
                info.m_nRoleID = nRoleID;
                info.m_RoleType = RoleType;
                info.m_nParam = nParam;
                info.m_nIndex = nIndex;
                info.m_RoleName = _RoleName;
                ListManager.MyListManager.m_PlayerInfo.Add(info);
            }
        }
    }

    private void ShowRankType_Count(Hashtable ht)
    {
        int num = ht.Count;
        // Keys 1 to 3 and 8 to 12 hold total ranked counts per board type, as ints. Key 4 is a
        // nested table with the level, guild level and fighting value counts.
        int maxrank_tower = (int)ht[(byte)1];
        int maxrank_worldboss = (int)ht[(byte)2];
        int maxrank_shilian = (int)ht[(byte)3];
        int maxrank_petfight = (int)ht[(byte)8];
        int maxrank_petrank = (int)ht[(byte)9];
        int maxrank_tanbao = (int)ht[(byte)10];
        int maxrank_singleboss = (int)ht[(byte)11];
        int maxrank_type12 = (int)ht[(byte)12];

        Hashtable ht1 = (Hashtable)ht[(byte)4];
        int maxpage_level = (int)ht1[(byte)0];
        int maxpage_guildlevel = (int)ht1[(byte)1];
        int maxpage_FightingVal = (int)ht1[(byte)2];

        // The page map is rebuilt from scratch. Each ListConfig ID is added at most once, because
        // an ID has one Type and, for type 4, one Param.
        ListManager.MyListManager.m_MaxPage.Clear();

        // A config whose Type is not listed, or a type 4 config with a Param other than 0 to 2,
        // gets no m_MaxPage entry. A count of 0 gives Ceiling(0) - 1 = -1.
        foreach (int ID in ListConfig.dic.Keys)
        {
            if (ListConfig.dic[ID].Type == 1)
            {
                // The rank count is divided by 5 in floating point before Ceiling, then 1 is
                // subtracted for a zero-based last page. For example, 23 gives 23/5 = 4.6,
                // Ceiling(4.6) = 5, and the last page is 4.
                ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxrank_tower / 5) - 1);
            }
            if (ListConfig.dic[ID].Type == 2)
            {
                ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxrank_worldboss / 5) - 1);
            }
            if (ListConfig.dic[ID].Type == 3)
            {
                ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxrank_shilian / 5) - 1);
            }
            if (ListConfig.dic[ID].Type == 9)
            {
                ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxrank_petrank / 5) - 1);
            }
            if (ListConfig.dic[ID].Type == 8)
            {
                ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxrank_petfight / 5) - 1);
            }
            if (ListConfig.dic[ID].Type == 10)
            {
                ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxrank_tanbao / 5) - 1);
            }
            if (ListConfig.dic[ID].Type == 11)
            {
                ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxrank_singleboss / 5) - 1);
            }
            if (ListConfig.dic[ID].Type == 12)
            {
                ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxrank_type12 / 5) - 1);
            }
            // Type 4 boards are split by Param, with 0 for player level, 1 for guild level and 2
            // for fighting value, each using its own count from the nested table.
            if (ListConfig.dic[ID].Type == 4)
            {
                if (ListConfig.dic[ID].Param == 0)
                {
                    ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxpage_level / 5) - 1);
                }
                if (ListConfig.dic[ID].Param == 1)
                {
                    ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxpage_guildlevel / 5) - 1);
                }
                if (ListConfig.dic[ID].Param == 2)
                {
                    ListManager.MyListManager.m_MaxPage.Add(ID, (int)Math.Ceiling((double)maxpage_FightingVal / 5) - 1);
                }
            }
        }
    }
    //------ 排行榜------//

    //------ 翅膀开启,与强化协议处理------//
    private void OperateWing(Hashtable htData)
    {
        // Key 0 is the operation. Later code treats 0 as open, 1 as upgrade and 3 as a list of
        // wing attribute items.
        byte ReData = (byte)htData[(byte)0];

        if (ReData == 3)
        {
            // For operation 3 the details sit in a nested table at key 1. Only its int array at
            // key 2 is acted on.
            Hashtable hashSuccInfo = (Hashtable)htData[(byte)1];
            if (hashSuccInfo != null)
            {
                int m_nWingID = (int)hashSuccInfo[(byte)0];
                byte firstGet = (byte)hashSuccInfo[(byte)1];
                int[] AttrIDs = (int[])hashSuccInfo[(byte)2];
                int order = 0;
                if (AttrIDs.Length > 0)
                {
                    // Each attribute ID becomes a one-count item. A created item is equipped with
                    // position -1, while an ID that yields no item clears the slot at its array
                    // position; the third ID in the array maps to order 2.
                    foreach (int attrid in AttrIDs)
                    {
                        InvGameItem buffitem = InvGameItem.createNewItem(attrid, 1);
                        if (buffitem != null)
                        {
                            WingManager.MyWingManager.Equip(buffitem, -1);
                        }
                        else
                        {
                            WingManager.MyWingManager.Equip(null, order);
                        }
                        ++order;
                    }
                }
            }

            // Operation 3 always ends here, so none of the result handling or UI callbacks below
            // run for it.
            return;
        }

        // Key 1 is the result code. Only 0 (success) and 7 are handled; any other code returns
        // before the UI switch.
        byte ReData1 = (byte)htData[(byte)1];
        int m_curluckyVal = 0;
        byte m_isdouble = 0;
        if (ReData1 == 0)//开启或强化成功
        {
            // On success, key 2 carries the new wing ID and key 4 the luck value.
            int isSuccessful = (int)htData[(byte)2];
            m_curluckyVal = (int)htData[(byte)4];
            WingManager.MyWingManager.m_nWingID = isSuccessful;
            WingManager.MyWingManager.curluckyVal = m_curluckyVal;

            // The red-dot callback gets true only for an upgrade. A successful open changes state
            // but does not call it.
            if (ReData == 1)
            {
                if (WingManager.MyWingManager.onWingReturn != null)
                {
                    //---- 用于主界面红点提示 ----//
                    WingManager.MyWingManager.onWingReturn(true);
                }
            } 
        }
        else if (ReData1 == 7)
        {
            // Result 7 puts the wing ID at key 3 instead, with a byte at key 2, the luck value at
            // key 4 and a byte flag at key 5.
            int isSuccessful = (int)htData[(byte)3];
            byte ReturnReveal = (byte)htData[(byte)2];
            m_curluckyVal = (int)htData[(byte)4];
            m_isdouble = (byte)htData[(byte)5];

            // The flag is appended to form the font effect key, so a flag of 1 requests
            // "WingFailType1".
            string type = "WingFailType" + m_isdouble;
            object[] args1 = new object[3] { type, null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args1);

            WingManager.MyWingManager.m_nWingID = isSuccessful;
            WingManager.MyWingManager.curluckyVal = m_curluckyVal;
            WingManager.MyWingManager.isdouble = m_isdouble;

            //---- 用于主界面红点提示 ----//
            if (WingManager.MyWingManager.onWingReturn != null)
                WingManager.MyWingManager.onWingReturn(false);
        }
        else
        {
            return;
        }
        
        // This runs only after a handled result. Operation 0 opens the wing UI. Operation 1
        // refreshes it and recomputes the hero's attributes, which need the wing ID stored above.
        switch (ReData)
        {
            case 0:
                if (WingManager.MyWingManager.onOpenUI != null)
                {
                    WingManager.MyWingManager.onOpenUI();
                }
                break;
            case 1:
                if (WingManager.MyWingManager.onUpdateWing != null)
                {
                    WingManager.MyWingManager.onUpdateWing();
                }
                Hero.MyHero.UpdateAttrData();
                break;
        }
    }
    //------ 翅膀开启,与强化协议处理------//

    //------ 反成消息处理------//
    private void OperateReaturnMsg(Hashtable htData)
    {
        // Key 0 selects the message kind. Values other than 0 to 3 are ignored.
        byte opType = (byte)htData[(byte)0];
        switch (opType)
        {
            case 0:
                // Shows the "NotEnoughEmptySlot" font effect with fixed display timings.
                UIFontEffectManager.AddFontEffect(
                    "NotEnoughEmptySlot",
                    null, true, 3.0f, 0.2f, 0.0f, 0.3f);
                break;
            case 1:
                // Key 1 is a nested award table, handed on as is.
                Hashtable htAward = (Hashtable)htData[(byte)1];
                Game.Instance.LoadNetPeerageAward(htAward);
                break;
			case 2://制作返回
                Game.Instance.AddNewEvent(GameETypes.ItemProduce_OnProduceBack, null);
                break;

            case 3:
                // Only fires if a listener is attached. Nothing else happens for kind 3.
                if (onRefreshDebrisActivitiesFrame != null)
                    onRefreshDebrisActivitiesFrame();
                break;
        }
    }
    //------ 反成消息处理------//
    /// <summary>
    /// 创建陷阱
    /// </summary>
    /// <param name="htData"></param>
    private void CreateTrap(Hashtable htData)
    {
        // Key 0 is the skill ID and key 1 the trap type. A trap type missing from TrapPrefabConfig
        // spawns nothing.
        int skillID = (int)htData[(byte)0];
        int trapType = (int)htData[(byte)1];

        if (TrapPrefabConfig.dic.ContainsKey(trapType))
        {
            string  prefabName = TrapPrefabConfig.dic[trapType].m_Name;
             
            // Keys from 2 upward are x,z float pairs. With Count 6, the pairs are keys 2,3 and
            // 4,5; a lone trailing key is skipped because i + 1 must also be below Count.
            for (var i = 2; i + 1 < htData.Count; i += 2)
            {
                // Traps are placed at height 0, with x from the even key and z from the following
                // key.
                Vector3 p = new Vector3((float)htData[(byte)i], 0, (float)htData[(byte)(i + 1)]);

                // The callback argument holds, in this order, the position, the skill ID and the
                // byte key of the x value, which becomes the trap ID. OnTrapCreate reads it by
                // these positions.
                ArrayList _list = new ArrayList();
                _list.Add(p);
                _list.Add(skillID);
                _list.Add((byte)i);

                // Each pair sends its own load request, so a reply with three pairs spawns three
                // traps.
                ResourceManager.MyResMgr.AddRequest(prefabName, "Trap",
                    new ResourceManager.RequestDelegate(OnTrapCreate),
                    _list, false, true);
            }
        }
    }

    //主角创建陷阱回调
    public void OnTrapCreate(UnityEngine.Object go, object arg)
    {
        var _list = (ArrayList)arg;
        if (_list.Count < 2)
            return;

        // The loaded prefab is spawned through the object pool at the stored position with no
        // rotation.
        GameObject trap = ObjectPool.poolHandle.CreateObject((GameObject)go, (Vector3)_list[0], UnityEngine.Quaternion.identity);

        ServerTriggerTrap serverTrapTrigger = trap.GetComponent<ServerTriggerTrap>();
        // Only a spawned object with a ServerTriggerTrap gets the skill and trap IDs and is
        // registered with MonsterManager under its skill ID.
        if (serverTrapTrigger != null)
        {
            serverTrapTrigger.m_SkillId = (int)_list[1];
            serverTrapTrigger.m_trapId = (byte)_list[2];
            MonsterManager.AddActivateBossTrap(serverTrapTrigger.m_SkillId, trap);
        }
    }

    /// <summary>
    /// 返回爬塔组信息
    /// </summary>
    /// <param name="list"></param>
    /// 
    public void ReturnTowerGroupInfo(Hashtable list)
    {
        if (list == null)
        {
            return;
        }

        // Key 0 is the highest floor and key 1 a count. The floor is stored before the count is
        // checked, so it is updated on both paths.
        int floor = (int)list[(byte)0];
        int num = (int)list[(byte)1];

        CopyManager.MyCopyManager.m_nHighestFloor = floor;
        // A count of 255 skips the group data: the hourglass callback gets false and the UI open
        // callback runs, with the stored group state kept as it was.
        if (num == 255)
        {
            if (onShaLou != null)
            {
                onShaLou(false);
            }
            if (CopyManager.MyCopyManager.OnOpenSMTUI != null)
            {
                CopyManager.MyCopyManager.OnOpenSMTUI();
            }
            return;
        }
        int maxnum = list.Count;
        byte i;
        // Group stars and gifts are reset before refilling from entries at byte keys 2 to Count-1.
        CopyManager.MyCopyManager.ClearGroupStatus();
        for (i = 2; i < maxnum; i++)
        {
            Hashtable hashinfo = (Hashtable)list[i];
            int floornum = (int)hashinfo[(byte)0];
            int num1 = (int)hashinfo[(byte)1];
            byte starnum = (byte)hashinfo[(byte)2];
            byte Gift0 = (byte)hashinfo[(byte)3];
            byte Gift1 = (byte)hashinfo[(byte)4];
            
            // Slots are chosen by floor number modulo 10. Floor 23 writes star slot 3 and gift
            // slots 6 and 7.
            CopyManager.MyCopyManager.m_SMTStar[floornum % 10] = starnum;
            // A floor with zero stars forces both gifts to Gift_None, whatever the server sent for
            // them.
            if (starnum > 0)
            {
                CopyManager.MyCopyManager.m_SMTGift[floornum % 10 * 2] = (GiftStatus)Gift0;
                CopyManager.MyCopyManager.m_SMTGift[floornum % 10 * 2 + 1] = (GiftStatus)Gift1;

            }
            else
            {
                CopyManager.MyCopyManager.m_SMTGift[floornum % 10 * 2] = GiftStatus.Gift_None;
                CopyManager.MyCopyManager.m_SMTGift[floornum % 10 * 2 + 1] = GiftStatus.Gift_None;
            }
        }
        // After the loop, the hourglass callback gets false and then floor listeners are told the
        // data is ready.
        if (onShaLou != null)
        {
            onShaLou(false);
        }
        if (CopyManager.MyCopyManager.OnGotFloorInfo != null)
        {
            CopyManager.MyCopyManager.OnGotFloorInfo();
        }
    }
}

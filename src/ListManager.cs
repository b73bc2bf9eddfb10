/*
 * Keeps the client's leaderboard state as a lazily created singleton and drives server requests
 * for ranking pages through NetLogic. ApplyOpenUI sends an initial request and remembers the
 * wanted list in tempid; when the TopList_OpenUI game event arrives, the handler raises onOpenUI
 * and calls ApplyList with that id. ApplyList stores the wanted type in m_ListNextType and
 * m_SelectType, and m_ListType only takes that value once a TopList_GetPlayer event finds player
 * rows. The page methods pick the guild, guild-member or generic request from m_SelectType and
 * m_ListType. SetHolyGrail rebuilds OtherRoleInfo from a network equipment table while holding the
 * game mutex.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Lite.Guild;
using Hashtable = ExitGames.Client.Photon.Hashtable;





public class ListManager
{
    /// <summary>
    /// Created on first use by CreateInstance; every access through MyListManager goes through that
    /// check.
    /// </summary>
    private static ListManager mInstance;
    public static ListManager MyListManager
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
            mInstance = new ListManager();

        }

    }

    /// <summary>
    /// Subscribes to Game.Instance.onGameEvent, so Game.Instance must exist before the first access
    /// to MyListManager.
    /// </summary>
    public ListManager()
    {
        Game.Instance.onGameEvent += this.OnGameEventHander;
    }
    /// <summary>
    /// Set by SetHolyGrail only when the name passed in is non-empty, and logged when the
    /// GetTop1Name event arrives.
    /// </summary>
    public string m_top1Name;

    public List<ListPlayerInfo> m_PlayerInfo = new List<ListPlayerInfo>();
    public List<Lite.Manager.GuildInfo> m_GuildInfo = new List<Lite.Manager.GuildInfo>();
    public List<RoleRankInfo> m_RoleRankInfo = new List<RoleRankInfo>();



    public delegate void voidDelgate();
    public voidDelgate onUpdatePlayer;
    public voidDelgate onUpdateGuild;
    public voidDelgate onUpdateGuildMember;
    public voidDelgate onOpenUI;
    public voidDelgate onUpdateGrailUI;
    /// <summary>
    /// Type of the list currently shown; it changes only in the TopList_GetPlayer handler, after
    /// the server has answered with rows.
    /// </summary>
    public int m_ListType;
    /// <summary>
    /// Type requested but not yet confirmed; the TopList_GetPlayerFail handler sets it back to
    /// m_ListType.
    /// </summary>
    public int m_ListNextType;
    public int m_ListPage;

    public int m_nSelfRank;

    /// <summary>
    /// Starts at -1 so it matches neither guild list type until ApplyList has run; the page methods
    /// compare it against the guild list ids.
    /// </summary>
    public int m_SelectType = -1;

    /// <summary>
    /// Maps a list type to its last page index; a type with no entry counts as having 0 as its last
    /// page.
    /// </summary>
    public Dictionary<int, int> m_MaxPage = new Dictionary<int, int>();
    /// <summary>
    /// With no entry for m_ListType this yields 0, so NextPage and LastPage return at once for any
    /// m_ListPage of 0 or more.
    /// </summary>
    public int m_ListMaxPage
    {
        get
        {
            if (m_MaxPage.ContainsKey(m_ListType))
            {
                return m_MaxPage[m_ListType];
            }
            return 0;
        }
    }

    public string ListNameKey
    {
        get 
        {
            // For example, m_ListType 3 gives the key "ListKey3".
            return "ListKey" + m_ListType.ToString();
        }
    }
    public int MaxRankNum
    {
        get
        {
            // Equals the number of entries in ListConfig.dic.
            return ListConfig.dic.Count;
        }
    }


    public string ListName(int id)
    {
        // Returns null for an id that has no ListConfig entry, otherwise the localized list name.
        if(ListConfig.dic.ContainsKey(id))
        {
            return Localization.instance.Get(ListConfig.dic[id].ListName);
        }
        return null;
    }

    public string KeyNumName(int m_index)
    {
        if (ListConfig.dic.ContainsKey(m_ListType))
        {
 
            // m_index indexes the KeyNumName array of the current list's config, so it must be
            // inside that array's bounds.
            return Localization.instance.Get(ListConfig.dic[m_ListType].KeyNumName[m_index]);
        }
        return null;
    }

    public void ApplyOpenUI(ListType id = ListType.List_Level)
    {
        // The request always uses top-list type 7 and page 0, with the Param of the config entry
        // for m_ListType, which must exist in ListConfig.dic. The id is only stored and is used
        // later, when the TopList_OpenUI event arrives.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetTopList((byte)7, 0, (byte)ListConfig.dic[m_ListType].Param);
            tempid = (int)id;
        }
    }

    public void ApplyList(int list)
    {
        // Both fields are set before the network and config checks, so they change even when no
        // request is sent.
        m_ListNextType = list;
        m_SelectType = list;

        if (Game.Instance.NetWorkOk() && ListConfig.dic.ContainsKey(list))
        {
            // Config types 11 and 12 go to the guild and guild-member endpoints and start at page
            // 0. Every other type goes to GetTopList with the config's Type and Param as bytes.
            if (ListConfig.dic[m_ListNextType].Type == 11 || ListConfig.dic[m_ListNextType].Type == 12)
            {
                if (ListConfig.dic[m_ListNextType].Type == 11)
                {
                    NetLogic.Instance.GetGuildTopList(0);
                }
                else if (ListConfig.dic[m_ListNextType].Type == 12)
                {
                    NetLogic.Instance.GetGuildMemberTopList(0);
                }
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
            else
            {
                NetLogic.Instance.GetTopList((byte)ListConfig.dic[m_ListNextType].Type, 0, (byte)ListConfig.dic[m_ListNextType].Param);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }

            
        }
    }

    /// <summary>
    /// Does nothing on page 0. Otherwise it asks for m_ListPage - 1; for example, page 3 requests
    /// page 2. Guild lists pass the page as an int, while the generic request narrows it to a byte.
    /// </summary>
    public void PrevPage()
    {
        if (m_ListPage <= 0)
        {
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            // The guild branches call onShaLou(true) if it is set; the generic branch does not.
            if (m_SelectType == (byte)ListType.List_Guild)
            {
                NetLogic.Instance.GetGuildTopList(m_ListPage - 1);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
            else if (m_SelectType == (byte)ListType.List_GuildMember)
            {
                NetLogic.Instance.GetGuildMemberTopList(m_ListPage - 1);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
            else if (ListConfig.dic.ContainsKey(m_ListType))
            {
                NetLogic.Instance.GetTopList((byte)ListConfig.dic[m_ListType].Type, (byte)(m_ListPage - 1), (byte)ListConfig.dic[m_ListType].Param);
            }
        }
  

    }

    /// <summary>
    /// Stops once m_ListPage reaches m_ListMaxPage; for example, with max 5 a call on page 5
    /// returns, and a call on page 4 requests page 5.
    /// </summary>
    public void NextPage()
    {
        if (m_ListPage >= m_ListMaxPage)
        {
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            if (m_SelectType == (byte)ListType.List_Guild)
            {
                NetLogic.Instance.GetGuildTopList(m_ListPage + 1);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
            else if (m_SelectType == (byte)ListType.List_GuildMember)
            {
                NetLogic.Instance.GetGuildMemberTopList(m_ListPage + 1);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
            else if (ListConfig.dic.ContainsKey(m_ListType))
            {
                NetLogic.Instance.GetTopList((byte)ListConfig.dic[m_ListType].Type, (byte)(m_ListPage + 1), (byte)ListConfig.dic[m_ListType].Param);
            }
        }

    }
    /// <summary>
    /// Has no page-bound check and always requests page 0 of the selected list.
    /// </summary>
    public void FirstPage()
    {
        if (Game.Instance.NetWorkOk())
        {
            if (m_SelectType == (byte)ListType.List_Guild)
            {
                NetLogic.Instance.GetGuildTopList(0);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
            else if (m_SelectType == (byte)ListType.List_GuildMember)
            {
                NetLogic.Instance.GetGuildMemberTopList(0);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
            else if (ListConfig.dic.ContainsKey(m_ListType))
            {
                NetLogic.Instance.GetTopList((byte)ListConfig.dic[m_ListType].Type, 0, (byte)ListConfig.dic[m_ListType].Param);
            }
        }


    }
    /// <summary>
    /// Asks directly for page m_ListMaxPage, and only when the current page is below it.
    /// </summary>
    public void LastPage()
    {
        if (m_ListPage >= m_ListMaxPage)
        {
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            if (m_SelectType == (byte)ListType.List_Guild)
            {
                NetLogic.Instance.GetGuildTopList(m_ListMaxPage);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
            else if (m_SelectType == (byte)ListType.List_GuildMember)
            {
                NetLogic.Instance.GetGuildMemberTopList(m_ListMaxPage);
                if (GlobalTools.Instance.onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
            }
            else if (ListConfig.dic.ContainsKey(m_ListType))
            {
                NetLogic.Instance.GetTopList((byte)ListConfig.dic[m_ListType].Type, (byte)(m_ListMaxPage), (byte)ListConfig.dic[m_ListType].Param);
            }
        }
    }
    /// <summary>
    /// Holds the list id given to ApplyOpenUI until the TopList_OpenUI event uses it, then goes
    /// back to 0.
    /// </summary>
    int tempid = 0;
    void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.TopList_OpenUI:
                {
                    if(onOpenUI!=null)
                    {
                        onOpenUI();
                    }
                    // onOpenUI runs before ApplyList, so UI listeners are set up before the list
                    // request and its onShaLou call.
                    ApplyList(tempid);
                    tempid = 0;
                }
                break;
            case GameETypes.TopList_GetPlayer:
                {
                    // An empty m_PlayerInfo counts as "no data": the shown type stays as it was
                    // and a floating "NoListPlayer" message appears instead of onUpdatePlayer.
                    if (m_PlayerInfo.Count > 0)
                    {
                        m_ListType = m_ListNextType;
                        if (onUpdatePlayer != null)
                        {
                            onUpdatePlayer();
                        }
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("NoListPlayer", null, true, 3, 0.2f, 0.0f, 0.3f, 0.0f, false, false, 0, 20, 20);
                    }
                }
                break;
            case GameETypes.TopList_GetPlayerFail:
                {
                    // Rolls back the pending type so that later requests and the confirmed list
                    // agree again.
                    m_ListNextType = m_ListType;
                    UIFontEffectManager.AddFontEffect("NoListPlayer", null, true, 3, 0.2f, 0.0f, 0.3f, 0.0f, false, false, 0, 20, 20);
                }
                break;
            case GameETypes.GetTop1Name:
                {
                    
                    // Reads the name through the singleton, which is the same object as this
                    // handler when the instance came from CreateInstance.
                    Debug.LogWarning("this is my test for no.1 " + MyListManager.m_top1Name);
                    if (GlobalTools.Instance.OnShowHolyGrail != null)
                        GlobalTools.Instance.OnShowHolyGrail();
                }
                break;
        }
    }


    /// <summary>
    /// 设置关于圣杯的数据
    /// </summary>
    public void SetHolyGrail( long roleid,string name,int battlepower,Hashtable equips,Hashtable wing, int type, int sex)
    {
        // The mutex is held while OtherRoleInfo is rebuilt, so readers never see a half-filled
        // role. Every cast below throws on a malformed table, and the finally block still calls RealseMutex.
        Game.EnterMutex();
        try
        {

        // Clears the previous role first, so equipment slots that the new table leaves out stay
        // empty.
        OtherRoleInfo.Instance.Clear();
        if(!string.IsNullOrEmpty(name))
        {
            m_top1Name = name;
        }
        
        // OtherRoleInfo.name gets the raw argument even when it is empty, unlike m_top1Name.
        OtherRoleInfo.Instance.nRoleID = roleid;
        OtherRoleInfo.Instance.name = name;
        OtherRoleInfo.Instance.nPow = battlepower;

        OtherRoleInfo.Instance.roleType = type;
        OtherRoleInfo.Instance.roleSex = sex;

        // Each value is a byte-keyed Hashtable: key 0 is the slot, 3 the item id, 14 the quality,
        // 10 the intrinsic attributes, 9 the random attributes, 16 the enhancement values and 11
        // the gems.
        foreach (System.Collections.DictionaryEntry iDictionaryEntry in equips)
        {
            Hashtable equip = (Hashtable)iDictionaryEntry.Value;

            int slot = (int)equip[(byte)0];
            int itemID = (int)equip[(byte)3];
            byte quality = (byte)equip[(byte)14];

            InvGameItem invItem = InvGameItem.NetCreateNewItem(itemID, slot, quality);
            // Entries that NetCreateNewItem cannot build are skipped and leave no slot filled.
            if (invItem == null)
                continue;
            invItem.m_ItemNum = 1;
            Hashtable intrisnc = (Hashtable)equip[(byte)10];
            // The table stores flat triples keyed from 1: index, value, quality. A Count of 6
            // gives two attributes, from keys 1–3 and 4–6, because each pass advances i three
            // times.
            for (byte i = 1; i <= intrisnc.Count; )
            {
                ExtraAttr attr = new ExtraAttr();
                attr.m_Index = (ItemAddAttr)((int)intrisnc[i++]);
                attr.m_Attr = (int)intrisnc[i++];

                attr.m_nQuality = (int)intrisnc[i++];
                // Only intrinsic attributes take a level, read from the ItemCreate entry of the
                // item's CreateRule; random attributes get none.
                attr.m_nItemLv = ItemCreate.dic[invItem.baseItem.CreateRule].Level1;
                invItem.m_ExAttr.Add(attr);
            }
            Hashtable random = (Hashtable)equip[(byte)9];
            for (byte i = 1; i <= random.Count; )
            {
                ExtraAttr attr = new ExtraAttr();
                attr.m_Index = (ItemAddAttr)((int)random[i++]);
                attr.m_Attr = (int)random[i++];
                attr.m_nQuality = (int)random[i++];
                invItem.m_RandomAttr.Add(attr);
            }

            //增幅
            Hashtable enhanceAttr = (Hashtable)equip[(byte)16];
            // Unlike the other sub-tables, the enhancement table may be absent. Key n writes
            // m_AddAttr[n - 1].
            if (enhanceAttr != null)
            {
                for (byte index = 1; index <= enhanceAttr.Count; index++)
                {
                    invItem.m_AddAttr[index - 1] = (int)enhanceAttr[index];
                }
            }

            Hashtable inserts = (Hashtable)equip[(byte)11];
            // Gem key n fills socket n - 1 of equipment or fashion items. The loop stops when the
            // item has no sockets or runs out of them. mSocketState records the id even when
            // itemconfig has no item for it.
            for (byte index = 1; index <= inserts.Count; index++)
            {
                int gemID = (int)inserts[index];
                if (invItem.baseItem.type == (int)ItemType.EQUIP || invItem.baseItem.type == (int)ItemType.EQUIP_PRE)
                {
                    if (invItem.mSocket == null)
                        break;
                    if ((index - 1) >= invItem.mSocket.Length)
                        break;
                    if (itemconfig.dic.ContainsKey(gemID))
                    {
                        invItem.mSocket[index - 1] = InvGameItem.createNewItem(gemID);
                    }
                    invItem.mSocketState[index - 1] = gemID;
                }
            }

            // Equipment goes to equipments[EQslot - 1] and fashion to FashionEquipments[EQslot -
            // 2]; for example, EQslot 3 maps to index 2 and index 1. Items of any other type are
            // built but not stored.
            if (invItem.baseItem.type == (int)ItemType.EQUIP)
            {

                OtherRoleInfo.Instance.equipments[(int)invItem.baseItem.EQslot - 1] = invItem;

            }
            else if (invItem.baseItem.type == (int)ItemType.EQUIP_PRE)
            {
                invItem.m_bOthers = true;
                OtherRoleInfo.Instance.FashionEquipments[(int)invItem.baseItem.EQslot - 2] = invItem;
            }
        }
        // A null wing table leaves the wing fields as Clear left them. An id of 0 or less sets the
        // wing model to -1 and removes the wing item.
        if (wing != null)
        {
            int WingID = (int)wing[(byte)0];
            byte level = (byte)wing[(byte)1];
            int[] numbers = (int[])wing[(byte)2];
            if (WingID > 0)
            {
                // A positive WingID must be a key in itemconfig.dic, and the wing's attributes
                // come from WingManager rather than from the table.
                OtherRoleInfo.Instance.EquipModel_Wing = (int)itemconfig.dic[WingID].eqpartID;
                OtherRoleInfo.Instance.Wing = InvGameItem.createNewItem(WingID);
                OtherRoleInfo.Instance.Wing.m_ExAttr = WingManager.MyWingManager.WingAttr(WingID);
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
            // Runs even when a cast or lookup above throws, so the mutex taken before the try is
            // always released.
            Game.RealseMutex();
        }
        
    }


}

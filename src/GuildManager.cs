/*
 * Guild requests and replies move through three stages. Request methods check local conditions and
 * the network, send through NetLogic and mostly show the waiting indicator (ShowShaLou).
 * OnGuildResponse files each reply as a queued GameETypes event. OnGameEventHander then hides the
 * indicator, turns a failed result into an error text, and passes a success to OnGuildReply, which
 * rebuilds state and redraws or opens frames. The event handler is attached only in the
 * constructor, so replies are applied only after Instance has been read once. ReadGuildInfo
 * records every guild's experience for GetGuildLevel, and FindMember searches the member list by
 * role, so those getters reflect the latest replies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Lite.Guild;
using Lite.Manager;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Client-side state of the player's guild and of the guild lists, boss, hunting and guild battle,
/// created lazily through Instance. Requests go out through NetLogic (OpCustom with
/// OpCode.Raise_Guild_CustomOpCode and a GuildEventEnum) or the world-copy messages. Game hands the
/// guild operation's reply to OnGuildResponse on the network thread; it is queued as a GameETypes
/// event and applied here on the main loop. A reply carries its GuildEventEnum under
/// OpCustomParamCode.EventKey, as the request did, its result (guildReturnCodeEnum) under
/// GuildParameters.returnCode, and its data under the other GuildParameters keys; guilds and
/// members come as tables keyed by GuildParameters, gathered in a table under guildList or
/// guildMemberList.
/// </summary>
public class GuildManager
{
    private static GuildManager mInstance;
    /// <summary>
    /// Created on first read. No lock guards the creation, so the first read has to come from the
    /// main loop, before any queued guild event is dispatched.
    /// </summary>
    public static GuildManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GuildManager();
            }
            return mInstance;
        }
    }

    public GuildManager()
    {
        // The handler is never removed in this class. A second instance made outside Instance
        // would keep its own state and would also run each reply's frame updates and error texts a
        // second time.
        Game.Instance.onGameEvent += new Game.OnGameEventHandler(OnGameEventHander);
    }

    public delegate void voidDelgate();
    public delegate void boolDelgate(bool show);

    #region 公会信息
    /// <summary>
    /// Null while the hero has no guild. A search, create or join reply that names a guild sets it,
    /// and leaving or being kicked clears it again.
    /// </summary>
    public GuildInfo GuildInfo;                                                     //自己的公会
    /// <summary>
    /// Cleared and refilled on each SeachGuildList reply. A page with fewer guilds than the last
    /// one therefore leaves no entries behind.
    /// </summary>
    public Dictionary<int, GuildInfo> dic_GuildList = new Dictionary<int, GuildInfo>();   //公会列表(当前页)
    /// <summary>
    /// Keyed by member ID, not role ID. Lookups by role go through FindMember, which scans the
    /// values.
    /// </summary>
    public Dictionary<long, GuildMemberInfo> dic_GuildMemberList = new Dictionary<long, GuildMemberInfo>();   //成员列表, 按成员ID
    /// <summary>
    /// ReadGuildInfo fills this for every guild it reads (list pages, searches and the own guild),
    /// and nothing here clears it. GetGuildLevel can therefore answer for any guild seen since the
    /// manager was created.
    /// </summary>
    private Dictionary<int, int> m_GuildExp = new Dictionary<int, int>();           //见过的公会的经验, 按公会ID
    /// <summary>
    /// Replaced whole by each LoadGuildChatRecord reply, as "vip#name#text" strings that
    /// GetChatInfo splits. Set back to null when the hero leaves the guild.
    /// </summary>
    public List<string> diclist;                                                    //公会聊天记录, 未取到时为null
    public int SelectGuildID = -1;
    public long SelectMemberID = -1;
    /// <summary>
    /// When true, the next SeachGuildList reply redraws an open list frame instead of opening it.
    /// That reply resets it, and so does any failed guild reply.
    /// </summary>
    public bool IsPageClick;
    /// <summary>
    /// When true, the next SeachIDGuild reply goes to the search frame and is not taken as the
    /// hero's own guild. It is reset when that reply is used, and on any failed guild reply.
    /// </summary>
    public bool IsSearchGuild;
    public bool IsGuildChat;
    public bool IsInRank;
    /// <summary>
    /// 1 once the hero has signed in today. A successful Sign sets it directly; GetIsSign reads it
    /// from the reply, with 0 when the value is absent.
    /// </summary>
    public int IsSign;
    public boolDelgate onRefreshGuildBtnSub;
    public boolDelgate onRefreshGuildActiveSub;
    #endregion

    #region 祝福
    public bool IsBlessingGetPoint;
    public string BlessingName;
    /// <summary>
    /// Blessings left to ask, from the GetZhuFuInfo reply.
    /// </summary>
    public int BlessingTime;
    /// <summary>
    /// Contribution gathered by blessings and not yet claimed. Set by GetZhuFuInfo and dropped to 0
    /// when GetZhuFuContribution succeeds.
    /// </summary>
    public int ContributionValue;
    #endregion

    #region 公会boss
    public List<GuildBossGift> m_BossGift = new List<GuildBossGift>();
    public List<GuildPlayerRollResult> m_RollResult = new List<GuildPlayerRollResult>();
    public bool m_bGuildBossActivated;
    public int m_nGuildBossOpenTime;
    public bool m_bHaveBossReward;
    public int m_nMyGuildBossRank = -1;
    public float m_nLeftSecond;
    public float m_nEnterLeftSecond;
    public float m_nBossEndLeftSecond;
    /// <summary>
    /// -1 while no roll is pending. ApplyRollPoint stores the chosen index here and refuses any
    /// further roll until something sets it back to -1.
    /// </summary>
    public int m_Self_CallRoll = -1;
    public voidDelgate onOpenGuildBossFrame;
    public voidDelgate onRefreshGuildBossFrame;
    public voidDelgate onRefreshRollResult;
    public voidDelgate onRefreshGuildBossGift;
    #endregion

    #region 公会狩猎 / 守卫
    public int monsterCurLevel;
    public bool isGuildHuntingOpend;
    public int leftHuntingTimes;
    public float huntingMonsterLeftSeconds;
    public int CanGetGuildMonsterReward;
    public Dictionary<int, GuildMonsterMemberInfo> m_GuildMonsterMemberInfo = new Dictionary<int, GuildMonsterMemberInfo>();
    public long totalDamage;
    public float guildGuardLeftSeconds;
    public voidDelgate onOpenGuildHuntingFrame;
    #endregion

    #region 公会战
    public int ToGuildID;
    public int GuildPKWinScore;
    public int recoverWinCount = -1;
    public int m_StraightTimes;
    public int bIsVictoryBreak;
    /// <summary>
    /// Guild fights used today. Each combat-list reply replaces it with the server's count, and
    /// each settled fight adds one locally. ApplySatrtGuildPK compares it with the daily limit.
    /// </summary>
    public int m_GuildCombatTime;
    public int m_nGuildPKRank;
    public int m_nGuildPKScore;
    public int m_nMyPKRank;
    public int m_nMyPKScore;
    /// <summary>
    /// These gift fields come from the Guild_Combat event in OnGameEventHander, not from a guild
    /// reply: the day gift's flag and id, and the season gift's flag and both ranks.
    /// </summary>
    public bool m_IsGetGuildPKDayReward;
    public int m_GuildPKDayGiftID;
    public bool m_IsGetGuildPKSeasonReward;
    public int m_GuildPKSeasonRank;
    public int m_GuildPKSeasonMemberRank;
    public int m_TotalGuildPKInfoCount;
    public List<GuildCombatMemberInfo> m_GuildCombatMemberInfo = new List<GuildCombatMemberInfo>();
    public List<GuildPKHistory> m_GuildPKList = new List<GuildPKHistory>();
    public List<GuildPKInfo> m_GuildPKInfo = new List<GuildPKInfo>();
    public Dictionary<int, GuildPKMemberInfo> m_GuildPKMemberInfo = new Dictionary<int, GuildPKMemberInfo>();
    #endregion

    #region 本地检查
    /// <summary>
    /// What founding a guild asks (GameDefine_Guild): level, gem, gold, in that order.
    /// </summary>
    public int GetCreateGuildLevel
    {
        // Each getter reads one index of the GameDefine_Guild row on every call. The (int) cast
        // drops any fractional part of the configured value.
        get { return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Guild, 0); }
    }

    public int GetCreateGuildGem
    {
        get { return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Guild, 1); }
    }

    public int GetCreateGuildGold
    {
        get { return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Guild, 2); }
    }

    /// <summary>
    /// A guild's level from its experience: GuildConfig row L holds the experience that ends level
    /// L, so the level is the first row not yet reached (the last row when all are). Level 1 for a
    /// guild not seen.
    /// </summary>
    public int GetGuildLevel(int guildID)
    {
        int exp;
        if (!m_GuildExp.TryGetValue(guildID, out exp))
        {
            // A guild that ReadGuildInfo never read has no recorded experience and counts as level
            // 1.
            return 1;
        }
        int level = 1;
        // Rows are walked in ascending key order, and the level stops at the first row whose
        // GuildExp the experience has not reached. Example: rows 1, 2, 3 with 100, 300 and 600.
        // Experience 250 passes row 1 (not below 100) and stops at row 2 (below 300), giving level
        // 2. Experience 700 never stops, so the last key, 3, is kept. An empty table leaves level
        // 1.
        foreach (int key in GuildConfig.dic.Keys.OrderBy(k => k))
        {
            level = key;
            if (exp < GuildConfig.dic[key].GuildExp)
            {
                break;
            }
        }
        return level;
    }

    public int GetGuildStoreLevel()
    {
        // 0 while the hero has no guild.
        return GuildInfo != null ? GuildInfo.m_shopLevel : 0;
    }

    /// <summary>
    /// A member's contribution, 0 when the role is not in the member list.
    /// </summary>
    public int GetGuildContribution(long roleID)
    {
        // Looked up by role through FindMember, so the member list must already be loaded. Before
        // that, every role gives 0.
        GuildMemberInfo member = FindMember(roleID);
        return member != null ? member.m_contribution : 0;
    }

    /// <summary>
    /// The role's duty (Lite.Guild.dutyTypeEnum), -1 when it is not a member.
    /// </summary>
    public int GetMemberPost(long roleID)
    {
        GuildMemberInfo member = FindMember(roleID);
        return member != null ? member.m_duty : -1;
    }

    public string GetGuildMemberRoleName(long roleID)
    {
        GuildMemberInfo member = FindMember(roleID);
        return member != null ? member.m_roleName : string.Empty;
    }

    /// <summary>
    /// The chairman may leave only as the last member; he must hand the guild over first.
    /// </summary>
    public bool IsExitGuild()
    {
        // A chairman with three members gets false. A chairman alone gets true. Any other duty
        // gets true, including -1 for a role missing from the list, which does not stop the
        // request.
        return GetMemberPost(Hero.MyHero.RoleId) != (int)dutyTypeEnum.chairman || dic_GuildMemberList.Count <= 1;
    }

    /// <summary>
    /// Set by the guild-skill reply: the hero's own contribution after the server took the cost.
    /// </summary>
    public int SetRoleGuildContribution
    {
        set
        {
            // Changes only the cached entry for the hero. If the hero is missing from the member
            // list, the value is dropped. RefreshSelfcontribution has to follow for the change to
            // show.
            GuildMemberInfo member = FindMember(Hero.MyHero.RoleId);
            if (member != null)
            {
                member.m_contribution = value;
            }
        }
    }

    /// <summary>
    /// Runs when the hero's own contribution changes: the frames showing it are redrawn.
    /// </summary>
    public void RefreshSelfcontribution()
    {
        GuildMemberInfo member = FindMember(Hero.MyHero.RoleId);
        // Only an open member frame is updated, and only the hero's row. A closed frame is left
        // alone.
        if (member != null && GuildMemberListFrame.Instance != null && GuildMemberListFrame.Instance.gameObject.activeInHierarchy)
        {
            GuildMemberListFrame.Instance.RefershItemContribution(member.m_memberID);
        }
    }

    /// <summary>
    /// Orders the member list as GuildMemberInfo compares: self, online, duty, level.
    /// </summary>
    public void SortGuildMember()
    {
        List<GuildMemberInfo> list = dic_GuildMemberList.Values.ToList();
        // Sorts with GuildMemberInfo's own comparison. The dictionary is then emptied and refilled
        // in that order, keyed again by member ID.
        list.Sort();
        dic_GuildMemberList.Clear();
        foreach (GuildMemberInfo info in list)
        {
            dic_GuildMemberList[info.m_memberID] = info;
        }
    }

    /// <summary>
    /// A stored guild chat record "vip#name#text" as a guild-channel line.
    /// </summary>
    public GlobalTools.chatInfor GetChatInfo(string record)
    {
        // Example: "7#name#hi" gives the content "hi" and the extra info "7#name#". A record with
        // fewer than three parts keeps the whole string as content, with empty extra info.
        string[] contents = record.Split('#');
        GlobalTools.chatInfor info = new GlobalTools.chatInfor();
        info.channel = 6;
        info.content = contents.Length > 2 ? contents[2] : record;
        info.exInfor = contents.Length > 2 ? contents[0] + "#" + contents[1] + "#" : string.Empty;
        info.exInfor2 = string.Empty;
        return info;
    }

    GuildMemberInfo FindMember(long roleID)
    {
        // Returns the first member whose role matches, or null. A role that appears twice in the
        // list resolves to whichever entry is enumerated first.
        foreach (GuildMemberInfo member in dic_GuildMemberList.Values)
        {
            if (member.m_roleID == roleID)
            {
                return member;
            }
        }
        return null;
    }
    #endregion

    #region 请求
    void ShowShaLou()
    {
        // Shows the waiting indicator. CloseShaLou hides it when OnGameEventHander takes a queued
        // guild reply, whether it succeeded or failed.
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(true);
        }
    }

    public void GetGuildList(int page)
    {
        // Every request method sends only when NetWorkOk is true. Otherwise nothing is sent and no
        // indicator appears.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.SendGetGuildList(page);
            ShowShaLou();
        }
    }

    public void GetGuildInfo(int guildID)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.SendGetGuildInfo(guildID);
            ShowShaLou();
        }
    }

    /// <summary>
    /// The name is checked by CreateGuildFrame; level, gem and gold again here, as GuildListFrame
    /// checks them before the frame opens.
    /// </summary>
    public void CreateGuild(string name)
    {
        // The checks run in order and only the first failure is shown. A hero below the level with
        // no gems sees only "NotEnoughLevel".
        if (string.IsNullOrEmpty(name))
        {
            UIFontEffectManager.AddFontEffect("InputUnionName", null, true);
        }
        else if (Hero.MyHero.Level < GetCreateGuildLevel)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughLevel", null, true);
        }
        else if (Hero.MyHero.Gem < GetCreateGuildGem)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true);
        }
        else if (Hero.MyHero.Gold < GetCreateGuildGold)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughMoney", null, true);
        }
        else if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.SendCreateGuild(name);
            ShowShaLou();
        }
    }

    public void JoinGuild(int guildID)
    {
        // -1 in the login data means no guild. The leave path writes -1 back, so JoinGuild accepts
        // requests again after leaving.
        if (Hero.MyHero.RoleLoginData.guildID != -1)
        {
            UIFontEffectManager.AddFontEffect("NotEnterGuild", null, true);
        }
        else if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.SendJoinGuild(guildID);
            ShowShaLou();
        }
    }

    public void ExitGuild()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.SendExitGuild();
            ShowShaLou();
        }
    }

    public void CopyGetGuildMemberList(int guildID)
    {
        if (Game.Instance.NetWorkOk())
        {
            // Sent without the indicator. Its reply refills the member list and sets the hero's
            // duty but never opens or redraws the member frame.
            NetLogic.Instance.SendCopyGetGuildMemberList(guildID);
        }
    }

    public void ApplyOpenGuildBoss()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GuildOpenBattleUI();
            ShowShaLou();
        }
    }

    public void ApplyGuildBossInfo()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetWorldCopyInfo();
        }
    }

    public void ApplyActiveCurrentGuildBoss()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GuildOpenBattle();
        }
    }

    public void ApplyGetMyGuildBossReward()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GuildGetRankWard();
        }
    }

    /// <summary>
    /// One roll a boss fight: refused while the roll of this fight is still shown.
    /// </summary>
    public void ApplyRollPoint(int index)
    {
        // A roll already stored for this fight blocks a second one, even before the server
        // answers.
        if (m_Self_CallRoll > -1)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            // Stored before sending, so a second tap while the request is in flight is refused.
            m_Self_CallRoll = index;
            NetLogic.Instance.GuildRandGet((byte)index);
        }
    }

    public void ApplyEnterGuildBoss()
    {
        if (Game.Instance.NetWorkOk())
        {
            // The back-navigation stack is emptied before entering. The request then goes straight
            // to the peer with an empty parameter table, not through NetLogic.
            CommonUIManager.Instance.GoBackFrame.Clear();
            Game.Instance.GetPeer().OpCustom((byte)E_OP_TYPE.ENTER_GUILD_BOSS_ROOM, new Dictionary<byte, object>(), true);
        }
    }

    public void ApplyOpenGuildHuntingGround()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GuildOpenHuntingUI();
            ShowShaLou();
        }
    }

    public void ApplyEnterGuildHunting()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.EnterGuildHuntingBossRoom();
        }
    }

    public void ApplyOpenGuildPKListFrame()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetGuildCombatList();
            ShowShaLou();
        }
    }

    public void ApplyRefreshGuildPKListFrame()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.RefreshGuildCombatList();
            ShowShaLou();
        }
    }

    public void ApplyOpenGuildPlayerPKListFrame()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetGuildCombatMemberList();
            ShowShaLou();
        }
    }

    /// <summary>
    /// A fight needs a combat left today (GameDefine_GuildCombatTime less those used).
    /// </summary>
    public void ApplySatrtGuildPK(long roleID)
    {
        // Index 0 of GameDefine_GuildCombatTime is the daily limit. With a limit of 5, a count of
        // 5 is refused and a count of 4 is sent.
        if (m_GuildCombatTime >= (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildCombatTime, 0))
        {
            UIFontEffectManager.AddFontEffect("GuildCombatNoCount", null, true);
        }
        else if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.StartGuildPK(roleID);
            ShowShaLou();
        }
    }

    public void ApplyClearLostCombatCount()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ClearLostCombatCount();
        }
    }

    public void ApplyGuildPKSeasonGift()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetGuildPKSeasonGift();
            ShowShaLou();
        }
    }
    #endregion

    #region 回复
    /// <summary>
    /// Game's handler for the guild operation's reply (network thread): queued for the main loop
    /// as the GameETypes event of its kind.
    /// </summary>
    public void OnGuildResponse(OperationResponse r)
    {
        object kind;
        // A reply without a readable event kind cannot be routed, so it is logged with its return
        // code and dropped.
        if (r.Parameters == null || !r.Parameters.TryGetValue((byte)OpCustomParamCode.EventKey, out kind) || kind == null)
        {
            UTools.__LogWarning("guild reply without event kind: " + r.ReturnCode);
            return;
        }
        // The kind comes back as the byte the request sent, so Convert.ToByte accepts any numeric
        // boxing of it.
        GuildEventEnum ev = (GuildEventEnum)Convert.ToByte(kind);
        // The queued payload is [event kind, whole parameter table]. OnGameEventHander reads both
        // back by these positions.
        object[] args = new object[] { ev, r.Parameters };
        switch (ev)
        {
            case GuildEventEnum.SeachGuildList:
                Game.Instance.AddNewEvent(GameETypes.Refresh_Guild_List, args);
                break;
            case GuildEventEnum.CreateGuild:
            case GuildEventEnum.JoinGuild:
            case GuildEventEnum.SeachIDGuild:
                Game.Instance.AddNewEvent(GameETypes.Open_Guild_Member_UI, args);
                break;
            case GuildEventEnum.GetGuildMemberList:
            case GuildEventEnum.CopyGetGuildMemberList:
                Game.Instance.AddNewEvent(GameETypes.Get_GuildMemberList, args);
                break;
            case GuildEventEnum.ExitGuild:
            case GuildEventEnum.KickOut:
                Game.Instance.AddNewEvent(GameETypes.Close_Guild_Member_UI, args);
                break;
            case GuildEventEnum.LoadGuildChatRecord:
                Game.Instance.AddNewEvent(GameETypes.Guild_Chat_Recode, args);
                break;
            case GuildEventEnum.GetGuildShopItem:
            case GuildEventEnum.GetGuildShopRefresh:
                Game.Instance.AddNewEvent(GameETypes.Refresh_Guild_Store_Item, args);
                break;
            case GuildEventEnum.BuyShop:
                Game.Instance.AddNewEvent(GameETypes.Guild_Store_Buy_Item, args);
                break;
            case GuildEventEnum.GetGuildActiveInfo:
                Game.Instance.AddNewEvent(GameETypes.Refresh_Guild_Mission, args);
                break;
            case GuildEventEnum.Promotion:
            case GuildEventEnum.Demotion:
            case GuildEventEnum.MakeOver:
            case GuildEventEnum.Donation:
            case GuildEventEnum.ModifyGuildAnnouncement:
            case GuildEventEnum.ModifyAutoJoinGuild:
                Game.Instance.AddNewEvent(GameETypes.Refresh_Guild_Member_UI, args);
                break;
            case GuildEventEnum.OpenSkill:
            case GuildEventEnum.UpLevelSkill:
            case GuildEventEnum.UpdateGuildContribution:
                // Skill and contribution replies check their result here, before queueing. On
                // success they queue a Guild_Skills event with four values: the kind as a byte,
                // the contribution or skill id, the skill type and the skill level, each 0 when
                // absent. On failure they take the general error route.
                if (ResultCode(r.Parameters) == guildReturnCodeEnum.succeed)
                {
                    Game.Instance.AddNewEvent(GameETypes.Guild_Skills, new object[] { (byte)ev,
                        ToInt(Param(r.Parameters, ev == GuildEventEnum.UpdateGuildContribution ? GuildParameters.contribution : GuildParameters.skillID)),
                        Convert.ToByte(Param(r.Parameters, GuildParameters.skillType) ?? 0),
                        ToInt(Param(r.Parameters, GuildParameters.skillLevel)) });
                }
                else
                {
                    Game.Instance.AddNewEvent(GameETypes.Guild_Error, args);
                }
                break;
            // Any other kind goes out as Guild_Error. This includes kinds OnGuildReply handles,
            // such as GetZhuFuInfo, Sign or the combat lists. The handler still checks their
            // result code, so a successful reply of these kinds is applied like the others.
            default:
                Game.Instance.AddNewEvent(GameETypes.Guild_Error, args);
                break;
        }
    }

    void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.Refresh_Guild_List:
            case GameETypes.Open_Guild_Member_UI:
            case GameETypes.Get_GuildMemberList:
            case GameETypes.Close_Guild_Member_UI:
            case GameETypes.Refresh_Guild_Member_UI:
            case GameETypes.Guild_Chat_Recode:
            case GameETypes.Refresh_Guild_Store_Item:
            case GameETypes.Guild_Store_Buy_Item:
            case GameETypes.Refresh_Guild_Mission:
            case GameETypes.Guild_Error:
                // Hidden before the checks, so a reply with no result or with an error also ends
                // the wait.
                CloseShaLou();
                Dictionary<byte, object> reply = (Dictionary<byte, object>)args.args[1];
                GuildEventEnum ev = (GuildEventEnum)args.args[0];
                if (Param(reply, GuildParameters.returnCode) == null)
                {
                    // A reply without a result (an echo of the request) carries nothing to apply.
                    UTools.__LogWarning("guild reply without result: " + ev);
                    return;
                }
                // The result is known to be present here, so the 0 that ResultCode gives for a
                // missing code cannot occur.
                guildReturnCodeEnum code = ResultCode(reply);
                if (code != guildReturnCodeEnum.succeed)
                {
                    // The error's text is keyed on its name, e.g. "guildExist".
                    UIFontEffectManager.AddFontEffect(code.ToString(), null, true);
                    // A failed reply also clears any pending page turn, search or purchase. A
                    // later reply is then not treated as the answer to that request.
                    IsSearchGuild = false;
                    IsPageClick = false;
                    GuildStoreManage.Instance.BuyGuildStoreItemID = -1;
                    return;
                }
                // The event type is passed along, but OnGuildReply chooses its case by the event
                // kind alone.
                OnGuildReply(args.Type, ev, reply);
                break;
            case GameETypes.Guild_Combat:
                {
                    // From GlobalTools' gift reply: [kind, may take, gift id] or [kind, may take, guild rank, own rank].
                    GuildEventEnum kind = (GuildEventEnum)args.args[0];
                    if (kind == GuildEventEnum.GetGuildCombatDayGift)
                    {
                        m_IsGetGuildPKDayReward = (bool)args.args[1];
                        m_GuildPKDayGiftID = (int)args.args[2];
                    }
                    else if (kind == GuildEventEnum.GetGuildCombatSeasonGift)
                    {
                        m_IsGetGuildPKSeasonReward = (bool)args.args[1];
                        m_GuildPKSeasonRank = (int)args.args[2];
                        m_GuildPKSeasonMemberRank = (int)args.args[3];
                    }
                    // Only an open activity frame redraws its gift state. The fields above are
                    // kept either way.
                    if (GuildActivityFrame.Instance != null && GuildActivityFrame.Instance.gameObject.activeInHierarchy)
                    {
                        GuildActivityFrame.Instance.SetGuildPKGetDayGiftState();
                    }
                }
                break;
        }
    }

    void OnGuildReply(GameETypes type, GuildEventEnum ev, Dictionary<byte, object> reply)
    {
        switch (ev)
        {
            case GuildEventEnum.SeachGuildList:
                // The previous page is dropped first, so the dictionary holds exactly the guilds
                // of this reply.
                dic_GuildList.Clear();
                foreach (Hashtable table in Tables(Param(reply, GuildParameters.guildList)))
                {
                    GuildInfo info = ReadGuildInfo(table);
                    dic_GuildList[info.m_guildID] = info;
                }
                // A page turn redraws the open list; otherwise the list frame opens.
                if (IsPageClick && GuildListFrame.Instance != null && GuildListFrame.Instance.gameObject.activeInHierarchy)
                {
                    GuildListFrame.Instance.ShowItem(dic_GuildList);
                }
                else
                {
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUILD_LIST_FRAME);
                }
                IsPageClick = false;
                break;
            case GuildEventEnum.SeachIDGuild:
            case GuildEventEnum.CreateGuild:
            case GuildEventEnum.JoinGuild:
                {
                    GuildInfo info = null;
                    // If the list holds several guilds, the last one read is kept. An empty or
                    // absent list leaves info null.
                    foreach (Hashtable table in Tables(Param(reply, GuildParameters.guildList)))
                    {
                        info = ReadGuildInfo(table);
                    }
                    // Only a search flagged by IsSearchGuild is shown in the search frame. An
                    // unflagged SeachIDGuild reply falls through and is taken as the hero's own
                    // guild.
                    if (ev == GuildEventEnum.SeachIDGuild && IsSearchGuild)
                    {
                        IsSearchGuild = false;
                        if (info == null)
                        {
                            UIFontEffectManager.AddFontEffect("NotUnion", null, true);
                        }
                        else if (SearchGuildFrame.Instance != null)
                        {
                            SearchGuildFrame.Instance.Refresh(info);
                        }
                        return;
                    }
                    // A create or join reply that names no guild changes nothing.
                    if (info == null)
                    {
                        return;
                    }
                    // Own guild (founded, joined or asked for): kept, and its members asked for,
                    // whose reply opens the member frame.
                    GuildInfo = info;
                    Hero.MyHero.RoleLoginData.guildID = info.m_guildID;
                    Hero.MyHero.RoleLoginData.guildName = info.m_guildName;
                    if (Game.Instance.NetWorkOk())
                    {
                        // Sent without the indicator. Its GetGuildMemberList reply sets the hero's
                        // duty and opens or redraws the member frame.
                        NetLogic.Instance.SendGetGuildMemberList(info.m_guildID);
                    }
                }
                break;
            case GuildEventEnum.GetGuildMemberList:
            case GuildEventEnum.CopyGetGuildMemberList:
                // A full replacement: members missing from this reply disappear from the cache.
                dic_GuildMemberList.Clear();
                foreach (Hashtable table in Tables(Param(reply, GuildParameters.guildMemberList)))
                {
                    GuildMemberInfo member = ReadMember(table);
                    dic_GuildMemberList[member.m_memberID] = member;
                }
                // the hero's own duty, as the boss's opening checks it
                GuildMemberInfo self = FindMember(Hero.MyHero.RoleId);
                if (self != null)
                {
                    Hero.MyHero.RoleLoginData.guildDuty = self.m_duty;
                }
                // Only GetGuildMemberList touches the member frame. The copy variant refreshes
                // data alone.
                if (ev == GuildEventEnum.GetGuildMemberList)
                {
                    // An open member frame is redrawn; otherwise it opens (and draws itself).
                    if (GuildMemberListFrame.Instance != null && GuildMemberListFrame.Instance.gameObject.activeInHierarchy)
                    {
                        GuildMemberListFrame.Instance.Init(dic_GuildMemberList);
                        GuildMemberListFrame.Instance.SetLabelValue();
                    }
                    else
                    {
                        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUILD_MEMBER_LIST_FRAME);
                    }
                }
                break;
            case GuildEventEnum.ModifyGuildAnnouncement:
                // The notice as the server keeps it now.
                if (GuildInfo != null && Param(reply, GuildParameters.announcement) != null)
                {
                    // Only a reply that carries the notice changes it. With no own guild, the
                    // notice is ignored.
                    GuildInfo.m_announcement = Param(reply, GuildParameters.announcement).ToString();
                    if (GuildMemberListFrame.Instance != null && GuildMemberListFrame.Instance.gameObject.activeInHierarchy)
                    {
                        GuildMemberListFrame.Instance.RefreshPurpose(GuildInfo.m_announcement);
                    }
                }
                break;
            case GuildEventEnum.Promotion:
            case GuildEventEnum.Demotion:
            case GuildEventEnum.MakeOver:
            case GuildEventEnum.ModifyAutoJoinGuild:
                // The guild and its members changed on the server: both are asked for again.
                if (GuildInfo != null)
                {
                    // Asks for the guild by id. The answer comes back through the same path as a
                    // search, which requests the member list again.
                    GetGuildInfo(GuildInfo.m_guildID);
                }
                break;
            case GuildEventEnum.ExitGuild:
            case GuildEventEnum.KickOut:
                {
                    object role = Param(reply, GuildParameters.roleID);
                    // A kick names the member; leaving, or being the one kicked, ends the membership.
                    if (ev == GuildEventEnum.KickOut && role != null && Convert.ToInt64(role) != Hero.MyHero.RoleId)
                    {
                        // The kicked member is found by role and removed by member ID. The frame
                        // is rebuilt from what remains, without its label values.
                        GuildMemberInfo member = FindMember(Convert.ToInt64(role));
                        if (member != null)
                        {
                            dic_GuildMemberList.Remove(member.m_memberID);
                        }
                        if (GuildMemberListFrame.Instance != null && GuildMemberListFrame.Instance.gameObject.activeInHierarchy)
                        {
                            GuildMemberListFrame.Instance.Init(dic_GuildMemberList);
                        }
                        return;
                    }
                    // Reached by ExitGuild, and by a KickOut whose role is missing or is the
                    // hero's own. All guild state is dropped and the login data is marked
                    // guildless, -1 with an empty name. An open member frame is hidden as well.
                    GuildInfo = null;
                    dic_GuildMemberList.Clear();
                    diclist = null;
                    Hero.MyHero.RoleLoginData.guildID = -1;
                    Hero.MyHero.RoleLoginData.guildName = string.Empty;
                    if (GuildMemberListFrame.Instance != null)
                    {
                        GuildMemberListFrame.Instance.Hide();
                    }
                }
                break;
            case GuildEventEnum.LoadGuildChatRecord:
                {
                    diclist = new List<string>();
                    foreach (Hashtable table in Tables(Param(reply, GuildParameters.recordList)))
                    {
                        // Each record is rebuilt as "vip#name#text", the form GetChatInfo splits.
                        // A missing vip reads as 0.
                        diclist.Add(ToInt(table[(byte)GuildParameters.GuildInfoValue]) + "#" + table[(byte)GuildParameters.roleName] + "#" + table[(byte)GuildParameters.guildChat]);
                    }
                }
                break;
            case GuildEventEnum.GetGuildShopItem:
            case GuildEventEnum.GetGuildShopRefresh:
            case GuildEventEnum.BuyShop:
                {
                    if (ev == GuildEventEnum.BuyShop)
                    {
                        // A purchase reply is reported to the store manager without a new item
                        // list. The list replies pass the whole table to be parsed there.
                        GuildStoreManage.Instance.OnBought();
                    }
                    else
                    {
                        GuildStoreManage.Instance.SetStoreItems(reply);
                    }
                    GuildStoreFrame store = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_GUILD_STORE_FRAME) as GuildStoreFrame;
                    // An open store redraws its current page. A closed store opens only for the
                    // first item list, not for a refresh or a purchase.
                    if (store != null && store.gameObject.activeInHierarchy)
                    {
                        store.ShowMenu(GuildStoreManage.Instance.m_CurrentPage);
                    }
                    else if (ev == GuildEventEnum.GetGuildShopItem)
                    {
                        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUILD_STORE_FRAME);
                    }
                }
                break;
            case GuildEventEnum.GetGuildActiveInfo:
                GuildActivityMamage.Instance.SetActivityInfo(reply);
                if (GuildActivityFrame.Instance != null && GuildActivityFrame.Instance.gameObject.activeInHierarchy)
                {
                    GuildActivityFrame.Instance.RefreshFrame();
                }
                break;
            case GuildEventEnum.Donation:
                // The donations made today and the hero's contribution now.
                Hero.MyHero.RoleLoginData.guildDonateTime = ToInt(Param(reply, GuildParameters.donationCount));
                // The contribution changes only when the reply carries one.
                SetContribution(reply);
                if (GuildDonateFrame.Instance != null && GuildDonateFrame.Instance.gameObject.activeInHierarchy)
                {
                    GuildDonateFrame.Instance.RefreshLabelValue();
                }
                break;
            case GuildEventEnum.GetZhuFuInfo:
                // The blessings left to ask and the contribution the blessings gathered: the frame that claims it opens.
                BlessingTime = ToInt(Param(reply, GuildParameters.zhufutime));
                ContributionValue = ToInt(Param(reply, GuildParameters.zhufucontribution));
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GET_GUILD_BLESSING_FRAME);
                break;
            case GuildEventEnum.GetZhuFuContribution:
                // The gathered blessing contribution has been claimed. The local pool is zeroed
                // and the hero's new total is taken from the reply.
                ContributionValue = 0;
                SetContribution(reply);
                if (GetGuildBlessingFrame.Instance != null && GetGuildBlessingFrame.Instance.gameObject.activeInHierarchy)
                {
                    GetGuildBlessingFrame.Instance.RefreshLabel();
                }
                break;
            case GuildEventEnum.UseZhuFu:
                {
                    // The member blessed (by role) shows as blessed.
                    GuildMemberInfo member = FindMember(ToLong(Param(reply, GuildParameters.roleID)));
                    // A reply naming a role not in the cached list changes nothing.
                    if (member != null)
                    {
                        member.m_IsZhuFu = true;
                        if (GuildMemberListFrame.Instance != null && GuildMemberListFrame.Instance.gameObject.activeInHierarchy)
                        {
                            GuildMemberListFrame.Instance.RefershItemBlessingState(member.m_memberID);
                        }
                    }
                }
                break;
            case GuildEventEnum.GetIsSign:
            case GuildEventEnum.Sign:
                // Whether the hero signed in today and the guild's sign-ins: the activity page shows them.
                IsSign = ev == GuildEventEnum.Sign ? 1 : ToInt(Param(reply, GuildParameters.isSign));
                // The guild's sign-in count is updated only when the reply carries it and the hero
                // has a guild.
                if (GuildInfo != null && Param(reply, GuildParameters.SignCount) != null)
                {
                    GuildInfo.m_signCount = ToInt(Param(reply, GuildParameters.SignCount));
                }
                if (GuildActivityFrame.Instance != null && GuildActivityFrame.Instance.gameObject.activeInHierarchy)
                {
                    GuildActivityFrame.Instance.onChange(1);
                }
                break;
            case GuildEventEnum.GetGiftState:
                // The sign-in and activity gifts taken today, by gift id.
                if (GuildActivityFrame.Instance != null && GuildActivityFrame.Instance.gameObject.activeInHierarchy)
                {
                    // Nothing is stored when the activity frame is closed. The gift state lives
                    // only in the open frame.
                    GuildActivityFrame.Instance.SetSignGiftState(Ints(Param(reply, GuildParameters.guildSignGift)));
                    GuildActivityFrame.Instance.SetActiveGiftState(Ints(Param(reply, GuildParameters.guildActiveGift)));
                }
                break;
            case GuildEventEnum.GetGuildCombatList:
            case GuildEventEnum.RefreshGetGuildCombatList:
                // The members of other guilds the hero may challenge, and the fights used today.
                m_GuildCombatMemberInfo.Clear();
                foreach (Hashtable t in Tables(Param(reply, GuildParameters.guildCombatList)))
                {
                    GuildCombatMemberInfo info = new GuildCombatMemberInfo();
                    info.m_GuildID = ToInt(t[(byte)GuildParameters.guildID]);
                    info.m_GuildName = t[(byte)GuildParameters.guildName] as string;
                    info.m_RoleID = ToLong(t[(byte)GuildParameters.roleID]);
                    info.m_RoleName = t[(byte)GuildParameters.roleName] as string;
                    info.m_CurrentScore = ToInt(t[(byte)GuildParameters.CurrentScore]);
                    info.m_HitScore = ToInt(t[(byte)GuildParameters.HitScore]);
                    info.m_Sex = ToInt(t[(byte)GuildParameters.Sex]);
                    info.m_Type = ToInt(t[(byte)GuildParameters.RoleType]);
                    m_GuildCombatMemberInfo.Add(info);
                }
                // The server's count replaces the local one, undoing any local increments made
                // since the last list.
                m_GuildCombatTime = ToInt(Param(reply, GuildParameters.guildCombatCount));
                if (GuildCombatFrame.my != null && GuildCombatFrame.my.gameObject.activeInHierarchy)
                {
                    GuildCombatFrame.my.RefreshRoleItem();
                }
                else
                {
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUILD_COMBAT_FRAME);
                }
                break;
            case GuildEventEnum.GuildCombatStart:
                // The opponent may be fought.
                ArenaManager.MyArenaManager.ApplyDuel(ToLong(Param(reply, GuildParameters.roleID)), PKType.PK_Guild);
                break;
            case GuildEventEnum.GetGuildCastleList:
                // The castles' holders (by castle id), then the war tab opens on them.
                foreach (Hashtable t in Tables(Param(reply, GuildParameters.guildList)))
                {
                    GuildCastle castle;
                    // Only castles already known to GuildPKManager are updated; unknown castle ids
                    // are skipped. A missing guild id marks the castle as held by no guild (-1),
                    // and a missing name becomes an empty string.
                    if (GuildPKManager.MyManager.m_Castles.TryGetValue(ToInt(t[(byte)GuildParameters.kuangid]), out castle))
                    {
                        castle.m_nGuildID = t[(byte)GuildParameters.guildID] == null ? -1 : ToInt(t[(byte)GuildParameters.guildID]);
                        castle.m_GuildName = t[(byte)GuildParameters.guildName] as string ?? string.Empty;
                    }
                }
                if (GuildPKManager.MyManager.onOpenGuildCastleFrame != null)
                {
                    GuildPKManager.MyManager.onOpenGuildCastleFrame();
                }
                break;
            case GuildEventEnum.IsOpenGuildCastle:
                // The castle picked on the war tab may be defended or fought: the server says whether the war is on
                // and the castle's state (0 free to fight, 1 taken), and the tab opens its window.
                object open, status;
                reply.TryGetValue((byte)OpGuildCastle.Status, out status);
                // A missing WarOpen reads as false and a missing Status as 0.
                GuildPKManager.MyManager.ReachWarTime = reply.TryGetValue((byte)OpGuildCastle.WarOpen, out open) && (bool)open;
                GuildPKManager.MyManager.CastleStatus = ToInt(status);
                // a guardian's tap (DefendChallengeItem) asked it: its challenge goes out now, or is refused out of the war's time
                GuildPKManager.voidDelgate fight = GuildPKManager.MyManager.OnFightOpponentHandler;
                // The pending handler is taken and cleared before it runs. Each one is therefore
                // called at most once, and later replies fall back to the activity frame.
                GuildPKManager.MyManager.OnFightOpponentHandler = null;
                if (fight != null)
                {
                    fight();
                }
                else if (GuildActivityFrame.Instance != null && GuildActivityFrame.Instance.gameObject.activeInHierarchy)
                {
                    GuildActivityFrame.Instance.ProcessWarIsOpenFirst();
                }
                break;
            case GuildEventEnum.GetFangshouRoleList:
                // The guardians of the castle to fight, each with its state (GuardType); the tab then opens the challenge window.
                GuildPKManager.MyManager.m_GuardianInfo.Clear();
                foreach (Hashtable t in Tables(Param(reply, GuildParameters.guildMemberList)))
                {
                    PKPlayerInfo guardian = new PKPlayerInfo();
                    guardian.m_nPlayerID = ToLong(t[(byte)GuildParameters.roleID]);
                    guardian.m_PlayerName = t[(byte)GuildParameters.roleName] as string;
                    guardian.m_nPlayerLevel = ToInt(t[(byte)GuildParameters.roleLevel]);
                    guardian.m_nFightPower = ToInt(t[(byte)GuildParameters.battlePow]);
                    guardian.m_nPlayerType = ToInt(t[(byte)GuildParameters.RoleType]);
                    guardian.m_nSex = ToInt(t[(byte)GuildParameters.Sex]);
                    guardian.status = (GuardType)ToInt(t[(byte)OpGuildCastle.Status]);
                    GuildPKManager.MyManager.m_GuardianInfo.Add(guardian);
                }
                if (GuildActivityFrame.Instance != null && GuildActivityFrame.Instance.gameObject.activeInHierarchy)
                {
                    GuildActivityFrame.Instance.ProcessWarIsOpenSecond();
                }
                break;
            case GuildEventEnum.GuildCombatSettlement:
                // The fight is settled: one fight more used, and its result shows.
                m_GuildCombatTime++;
                if (ArenaManager.MyArenaManager.onEndBattle != null)
                {
                    ArenaManager.MyArenaManager.onEndBattle(ToInt(Param(reply, GuildParameters.isWin)) == 1 ? PkResult.Result_Win : PkResult.Result_Lost);
                }
                break;
        }
    }

    /// <summary>
    /// The hero's contribution as a reply gives it, when it does.
    /// </summary>
    void SetContribution(Dictionary<byte, object> reply)
    {
        // Replies without the key leave the cached contribution and the frames unchanged.
        if (Param(reply, GuildParameters.contribution) != null)
        {
            SetRoleGuildContribution = ToInt(Param(reply, GuildParameters.contribution));
            RefreshSelfcontribution();
        }
    }

    /// <summary>
    /// The numbers of a list value (a table's values in key order, or an int array).
    /// </summary>
    static List<int> Ints(object list)
    {
        Hashtable table = list as Hashtable;
        if (table != null)
        {
            // Keys are compared as numbers. Example: {2:30, 1:10, 10:5} gives [10, 30, 5]. A value
            // that is neither a Hashtable nor an int array, such as a list or a null, gives an
            // empty list.
            return table.OrderBy(e => Convert.ToInt64(e.Key)).Select(e => Convert.ToInt32(e.Value)).ToList();
        }
        int[] values = list as int[];
        return values != null ? values.ToList() : new List<int>();
    }

    GuildInfo ReadGuildInfo(Hashtable t)
    {
        // Missing numbers become 0 and missing strings null. Reading a guild also records its
        // experience for GetGuildLevel, even when the guild is only on a list page.
        GuildInfo info = new GuildInfo();
        info.m_guildID = ToInt(t[(byte)GuildParameters.guildID]);
        info.m_guildName = t[(byte)GuildParameters.guildName] as string;
        info.m_addPeople = ToInt(t[(byte)GuildParameters.addPeople]);
        info.m_peopleMax = ToInt(t[(byte)GuildParameters.maxPeople]);
        info.m_guildExp = ToInt(t[(byte)GuildParameters.guildExp]);
        info.m_guildChairman = t[(byte)GuildParameters.chairman] as string;
        info.m_guildGold = ToInt(t[(byte)GuildParameters.gold]);
        info.m_viceChairmanPeople = ToInt(t[(byte)GuildParameters.viceChairmanPeople]);
        info.m_autoJoinCombat = ToInt(t[(byte)GuildParameters.autoJoinCombat]);
        info.m_createRole = t[(byte)GuildParameters.createRole] as string;
        info.m_createTime = t[(byte)GuildParameters.createTime] as string;
        info.m_announcement = t[(byte)GuildParameters.announcement] as string;
        info.m_shopLevel = ToInt(t[(byte)GuildParameters.shopLevel]);
        info.m_activePoint = ToInt(t[(byte)GuildParameters.activePoint]);
        info.m_signCount = ToInt(t[(byte)GuildParameters.SignCount]);
        info.m_yesterdayActivePoint = ToInt(t[(byte)GuildParameters.lastDayActivePoint]);
        info.m_isDayActivePointGift = ToInt(t[(byte)GuildParameters.isDayActivePointGift]);
        info.m_dayActivePointGiftID = ToInt(t[(byte)GuildParameters.dayActivePointGiftID]);
        m_GuildExp[info.m_guildID] = info.m_guildExp;
        return info;
    }

    GuildMemberInfo ReadMember(Hashtable t)
    {
        GuildMemberInfo member = new GuildMemberInfo();
        member.m_memberID = ToLong(t[(byte)GuildParameters.memberID]);
        member.m_roleID = ToLong(t[(byte)GuildParameters.roleID]);
        member.m_roleName = t[(byte)GuildParameters.roleName] as string;
        member.m_roleLevel = ToInt(t[(byte)GuildParameters.roleLevel]);
        // A missing duty reads as 0, the member duty. The boolean flags count as true only when
        // the value is a boxed bool that is true.
        member.m_duty = Convert.ToByte(t[(byte)GuildParameters.duty] ?? 0);
        member.m_contribution = ToInt(t[(byte)GuildParameters.contribution]);
        member.m_isOnline = t[(byte)GuildParameters.isOnline] is bool && (bool)t[(byte)GuildParameters.isOnline];
        member.m_offlineTime = t[(byte)GuildParameters.offlineTime] as string;
        member.m_IsZhuFu = t[(byte)GuildParameters.isZhuFu] is bool && (bool)t[(byte)GuildParameters.isZhuFu];
        member.m_dayContribution = ToInt(t[(byte)GuildParameters.dayContribution]);
        member.m_allContribution = ToInt(t[(byte)GuildParameters.allContribution]);
        member.m_dayActivePoint = ToInt(t[(byte)GuildParameters.dayActivePoint]);
        member.m_allActivePoint = ToInt(t[(byte)GuildParameters.allActivePoint]);
        member.RoleType = ToInt(t[(byte)GuildParameters.RoleType]);
        member.Sex = ToInt(t[(byte)GuildParameters.Sex]);
        member.BattlePower = ToInt(t[(byte)GuildParameters.battlePow]);
        return member;
    }

    static guildReturnCodeEnum ResultCode(Dictionary<byte, object> reply)
    {
        object code = Param(reply, GuildParameters.returnCode);
        // A missing code reads as enum value 0. OnGameEventHander checks that the code is present
        // before calling this.
        return code == null ? 0 : (guildReturnCodeEnum)Convert.ToByte(code);
    }

    static object Param(Dictionary<byte, object> reply, GuildParameters key)
    {
        object value;
        // Safe on a null table as well as on a missing key; both give null.
        return reply != null && reply.TryGetValue((byte)key, out value) ? value : null;
    }

    /// <summary>
    /// The tables of a list value, in key order when it is itself a table.
    /// </summary>
    static IEnumerable<Hashtable> Tables(object list)
    {
        Hashtable table = list as Hashtable;
        if (table != null)
        {
            // A table's values are taken in numeric key order, and any value that is not a
            // Hashtable is skipped. An array or list keeps its Hashtable elements in their order.
            // A string, a null or any other value gives an empty list.
            return table.OrderBy(e => Convert.ToInt64(e.Key)).Select(e => e.Value as Hashtable).Where(t => t != null).ToList();
        }
        IEnumerable items = list as IEnumerable;
        return items != null && !(list is string) ? items.OfType<Hashtable>().ToList() : new List<Hashtable>();
    }

    static int ToInt(object value)
    {
        // Convert.ToInt32 parses strings and throws OverflowException for a long outside the int
        // range.
        return value == null ? 0 : Convert.ToInt32(value);
    }

    static long ToLong(object value)
    {
        return value == null ? 0 : Convert.ToInt64(value);
    }

    void CloseShaLou()
    {
        // The counterpart of ShowShaLou. It does nothing while no indicator handler is registered.
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
    }
    #endregion
}

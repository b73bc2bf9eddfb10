/*
 * Drives the town's PvP and guild screens through scripted steps and checks what the screen dump
 * shows and which requests go out. Each test enters a Town inside a using block and feeds it
 * clicks, touches, typed text, frame advances and canned server events or replies through Answer.
 * It then asserts on the returned screen text, or on what Town.Sent and Town.Raised find among the
 * outgoing requests. Shared helpers build guild and skill replies, an opponent's role data, and
 * the level, gem and gold events, and FoundCamelot replays the guild founding that several guild
 * tests start from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Lite.Guild;
using UnityEngine;
using Xunit;

/// <summary>
/// The PvP and guild jobs (#33–#39) from the town, as the README's rows run them: the screens open
/// from the town's buttons and from one another, the requests reach the server stand-in, and the
/// console's answers change what `screen` shows. Then the rules and error paths they rest on.
/// </summary>
[Collection("Engine")]
public class PvpGuildJobTests
{
    /// <summary>The console's guild reply: the guild event, success, then the data.</summary>
    static string GuildReply(GuildEventEnum ev, string data = "")
    {
        // Key 1 carries the event's byte value and key 0 the success flag, so for example
        // GuildReply(CreateGuild, "18={...}") gives "reply <guild op> 1=<event>b 0=1b 18={...}".
        return "reply " + OpCode.Raise_Guild_CustomOpCode + " 1=" + (byte)ev + "b 0=1b " + data;
    }

    /// <summary>
    /// A sent guild request counts only if its EventKey parameter equals the event; match, when
    /// given, must also accept its parameters, and a null match lets any request of that event
    /// count.
    /// </summary>
    static bool SentGuild(GuildEventEnum ev, Func<Dictionary<byte, object>, bool> match = null)
    {
        // Convert.ToByte lets the EventKey compare equal whatever numeric type the parameter was
        // stored as, where a direct (byte) cast could throw on a boxed int.
        return Town.Sent(OpCode.Raise_Guild_CustomOpCode, p => Convert.ToByte(p[(byte)OpCustomParamCode.EventKey]) == (byte)ev && (match == null || match(p)));
    }

    /// <summary>
    /// Two members under key 19: knight (id 1) with 14=2b and Gawain (32=5L) with 14=0b. Job37
    /// swaps Gawain's 14 to 1b and then expects the vice-president sprite, and the promotion and
    /// blessing requests name role 5, Gawain's key 32.
    /// </summary>
    const string Members = "19={1={15=1L,32=1L,33=knight,34=1,14=2b,36=true},2={15=2L,32=5L,33=Gawain,34=9,14=0b,36=true}}";

    /// <summary>
    /// Walks the founding checks in order (level, then gems, then an empty name) before any
    /// CreateGuild request goes out, then the member list, a promotion and the notice edit.
    /// </summary>
    [Fact]
    public void Job37FoundingAGuildOpensItsMembersAndTheChairmanPromotesAMemberAndEditsTheNotice()
    {
        // Holds the last screen dump so the closing assertions can run after the town is disposed.
        string screen;
        using (var town = Town.Enter())
        {
            // The guild list answer holds one guild, Knights, whose key 4 (12) appears as 12/20 in
            // its member count.
            screen = town.Answer("click btn_Guild", "frames 30", GuildReply(GuildEventEnum.SeachGuildList, "18={1={2=7,1=Knights,4=12,8=Arthur}}"), "frames 30",
                "click btn_CreateUnion", "frames 20", "screen");
            Assert.Contains("ID_GUILD_LIST_FRAME/item0/lab_UnionNum: 12/20", screen);
            Assert.Contains("ID_GUILD_LIST_FRAME/lab_Gem_num: 50", screen);
            Assert.Contains("ID_GUILD_LIST_FRAME/lab_Gold_num: 5000", screen);
            // The new hero is below level 10, so the create button only shows the level message
            // and the create frame never opens.
            Assert.Contains("FontEffect(Clone): NotEnoughLevel", screen);
            Assert.DoesNotContain("ID_CREATE_GUILD_FRAME", screen);
            // Once Level10 arrives, the same click fails on the next check, gems, which shows the
            // checks run level first.
            Assert.Contains("FontEffect(Clone): NotEnoughGem", town.Answer(Level10, "frames 5", "click btn_CreateUnion", "frames 40", "screen"));

            // With level, 50 gems and 5000 gold in place the create frame opens, but OK with no
            // name typed is refused.
            town.Answer(Gems50, Gold5000, "frames 5", "click btn_CreateUnion", "frames 5", "click ID_CREATE_GUILD_FRAME/btn_OK", "frames 20");
            Assert.Contains("FontEffect(Clone): InputUnionName", town.Answer("screen"));
            // The empty name is caught on the client: no CreateGuild request was sent.
            Assert.False(SentGuild(GuildEventEnum.CreateGuild));

            town.Answer("type in_UnionName Camelot", "click ID_CREATE_GUILD_FRAME/btn_OK", "frames 20");
            // The typed name travels as the request's Name parameter.
            Assert.True(SentGuild(GuildEventEnum.CreateGuild, p => (string)p[(byte)OpCustomParamCode.Name] == "Camelot"));
            town.Answer(GuildReply(GuildEventEnum.CreateGuild, "18={1={2=12,1=Camelot,4=2,8=knight,13=Welcome}}"), "frames 20");
            // The CreateGuild answer's key 2 (12) is the guild id the client then uses to ask for
            // the member list.
            Assert.True(SentGuild(GuildEventEnum.GetGuildMemberList, p => (int)p[(byte)OpCustomParamCode.GuildID] == 12));
            town.Answer(GuildReply(GuildEventEnum.GetGuildMemberList, Members), "frames 20",
                "click item(Clone)/my#2", "click btn_Promotion", "frames 10");
            Assert.True(SentGuild(GuildEventEnum.Promotion, p => (long)p[(byte)OpCustomParamCode.RoleID] == 5L));
            // The promotion's success alone does not change the rows; the refreshed member list
            // with Gawain's key 14 set to 1b does.
            town.Answer(GuildReply(GuildEventEnum.Promotion), "frames 10", GuildReply(GuildEventEnum.GetGuildMemberList, Members.Replace("14=0b", "14=1b")), "frames 10");
            // FindObjectsOfType collects every live member row, so the two Single calls also check
            // that each name appears on exactly one row.
            UIGuildMemberItem[] rows = UnityEngine.Object.FindObjectsOfType<UIGuildMemberItem>();
            Assert.Equal("PresidentLabel", rows.Single(r => r.lab_RoleNale.text == "knight").sp_duty.spriteName);
            Assert.Equal("VicePresidentLabel", rows.Single(r => r.lab_RoleNale.text == "Gawain").sp_duty.spriteName);

            // Typing into in_Purpose and pressing OK sends the text as the Purpose parameter.
            town.Answer("click btn_ModifyPurpose", "frames 3", "type in_Purpose Quest", "click ID_UP_GUILD_PURPOSE_FRAME/btn_OK", "frames 10");
            Assert.True(SentGuild(GuildEventEnum.ModifyGuildAnnouncement, p => (string)p[(byte)OpCustomParamCode.Purpose] == "Quest"));
            // The answer's key 13 carries the new notice, which lab_Remake then shows.
            screen = town.Answer(GuildReply(GuildEventEnum.ModifyGuildAnnouncement, "13=Quest"), "frames 10", "screen");
        }
        Assert.Contains("ID_GUILD_MEMBER_LIST_FRAME/lab_name: Camelot", screen);
        Assert.Contains("ID_GUILD_MEMBER_LIST_FRAME/rows/item(Clone)/lab_RoleNale: Gawain", screen);
        Assert.Contains("ID_GUILD_MEMBER_LIST_FRAME/lab_Remake: Quest", screen);
        // Founding replaced the guild list frame with the member list frame.
        Assert.DoesNotContain("ID_GUILD_LIST_FRAME", screen);
    }

    /// <summary>
    /// Two arena opponents in slots: Mordred (3=9L) and Morgana (3=11L, class 3 in key 8); the
    /// event also fills the 0/2 PK point line.
    /// </summary>
    const string ArenaInfo = "event 29 254=0 245={1=7,12=2,14=0,2={1={3=9L,4=Mordred,5=3,6=6,8=1,9=120,10=0,13=1},2={3=11L,4=Morgana,5=2,6=8,8=3,9=90,10=1,13=0}},7=0,16=60000,11=9}";

    /// <summary>
    /// An opponent's data as the other-role reply carries it (GlobalTools' GetOtherData_* tables:
    /// level, role type, name), for the kind of fight the request named.
    /// </summary>
    static string Opponent(long id, string name, PKType type, int roleType = 1)
    {
        // Key 10 holds the fight kind and key 1 the role id; inside table 7, key 1 holds the level
        // (3), key 9 the role type and key 10 the name, and every other table is left empty.
        // Example: Opponent(11, "Morgana", PK_Arena, 3) yields "reply 192 10=<arena>b 1=11L ...
        // 9=3,10=Morgana ...".
        return "reply 192 10=" + (byte)type + "b 1=" + id + "L 3={} 4={} 8={} 7={1=3,2=-1,3=0,4=0,5=0,6=0,7=0,8=0,9=" + roleType + ",10=" + name + ",11=0,12=} 5={} 9={} 6={} 12={} 13={} 15={}";
    }

    /// <summary>The server's word that the hero is level 10: he then outmatches the level-3 opponents above and wins the duel.</summary>
    const string Level10 = "event 199 254=0 245={213=5b,214=0,215=10}";

    /// <summary>
    /// A full arena round: list, challenge, the opponent's data request, the fight itself and the
    /// reward shown for a win.
    /// </summary>
    [Fact]
    public void Job33AnArenaChallengeIsFoughtInTheTownAndItsWinnerReported()
    {
        string screen;
        using (var town = Town.Enter())
        {
            // The tournament button opens the frame, and the arena event then fills its slots.
            screen = town.Answer("click btn_Tournar", "frames 20", ArenaInfo, "frames 20", "screen");
            Assert.Contains("ID_TOURNAMENT_FRAME/slots/slot0/lb_name: Mordred", screen);
            Assert.Contains("ID_TOURNAMENT_FRAME/slots/slot1/lb_name: Morgana", screen);
            Assert.Contains("ID_TOURNAMENT_FRAME/lb_TotalPKPoint: 0/2", screen);

            // Morgana, of class 3 (the list's 8 and the other-role reply's 9), fights with her class's skills.
            town.Answer(Level10, "frames 5", "click slot1", "frames 10");
            // Clicking slot1 challenges Morgana: the PKStart names her id 11 from the arena list.
            Assert.True(Town.Raised(OpCode.Raise_PKStart, t => (long)t[OpParam.PKStart_ChallangerID] == 11L));
            // The server's event 31 for role 11 is what makes the client ask for that role's data.
            town.Answer("event 31 254=0 245={0=0b,4=true,1=11L}", "frames 10");
            Assert.True(Town.Sent(OpCode.Raise_OtherDateInfo, p => (long)p[(byte)E_GETOTHERROLEDATA.ROLE_ID] == 11L));
            // 2000 frames leave time for the whole fight to play out before the screen is read.
            screen = town.Answer(Opponent(11, "Morgana", PKType.PK_Arena, 3), "frames 2000", "screen");
            Assert.Equal("Morgana", ArenaManager.MyArenaManager.m_Opponent.RoleName);
            Assert.True(Hero.MyHero.HP < Hero.MyHero.MaxHP, "her blows land on the hero");
            // The hero's id is 1, so winner 1 and loser 11 mean the level-10 hero beat the level-3
            // opponent.
            Assert.True(Town.Raised(OpCode.Raise_PKEnd, t => (long)t[OpParam.PKEnd_WinerId] == 1L && (long)t[OpParam.PKEnd_LossId] == 11L));
            town.Answer("click ID_TOURNAMENT_STATUS/btn_close", "frames 5");
            // pkEnd is checked after closing the status frame, so the close has to leave it set.
            Assert.True(ArenaManager.MyArenaManager.pkEnd);
        }
        Assert.Contains("ID_TOURNAMENT_STATUS/go_Result/go_ResultTour/loc_text: FightingWin", screen);
        // the win's reward (GameDefine_ArenaEnd_*, the win's column)
        Assert.Contains("ID_TOURNAMENT_STATUS/lb_gold_Num: 500", screen);
        Assert.Contains("ID_TOURNAMENT_STATUS/lb_AP_Num: 10", screen);
        Assert.Contains("ID_TOURNAMENT_STATUS/lb_PeerageNum: 20", screen);
    }

    /// <summary>
    /// Buying an extra fight with gems, finding an opponent, fighting them and showing the win.
    /// </summary>
    [Fact]
    public void Job36AnArchangelDuelIsFoughtAgainstTheOpponentTheServerFoundAndItsRecordShowsTheWin()
    {
        string screen;
        using (var town = Town.Enter())
        {
            // no fight left: the next is bought for 20 gems (GameDefine_Angell_BuyCountGem), which the new role lacks
            screen = town.Answer(Level10, "frames 5", "click btn_Archangel", "frames 10", "reply 161 1=8b 2=1b 5=0 4=0", "frames 10",
                "click ID_ARCHANGE_FRAME/btn_search", "frames 20", "screen");
            // The archangel reply with key 5 at 0 shows the remaining-times text, and the search
            // without 20 gems shows NotEnoughGem without opening a confirmation box.
            Assert.Contains("ID_ARCHANGE_FRAME/lb_remaing: RemainingTimes", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughGem", screen);
            Assert.DoesNotContain("MessageBox", screen);
            // The event with 213=3b (the gem kind, as in Gems50) gives 20 gems, exactly the price,
            // and the search now asks for confirmation.
            screen = town.Answer("event 199 254=0 245={213=3b,214=0,215=20}", "frames 5", "click ID_ARCHANGE_FRAME/btn_search", "frames 10", "screen");
            Assert.Contains("MessageBox/loc_Text: CostGemBuyCombatCount", screen);
            // After OK, the reply with 1=3b names the opponent in key 6 (21), the id the following
            // data request carries.
            town.Answer("click MessageBox/btn_Ok", "frames 10", "reply 161 1=3b 2=1b 6=21L", "frames 10");
            // The data request carries the archangel fight kind as well as the opponent's id.
            Assert.True(Town.Sent(OpCode.Raise_OtherDateInfo, p => (long)p[(byte)E_GETOTHERROLEDATA.ROLE_ID] == 21L && (byte)p[(byte)E_GETOTHERROLEDATA.ROLE_DATA_OPERATETYPE] == (byte)PKType.PK_Angell));
            town.Answer(Opponent(21, "Galahad", PKType.PK_Angell), "frames 2000");
            // The fight's end goes to the server as an Angell CombatEnd request with IsWin 1.
            Assert.True(Town.Sent(OpCode.Raise_Angell_CustomOpCode, p => Convert.ToByte(p[(byte)AngellCustomCode.EventKey]) == (byte)Lite.Angell.AngellRequestCode.Angell_CombatEnd && (int)p[(byte)AngellCustomCode.IsWin] == 1));
            // The reply with 1=7b and 10=1 is what fills the win text in the archangel result.
            screen = town.Answer("reply 161 1=7b 2=1b 10=1", "frames 10", "screen");
        }
        Assert.Contains("go_resultAngell/lb_Angellresult: FightingWin", screen);
    }

    /// <summary>
    /// The mine list, a refused attack while no rob is left, then the attack, the fight and the
    /// mine's loot.
    /// </summary>
    [Fact]
    public void Job34AMineHeldByAnotherIsFoughtForOnceTheHeroHasARobLeft()
    {
        string screen;
        using (var town = Town.Enter())
        {
            // The mine event puts Lancelot in slot 0 and Percival in slot 1, and slot0's button is
            // pressed before any rob is left.
            screen = town.Answer("click btn_LootMine", "frames 10",
                "event 34 254=0 245={1=1b,4=0,9=10,10=30,11=7200,2={1={2=0,10=0b,12=0b,14=100,3=31L,4=Lancelot,16=,18=,20=-1},2={2=1,10=1b,12=0b,14=50,3=33L,4=Percival,16=,18=,20=-1}}}",
                "frames 10", "click slot0/btn", "frames 20", "screen");
            Assert.Contains("ID_LOOTMINE_FRAME/MineSlots/slot0/lb_Name: Lancelot", screen);
            Assert.Contains("ID_LOOTMINE_FRAME/MineSlots/slot1/lb_Name: Percival", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughRobTime", screen);
            // No PKStart of any kind went out while robs were lacking.
            Assert.False(Town.Raised(OpCode.Raise_PKStart, t => true));

            // The event with 213=23b and Level10 come first; after them the same slot0 click
            // starts the fight.
            town.Answer("event 199 254=0 245={213=23b,214=0,215=3}", Level10, "frames 5", "click slot0/btn", "frames 10");
            // The fight is of the mine kind and targets Lancelot's id 31 from the mine list.
            Assert.True(Town.Raised(OpCode.Raise_PKStart, t => (byte)t[OpParam.PKStart_Type] == (byte)PKType.PK_Mine && (long)t[OpParam.PKStart_ChallangerID] == 31L));
            // The screen is read after only 200 frames, while the fight frame is still open.
            screen = town.Answer("event 31 254=0 245={0=6b,4=true,1=31L}", "frames 10", Opponent(31, "Lancelot", PKType.PK_Mine), "frames 200", "screen");
            // the tables hold no GameDefine_Pet_RankChallenge row, so no slot has a price
            Assert.Contains("ID_ATTR_ADD_FRAME/lb_cost: Not", screen);
            // The remaining 1800 frames bring the total to 2000, as in the other fights, so the
            // fight can finish.
            town.Answer("frames 1800");
            Assert.True(Town.Raised(OpCode.Raise_PKEnd, t => (long)t[OpParam.PKEnd_WinerId] == 1L && (long)t[OpParam.PKEnd_LossId] == 31L));
            screen = town.Answer("screen");
        }
        Assert.Contains("go_ResultMine/loc_MineText: MineFightWin", screen);
        // the loot of Lancelot's mine, of the first kind (GameDefine_HolePkMoney)
        Assert.Contains("go_ResultMine/lb_MineGold: 3000", screen);
    }

    /// <summary>
    /// Chest pieces, the avoidance shield, a refused refresh below level 25, then a rob against a
    /// player the server named.
    /// </summary>
    [Fact]
    public void Job35APieceIsRobbedFromATargetTheServerNamesOnceTheHeroIsLevel25()
    {
        string screen;
        using (var town = Town.Enter())
        {
            // Event 48 of type 1b carries the chest state; the test then picks ss1 and presses
            // Refresh before the hero is level 25.
            screen = town.Answer("click btn_RobTreasure", "frames 10",
                "event 48 254=0 245={0=1b,2=0,4=0b,5=false,8=0b,9={0={10=0b,1=1b,2=0b,3=1b},1={10=0b,1=0b,2=0b,3=0b,4=1b}}}",
                "frames 20", "click go_Three/ss1", "click ID_ROB_TREASURE_BOX_FRAME/btn_Refresh", "frames 20", "screen");
            Assert.Contains("menuPannel/root/0_menu(Clone)/loc_Name: RobChestBronze", screen);
            Assert.Contains("menuPannel/root/1_menu(Clone)/loc_Name: RobChestSilver", screen);
            // the chest not combining carries its pieces from key 1: the first held, the second missing
            Assert.Contains("go_Three/ss0/lb_Num: 1", screen);
            Assert.Contains("go_Three/ss1/lb_Num: 0", screen);
            // Refresh below level 25 only shows RefreshPlayerFail.
            Assert.Contains("FontEffect(Clone): RefreshPlayerFail", screen);
            // the server's avoidance change (type 5: 12 old, 13 new) turns the shield on, then off
            Assert.Contains("loc_FreeWarText: FreeWaring", town.Answer("event 48 254=0 245={0=5b,12=false,13=true,14=1b,6=638501547000000000L,7=60}", "frames 10", "screen"));
            // The second avoidance event reverses 12 and 13, and the label returns to FreeWar; the
            // DoesNotContain then rules out the FreeWaring text staying on screen.
            Assert.Contains("loc_FreeWarText: FreeWar", screen = town.Answer("event 48 254=0 245={0=5b,12=true,13=false,14=1b,6=0L,7=0}", "frames 10", "screen"));
            Assert.DoesNotContain("FreeWaring", screen);

            // At level 25 the refresh goes through, and event 48 of type 2b lists Tristan (41) and
            // Isolde (43).
            screen = town.Answer("event 199 254=0 245={213=5b,214=0,215=25}", "frames 5", "click ID_ROB_TREASURE_BOX_FRAME/btn_Refresh", "frames 10",
                "event 48 254=0 245={0=2b,15={0={4=41L,1=26,3=300,2=Tristan,5=1b,6=0b,7=0},1={4=43L,1=27,3=310,2=Isolde,5=3b,6=1b,7=0}}}", "frames 10", "screen");
            Assert.Contains("players/pl_Slot1/lb_Name: Isolde", screen);
            town.Answer("click pl_Slot0/btn_Rob", "frames 10");
            // The rob on slot 0 targets Tristan's id 41, and the ChestType of 1 equals his entry's
            // key 5.
            Assert.True(Town.Raised(OpCode.Raise_PKStart, t => (byte)t[OpParam.PKStart_Type] == (byte)PKType.PK_Chest && (long)t[OpParam.PKStart_ChallangerID] == 41L && (byte)t[OpParam.PKStart_ChestType] == 1));
            town.Answer("event 31 254=0 245={0=3b,4=true,1=41L}", "frames 10", Opponent(41, "Tristan", PKType.PK_Chest), "frames 2000");
            Assert.True(Town.Raised(OpCode.Raise_PKEnd, t => (long)t[OpParam.PKEnd_WinerId] == 1L && (long)t[OpParam.PKEnd_LossId] == 41L));
            // Event 49 carries the rob's result, which fills the rob result text.
            screen = town.Answer("event 49 254=0 245={0=0b,1=true,2=0b,3=1b}", "frames 10", "screen");
        }
        Assert.Contains("go_ResultRob/loc_RobResult: RobTreasureFightWin", screen);
    }

    /// <summary>What founding a guild asks besides level 10 (GameDefine_Guild): 50 gems and 5000 gold, as the server gives them.</summary>
    const string Gems50 = "event 199 254=0 245={213=3b,214=0,215=50}", Gold5000 = "event 199 254=0 245={213=6b,214=0,215=5000}";

    /// <summary>The hero (level 10) founds Camelot and its member list (knight the chairman, Gawain) opens.</summary>
    /// <summary>The guild's activity state (the server's answer), the member list's activity button and the activity frame's tab.</summary>
    static string[] ActivityTab(string tab)
    {
        // Opening the activity frame needs the guild's activity state first, so the reply comes
        // before the button click; the tab name picks which content the frame shows.
        return new[] { GuildReply(GuildEventEnum.GetGuildActiveInfo, "37=2300 39=1 40=3"), "frames 5", "click ID_GUILD_MEMBER_LIST_FRAME/btn_Activity", "frames 10",
            "click ID_GUILD_ACTIVITY_REAME/" + tab, "frames 10" };
    }

    /// <summary>
    /// Replays Job37's founding in one call, with level, gems and gold sent first so every check
    /// passes, and ends with Camelot's member list open for the caller's next clicks.
    /// </summary>
    static void FoundCamelot(Town town)
    {
        town.Answer(Level10, Gems50, Gold5000, "click btn_Guild", "frames 30", GuildReply(GuildEventEnum.SeachGuildList, "18={1={2=7,1=Knights,4=12,8=Arthur}}"), "frames 30",
            "click btn_CreateUnion", "frames 5", "type in_UnionName Camelot", "click ID_CREATE_GUILD_FRAME/btn_OK", "frames 10",
            GuildReply(GuildEventEnum.CreateGuild, "18={1={2=12,1=Camelot,4=2,8=knight,13=Welcome}}"), "frames 10",
            GuildReply(GuildEventEnum.GetGuildMemberList, Members), "frames 10");
    }

    /// <summary>
    /// Donation limits, claiming and sending blessings, and the daily sign-in, all from the member
    /// list.
    /// </summary>
    [Fact]
    public void Job38TheMemberDonatesOnceADayClaimsBlessingsBlessesAMemberAndSignsIn()
    {
        string screen;
        using (var town = Town.Enter())
        {
            // Starts from Camelot's open member list.
            FoundCamelot(town);
            // the day's first donation costs 1000 gold for 100 guild gold and 40 contribution, the next 12 gems for 110 and 44 (GameDefine_GuildDonation*)
            screen = town.Answer("click ID_GUILD_MEMBER_LIST_FRAME/btn_Donate", "frames 5", "screen", "click ID_GUILD_DONATE_FRAME/btn_Donate", "frames 10");
            Assert.Contains("ID_GUILD_DONATE_FRAME/lab_GemNum: 1000", screen);
            Assert.Contains("ID_GUILD_DONATE_FRAME/spr_Icon [Gold]", screen);
            Assert.Contains("ID_GUILD_DONATE_FRAME/lab_GuildMoney: 100", screen);
            Assert.Contains("ID_GUILD_DONATE_FRAME/lab_Contribution: 40", screen);
            Assert.True(SentGuild(GuildEventEnum.Donation));
            // The reply's 16=40 is the contribution now shown, and a second donation shows the gem
            // price and NotDonateCount.
            screen = town.Answer(GuildReply(GuildEventEnum.Donation, "58=1 16=40"), "frames 10", "click ID_GUILD_DONATE_FRAME/btn_Donate", "frames 20", "screen");
            Assert.Contains("ID_GUILD_DONATE_FRAME/lab_MyContribution: 40", screen);
            Assert.Contains("ID_GUILD_DONATE_FRAME/lab_GemNum: 12", screen);
            Assert.Contains("ID_GUILD_DONATE_FRAME/lab_GuildMoney: 110", screen);
            Assert.Contains("FontEffect(Clone): NotDonateCount", screen);

            town.Answer("click ID_GUILD_DONATE_FRAME/btn_Close", "click ID_GUILD_MEMBER_LIST_FRAME/btn_Blessing", "frames 10");
            // The blessing answer's 31=30 appears as 30/100 on the contribution line.
            screen = town.Answer(GuildReply(GuildEventEnum.GetZhuFuInfo, "30=2 31=30"), "frames 10", "screen");
            Assert.Contains("ID_GET_GUILD_BLESSING_FRAME/lab_contValue: 30/100", screen);
            town.Answer("click ID_GET_GUILD_BLESSING_FRAME/btn_OK", "frames 10");
            Assert.True(SentGuild(GuildEventEnum.GetZhuFuContribution));
            // After the claim reply, the blessing frame is closed so the row's send-blessing
            // button can be clicked.
            town.Answer(GuildReply(GuildEventEnum.GetZhuFuContribution, "16=70"), "frames 10", "click ID_GET_GUILD_BLESSING_FRAME/btn_Close", "frames 3",
                "click item(Clone)/btn_sendbless", "frames 10");
            // The blessing goes to role 5, Gawain's id in Members.
            Assert.True(SentGuild(GuildEventEnum.UseZhuFu, p => (long)p[(byte)OpGuildOpParam.ZhufuroleID] == 5L));
            // The reply's 32=5L names the blessed role, and that row's status sprite turns to
            // NoBlessing.
            screen = town.Answer(GuildReply(GuildEventEnum.UseZhuFu, "32=5L"), "frames 10", "screen");
            Assert.Contains("rows/item(Clone)/sp_blessstat [NoBlessing]", screen);

            town.Answer(ActivityTab("btn_GuildActive"));
            // Opening the activity tab by itself asks whether the member has signed in.
            Assert.True(SentGuild(GuildEventEnum.GetIsSign));
            town.Answer(GuildReply(GuildEventEnum.GetIsSign, "53=0 45=4"), "frames 10", "click btn_Sign", "frames 10");
            Assert.True(SentGuild(GuildEventEnum.Sign));
            // The sign reply's 45=5 becomes the sign count, and a second click is refused with
            // AlreadyGuildSign.
            screen = town.Answer(GuildReply(GuildEventEnum.Sign, "45=5"), "frames 10", "click btn_Sign", "frames 20", "screen");
        }
        Assert.Contains("ID_GUILD_ACTIVITY_REAME/Contents/active/lab_SignNum: 5", screen);
        Assert.Contains("FontEffect(Clone): AlreadyGuildSign", screen);
    }

    /// <summary>
    /// The guild boss's two opening prices, opening it for gems and entering its room.
    /// </summary>
    [Fact]
    public void Job39TheFounderOpensTheGuildBossAndEntersItsRoomUnderTheGuildCopiesHUD()
    {
        string screen;
        using (var town = Town.Enter())
        {
            FoundCamelot(town);
            // the day's first opening is paid from the guild's gold (GameDefine_GuildOpenBoss: 1000), which the new guild lacks
            town.Answer(ActivityTab("btn_GuildBoss"));
            // With 4=0 in the boss event this is the day's first opening, priced at 1000 guild
            // gold; the founder's refusal is about gold, not rights.
            screen = town.Answer("event 67 254=0 245={0=12b,1={3=false,4=0,5=false,6=2,7=0,8=60000,9=600000,10=-1}}", "frames 10", "click ID_GUILD_ACTIVITY_REAME/Contents/boss/btn_Open", "frames 10", "screen");
            Assert.Contains("Contents/boss/lb_CostGold: 1000", screen);
            Assert.Contains("FontEffect(Clone): guildGoldInsufficient", screen);
            Assert.DoesNotContain("NoOperateRight", screen);
            // the second is paid with 50 of the hero's gems
            screen = town.Answer("event 67 254=0 245={0=12b,1={3=false,4=1,5=false,6=2,7=0,8=60000,9=600000,10=-1}}", "frames 10", "click ID_GUILD_ACTIVITY_REAME/Contents/boss/btn_Open", "frames 10", "screen");
            // With 4=1 the second opening asks to confirm paying with the hero's gems.
            Assert.Contains("MessageBox/loc_Text: ConfirmCostGemOpenGuildBoss", screen);
            town.Answer("click MessageBox/btn_Ok", "frames 10");
            // Confirming raises a WorldCopy request of the OPenBattle type.
            Assert.True(Town.Raised(OpCode.Raise_WorldCopy, t => (byte)t[OpParam.WorldCopy_Type] == (byte)WorldCopyCode.OPenBattle));

            // With 3=true the boss is open, and Go sends the enter-room request.
            town.Answer("event 67 254=0 245={0=12b,1={3=true,4=2,5=false,6=2,7=0,8=60000,9=600000,10=-1}}", "frames 10", "click ID_GUILD_ACTIVITY_REAME/Contents/boss/btn_Go", "frames 10");
            Assert.True(Town.Sent((byte)E_OP_TYPE.ENTER_GUILD_BOSS_ROOM));
            // The reply's 1=fuben2209 is the level that loads, checked after the using block
            // through Application.loadedLevelName.
            screen = town.Answer("reply 165 1=fuben2209 2=2209", "frames 200", "screen");
        }
        Assert.Equal("fuben2209", Application.loadedLevelName);
        Assert.Contains("ID_WORLD_BOSS_FUBEN_FRAME/lb_Name: knight", screen);
        // The world boss HUD shows, and the ordinary copy HUD does not.
        Assert.DoesNotContain("ID_REALLY_FUBEN_MAIN_FRAME", screen);
    }

    /// <summary>
    /// The castle list, defenders of the own castle, refused and allowed challenges, an empty
    /// castle's boss room and a guild combat.
    /// </summary>
    [Fact]
    public void Job39TheGuildWarShowsTheCastlesTheOwnCastlesDefendersAndAMemberOfAnotherGuildIsFought()
    {
        string screen;
        using (var town = Town.Enter())
        {
            FoundCamelot(town);
            town.Answer(ActivityTab("btn_GuildWar"));
            Assert.True(SentGuild(GuildEventEnum.GetGuildCastleList));
            // Castle 0 is held by Knights (7) and castle 1 by Camelot (12), the hero's own guild.
            screen = town.Answer(GuildReply(GuildEventEnum.GetGuildCastleList, "18={1={110=0,2=7,1=Knights},2={110=1,2=12,1=Camelot}}"), "frames 10", "screen");
            Assert.Contains("castles/castle0/opengroup/lb_guildname: Knights", screen);
            Assert.Contains("castles/castle1/opengroup/lb_minename: CastleGoblinHall", screen);

            // the own castle's defenders are picked from the members; another guild's castle is fought only in the war's time
            town.Answer("click castle1/btn", "frames 5", "click btn_defendchallenge", "frames 10");
            // The own castle's button asks the server whether castle 1 is open.
            Assert.True(SentGuild(GuildEventEnum.IsOpenGuildCastle, p => (int)p[(byte)OpGuildCastle.Castle_KuangqiId] == 1));
            screen = town.Answer(GuildReply(GuildEventEnum.IsOpenGuildCastle), "frames 10", "screen");
            // For the own castle the window lists the guild's members as defenders, titled
            // DefendMember.
            Assert.Contains("defendchallengewindow/lb_title: DefendMember", screen);
            Assert.Contains("defendchallengewindow/item1/lb_membername: Gawain", screen);
            // Shared steps for trying castle 0, each followed by a different server answer.
            string[] fight = { "click castle0/btn", "frames 5", "click btn_defendchallenge", "frames 10" };
            // An answer without 19 set falls outside the war's time and is refused before the
            // window opens.
            screen = town.Answer(fight.Concat(new[] { GuildReply(GuildEventEnum.IsOpenGuildCastle), "frames 30", "screen" }).ToArray());
            Assert.Contains("FontEffect(Clone): CantFightCastle", screen);
            Assert.DoesNotContain("defendchallengewindow", screen);
            // in the war's time (the answer's 19) a castle taken (20=1) is refused; the guardians of one held are asked and listed to challenge
            Assert.Contains("FontEffect(Clone): CastleHadOccupied", town.Answer(fight.Concat(new[] { GuildReply(GuildEventEnum.IsOpenGuildCastle, "19=true 20=1"), "frames 30", "screen" }).ToArray()));
            town.Answer(fight.Concat(new[] { GuildReply(GuildEventEnum.IsOpenGuildCastle, "19=true 20=0"), "frames 10" }).ToArray());
            // Only with 19=true and 20=0 does the client ask for castle 0's guardians.
            Assert.True(SentGuild(GuildEventEnum.GetFangshouRoleList, p => (int)p[(byte)OpGuildCastle.Castle_KuangqiId] == 0));
            screen = town.Answer(GuildReply(GuildEventEnum.GetFangshouRoleList, "19={1={32=51L,33=Bedivere,34=3,20=0}}"), "frames 10", "screen");
            // For another guild's castle the window title is that guild's name.
            Assert.Contains("defendchallengewindow/lb_title: Knights", screen);
            Assert.Contains("defendchallengewindow/item0/lb_membername: Bedivere", screen);
            // a guardian's tap asks the castle's question again; its answer sends the challenge
            town.Answer("click item0/btn_item", "frames 5", GuildReply(GuildEventEnum.IsOpenGuildCastle, "19=true 20=0"), "frames 10");
            // The guardian's id 51 and castle 0 both travel in the PKStart.
            Assert.True(Town.Raised(OpCode.Raise_PKStart, t => (long)t[OpParam.PKStart_ChallangerID] == 51L && (int)t[OpParam.PKStart_CastleId] == 0));
            // a castle no guild holds: straight to its boss copy (3202)
            town.Run(GuildReply(GuildEventEnum.GetGuildCastleList, "18={1={110=0}}"), "frames 10");
            // With the castle list replaced by one with no holder for castle 0, the same steps end
            // in a MessageBox whose OK sends the enter-boss-room request.
            town.Answer(fight.Concat(new[] { GuildReply(GuildEventEnum.IsOpenGuildCastle, "19=true 20=0"), "frames 10", "click MessageBox/btn_Ok", "frames 10" }).ToArray());
            Assert.True(Town.Sent((byte)E_OP_TYPE.ENTER_GUILD_COMBAT_BOSS_ROOM));

            // Slot0 of the guild combat list is Bedivere, whose 32=51L becomes the combat start's
            // RoleID.
            town.Answer("click ID_GUILD_ACTIVITY_REAME/Contents/war/btn_War", "frames 10",
                GuildReply(GuildEventEnum.GetGuildCombatList, "91=0 74={1={2=7,1=Knights,32=51L,33=Bedivere,101=3,105=1,104=0},2={2=9,1=Rangers,32=53L,33=Robin,101=2,105=3,104=1}}"),
                "frames 10", "click Slot0", "frames 10");
            Assert.True(SentGuild(GuildEventEnum.GuildCombatStart, p => (long)p[(byte)OpCustomParamCode.RoleID] == 51L));
            town.Answer(GuildReply(GuildEventEnum.GuildCombatStart, "32=51L"), "frames 10", Opponent(51, "Bedivere", PKType.PK_Guild), "frames 2000");
            // The settlement reports the win with IsWinGuild 1 and names the beaten role 51.
            Assert.True(SentGuild(GuildEventEnum.GuildCombatSettlement, p => (int)p[(byte)OpCustomParamCode.IsWinGuild] == 1 && (long)p[(byte)OpCustomParamCode.GuildCombatJJ] == 51L));
            screen = town.Answer(GuildReply(GuildEventEnum.GuildCombatSettlement, "72=1"), "frames 10", "screen");
        }
        Assert.Contains("go_resultGuild/loc_GuildResult: FightingWin", screen);
    }

    /// <summary>
    /// The guild store takes contribution, not gold: a buy is refused at 0 and allowed after one
    /// donation.
    /// </summary>
    [Fact]
    public void Job38TheGuildStoreSellsForContributionOnly()
    {
        string screen;
        using (var town = Town.Enter())
        {
            FoundCamelot(town);
            town.Answer("click ID_GUILD_MEMBER_LIST_FRAME/btn_Store", "frames 10");
            Assert.True(SentGuild(GuildEventEnum.GetGuildShopItem));
            // The store answer prices the items by key 16 (30 and 80), and the hero has no
            // contribution yet, so slot1's 80 is refused.
            screen = town.Answer(GuildReply(GuildEventEnum.GetGuildShopItem, "23={1={57=23001,16=30,53=0},2={57=23002,16=80,53=0}} 50=3600"), "frames 10",
                "click slot1/btn_Buy", "frames 20", "screen");
            Assert.Contains("slots/slot0/lb_ItemName: RobChestBronze", screen);
            Assert.Contains("slots/slot1/lb_cost: 80", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughGuildContribution", screen);
            // The refusal is local; no BuyShop request went out.
            Assert.False(SentGuild(GuildEventEnum.BuyShop));

            // A donation from the store adds 40 contribution, enough for slot0's 30 but not
            // slot1's 80.
            town.Answer("click ID_GUILD_STORE_FRAME/btn_Donate", "frames 5", "click ID_GUILD_DONATE_FRAME/btn_Donate", "frames 10",
                GuildReply(GuildEventEnum.Donation, "58=1 16=40"), "frames 10", "click ID_GUILD_DONATE_FRAME/btn_Close", "click slot0/btn_Buy", "frames 10");
            // The request carries slot0's item id from key 57.
            Assert.True(SentGuild(GuildEventEnum.BuyShop, p => (int)p[(byte)GuildParameters.ItemID] == 23001));
            screen = town.Answer(GuildReply(GuildEventEnum.BuyShop), "frames 10", "screen");
        }
        Assert.Contains("slots/slot0/btn_Buy/lab_btnTitle: btn_Buyed", screen);
        // btn_Buy is a prefix of btn_Buyed, so the trailing newline makes this check fail if slot1
        // were marked bought as well.
        Assert.Contains("slots/slot1/btn_Buy/lab_btnTitle: btn_Buy" + Environment.NewLine, screen);
    }

    /// <summary>
    /// A challenge from another player's target frame, which the level-1 hero loses.
    /// </summary>
    [Fact]
    public void Job33AnotherPlayerIsChallengedFromHisTargetFrameAndTheLevel1HeroLosesTheDuel()
    {
        string screen;
        using (var town = Town.Enter())
        {
            // The chat reply lists Arthur (11, level 30) as a friend, whose info event opens the
            // target frame with its PK button.
            town.Answer("click chatScript", "frames 60", "reply 199 1={1={0=11L,1=Arthur,2=30,3=1,5=0,6=1}}", "frames 30",
                "click friendRoot/friendTemplate(Clone)", "click btn_TopInfo", "frames 30",
                "event 16 254=3 245={0=11L,1=Arthur,2=1,3=0,4=30,5=1200,6=2,7=5,8=0,9=Knights,10={0=0,1=0,2=0,3=0,4=0,5=0},36={}}", "frames 30",
                "click ID_TARGET_FRAME/btn_PK", "frames 10");
            // A challenge from the target frame is an arena fight against Arthur's id 11.
            Assert.True(Town.Raised(OpCode.Raise_PKStart, t => (byte)t[OpParam.PKStart_Type] == (byte)PKType.PK_Arena && (long)t[OpParam.PKStart_ChallangerID] == 11L));
            screen = town.Answer("event 31 254=0 245={0=0b,4=true,1=11L}", "frames 10", Opponent(11, "Arthur", PKType.PK_Arena), "frames 2000", "screen");
            // The winner is 11 and the loser 1, the level-1 hero.
            Assert.True(Town.Raised(OpCode.Raise_PKEnd, t => (long)t[OpParam.PKEnd_WinerId] == 11L && (long)t[OpParam.PKEnd_LossId] == 1L));
        }
        Assert.Contains("ID_TOURNAMENT_STATUS/go_Result/go_ResultTour/loc_text: FightingFail", screen);
        // A loss pays 100 gold, against the 500 that Job33's win shows.
        Assert.Contains("ID_TOURNAMENT_STATUS/lb_gold_Num: 100", screen);
    }

    /// <summary>
    /// Guild hunting is refused while the server reports it closed, and is entered, loaded and
    /// fought once it is open.
    /// </summary>
    [Fact]
    public void Job39GuildHuntingIsAskedForAndEnteredOnlyWhileTheServerHasItOpen()
    {
        string screen;
        using (var town = Town.Enter())
        {
            FoundCamelot(town);
            town.Answer(ActivityTab("btn_GuildHunting"));
            // Opening the hunting tab asks the server for the hunting state.
            Assert.True(Town.Raised(OpCode.Raise_WorldCopy, t => (byte)t[OpParam.WorldCopy_Type] == (byte)WorldCopyCode.GuildMonsterOpen));
            // With 4=false in the hunting event, the hunting button shows GuildHuntingNotOpen.
            screen = town.Answer("event 67 254=0 245={0=23b,1={0=2201,1=0L,2=1,3=0,4=false,5=0}}", "frames 10", "click ID_GUILD_ACTIVITY_REAME/btn_hunting", "frames 10", "screen");
            Assert.Contains("FontEffect(Clone): GuildHuntingNotOpen", screen);
            // The closed state also blocks the enter request.
            Assert.False(Town.Raised(OpCode.Raise_WorldCopy, t => (byte)t[OpParam.WorldCopy_Type] == (byte)WorldCopyCode.EnterGuildMonster));

            // The same event with 4=true lets the click send EnterGuildMonster.
            screen = town.Answer("event 67 254=0 245={0=23b,1={0=2210,1=0L,2=1,3=600,4=true,5=0}}", "frames 10", "click ID_GUILD_ACTIVITY_REAME/btn_hunting", "frames 10", "screen");
            Assert.True(Town.Raised(OpCode.Raise_WorldCopy, t => (byte)t[OpParam.WorldCopy_Type] == (byte)WorldCopyCode.EnterGuildMonster));

            // let in (message 24), the hero asks for the room (op 157), whose answer loads the guild monster copy (type 12);
            // the server's monster (message 28) is made and the hero's blows on it go out
            town.Answer("event 67 254=0 245={0=24b,1={0=1,1=60000}}", "frames 10", "reply 157 1=fuben2210 2=2210", "frames 200");
            // The room reply has loaded the guild monster copy type.
            Assert.Equal((int)CopyType.COPY_TYPE_GUILD_MONSTER, CopyManager.MyCopyManager.m_nCurrentCopyType);
            // the HUD asks for the room's monster once the loading screen hands the scene over
            Assert.True(Town.Raised(OpCode.Raise_WorldCopy, t => (byte)t[OpParam.WorldCopy_Type] == (byte)WorldCopyCode.RichManRoom));
            // Event 28 makes the room's monster, which the hero then attacks by touching it.
            town.Answer("event 67 254=0 245={0=28b,1={0=0,1=0,2=100000L,3=100000L,4=2210,5=2210,6=5}}", "frames 10", "touch Monster2201(Clone)", "frames 60");
            Assert.True(RegionManager.Instance.m_AllMonster[0].m_hl.m_IsGuildMonster);
            // The blows go out as guild events carrying COPYID 25.
            Assert.True(Town.Raised((byte)EVENTID.EVENTID_GUILD, t => (byte)t[(byte)GuildEventParam.COPYID] == 25));
        }
        Assert.Contains("ID_GUILD_ACTIVITY_REAME/lb_hunting: hunting", screen);
        // The open state stays set on GuildManager after the town is disposed.
        Assert.True(GuildManager.Instance.isGuildHuntingOpend);
    }

    /// <summary>A guild skill's answer: the skill, its kind (1 the member's own) and, for a raise, the new level.</summary>
    static string SkillReply(GuildEventEnum ev, string level = "")
    {
        // Uses the GuildParameters byte values as keys, so a reply reads skillID=1001
        // skillType=1b, plus skillLevel=<n> for a raise.
        return GuildReply(ev, (byte)GuildParameters.skillID + "=1001 " + (byte)GuildParameters.skillType + "=1b " + level);
    }

    static bool SentSkill(GuildEventEnum ev, int skill)
    {
        // Matches guild requests of the given event whose GuildSkillID is the given skill.
        return SentGuild(ev, p => (int)p[(byte)OpCustomParamCode.GuildSkillID] == skill);
    }

    /// <summary>
    /// The member's guild skills: one wants 500 gold the hero lacks, and the other is learned and
    /// then raised.
    /// </summary>
    [Fact]
    public void Job38TheMembersGuildSkillsAreListedAndOneIsLearnedAndRaisedWhileTheOtherWantsGold()
    {
        string screen;
        using (var town = Town.Enter())
        {
            FoundCamelot(town);
            // A donation first gives 40 contribution, and the member list's skill button then
            // opens the skill frame.
            town.Answer("click ID_GUILD_MEMBER_LIST_FRAME/btn_Donate", "frames 5", "click ID_GUILD_DONATE_FRAME/btn_Donate", "frames 10",
                GuildReply(GuildEventEnum.Donation, "58=1 16=40"), "frames 10", "click ID_GUILD_DONATE_FRAME/btn_Close", "click ID_GUILD_MEMBER_LIST_FRAME/btn_Skill", "frames 10");
            // the founding's gold spent: the server's gold 0
            screen = town.Answer("event 199 254=0 245={213=6b,214=0,215=0}", "frames 5", "click m_Grid/item(Clone)/btn#2", "frames 5", "click m_SkillDetail/btn_Learning", "frames 5", "click MessageBox/btn_Ok", "frames 30", "screen");
            Assert.Contains("GuildSkillFrame/m_Grid/item(Clone)/lb_name: GuildSkillAttack", screen);
            Assert.Contains("m_SkillDetail/obj_personal/obj_cost1/lb_cost1num: 500", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughMoney", screen);
            // The failed learn sent no OpenSkill for skill 1002.
            Assert.False(SentSkill(GuildEventEnum.OpenSkill, 1002));

            // The same click sequence serves both steps: before the OpenSkill reply it learns
            // skill 1001, after it it raises it.
            string[] learn = { "click m_Grid/item(Clone)/btn", "frames 5", "click m_SkillDetail/btn_Learning", "frames 5", "click MessageBox/btn_Ok", "frames 10" };
            town.Answer(learn);
            Assert.True(SentSkill(GuildEventEnum.OpenSkill, 1001));
            town.Answer(SkillReply(GuildEventEnum.OpenSkill), "frames 10");
            town.Answer(learn);
            Assert.True(SentSkill(GuildEventEnum.UpLevelSkill, 1001));
            // The raise reply's skillLevel of 1 becomes LV.1 in the name and 1 / 10 on the level
            // line.
            screen = town.Answer(SkillReply(GuildEventEnum.UpLevelSkill, (byte)GuildParameters.skillLevel + "=1"), "frames 10", "screen");
        }
        Assert.Contains("m_Grid/item(Clone)/lb_name: GuildSkillAttack LV.1", screen);
        Assert.Contains("m_Grid/item(Clone)/panel_level/lb_minandmaxlevel: 1 / 10", screen);
    }

    static bool SentAngell(Lite.Angell.AngellRequestCode code, int item = -1)
    {
        // An item of -1 (the default) skips the ItemId check, so only the event key has to match.
        return Town.Sent(OpCode.Raise_Angell_CustomOpCode, p => Convert.ToByte(p[(byte)AngellCustomCode.EventKey]) == (byte)code && (item < 0 || (int)p[(byte)AngellCustomCode.ItemId] == item));
    }

    /// <summary>
    /// The angel shop opens only from level 10 and sells for gold, and copy 2023's NPC sells from
    /// the treasure store.
    /// </summary>
    [Fact]
    public void Job36TheElderOffersTheAngelShopFromLevel10AndCopy2023sNpcTheTreasureStoreOfTheGoodsPickedThere()
    {
        string screen;
        // The buy steps shared by both shops: the first slot's buy button, then the confirmation's
        // OK.
        string[] buy = { "click slot0/btn_buy", "frames 5", "click MessageBox/btn_Ok", "frames 30" };
        // The town is built from the standard flow with the ",8=0," field of the role data changed
        // to ",8=20,".
        using (var town = new Town(Town.Flow.Select(l => l.Replace(Town.Role, Town.Role.Replace(",8=0,", ",8=20,"))).ToArray()))
        {
            screen = town.Answer("touch Npc1900", "frames 5", "click ID_NPC_FRAME/root/elem1", "frames 30", "screen");
            // Below level 10 the elder's shop entry only shows the level tip, and no open request
            // goes out.
            Assert.Contains("FontEffect(Clone): AngellShopOpenLvLimitTip", screen);
            Assert.DoesNotContain("TreasureAmazStore", screen);
            Assert.False(SentAngell(Lite.Angell.AngellRequestCode.AngellShop_OpenUI));
            town.Answer(Level10, "frames 5", "touch Npc1900", "frames 5", "click ID_NPC_FRAME/root/elem1", "frames 10");
            Assert.True(SentAngell(Lite.Angell.AngellRequestCode.AngellShop_OpenUI));
            // The shop reply fills the slots, and the buy with too little money shows
            // NotEnoughMoney and sends no buy request.
            town.Answer("reply 161 1=9b 2=1b 9={1=1,2=1} 12=0 4=3600", "frames 10");
            screen = town.Answer(buy.Concat(new[] { "screen" }).ToArray());
            Assert.Contains("ID_ANGELLSHOP_FRAME/slots/slot0/name: Item24001", screen);
            Assert.Contains("ID_ANGELLSHOP_FRAME/slots/slot1/Money: 30", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughMoney", screen);
            Assert.False(SentAngell(Lite.Angell.AngellRequestCode.AngellShop_Buy));
            // The event with 213=4b gives 500, after which the same buy sends AngellShop_Buy for
            // item 1.
            town.Answer(new[] { "event 199 254=0 245={213=4b,214=0,215=500}", "frames 5" }.Concat(buy).ToArray());
            Assert.True(SentAngell(Lite.Angell.AngellRequestCode.AngellShop_Buy, 1));
            // The buy reply with 3=1 marks slot0 as bought.
            screen = town.Answer("reply 161 1=11b 2=1b 3=1 9={1=0,2=1} 12=0 4=3500", "frames 10", "screen");
            Assert.Contains("ID_ANGELLSHOP_FRAME/slots/slot0/btn_buy/lb_btnTitle: btn_Buyed", screen);

            // The door, hero entry and confirmation lead to reply 224, which loads copy 2023, and
            // then NPC 1902's first entry is clicked.
            town.Answer("touch FubenDoor_NORMAL", "frames 30", "reply 197 1={} 2=0", "frames 30", "click elem_Hero/btn_enter", "frames 10",
                "click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 10", "click MessageBox/btn_Ok", "frames 10",
                "reply 224 1=fuben2023 2=2023", "frames 300", "touch Npc1902", "frames 5", "click ID_NPC_FRAME/root/elem0", "frames 10");
            // The copy is entered as a single copy with id 2023.
            Assert.True(Town.Sent((byte)E_OP_TYPE.ENTER_SINGLE_COPY, p => (int)p[(byte)INTO_MATCH_ROOM.IMR_COPY_ID] == 2023));
            screen = town.Answer(buy.Concat(new[] { "screen" }).ToArray());
            Assert.Contains("ID_TREASUREAMAZSTORE_FRAME/slots/slot0/name: Item24002", screen);
            Assert.Contains("ID_TREASUREAMAZSTORE_FRAME/slots/slot1/Money: 60", screen);
            // A buy in the treasure store goes out as BaoXiangShop_Buy for item 3.
            Assert.True(SentAngell(Lite.Angell.AngellRequestCode.BaoXiangShop_Buy, 3));
            // The reply with 3=3 marks the treasure store's slot0 as bought.
            screen = town.Answer("reply 161 1=12b 2=1b 3=3", "frames 10", "screen");
        }
        Assert.Contains("ID_TREASUREAMAZSTORE_FRAME/slots/slot0/btn_buy/lb_btnTitle: btn_Buyed", screen);
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The README's jobs #57-#61 through the start: the world map, NPC talk, auto-path, the
/// progress guide, the holy grail, the portal to a second scene, the level tips and the daily
/// announcement; the settings and the language kept for the next start; customer service, the
/// feedback frame and the error reports posted to the start's own server; the debug item menu;
/// the GM console and the load-test robots as first scenes. The console answers the servers.
/// </summary>
[Collection("Engine")]
public class NavigationJobTests
{
    public NavigationJobTests()
    {
        NewProcess();
    }

    /// <summary>
    /// What a new process of the start has, after the last start in this one: beside Town's, no tip
    /// shown or queued, no robots, the GM console at its server list.
    /// </summary>
    static void NewProcess()
    {
        Town.NewProcess();
        GameTipManager.instance = new GameTipManager();
        Robot_PlayerManager.Instance = new Robot_PlayerManager();
        GMPeer.Instance = new GMPeer();
        GM.nStatus = 0;
    }

    /// <summary>
    /// The events the client raised with that code (Lite's RaiseEvent operation 253: the code at
    /// 244, the data at 245).
    /// </summary>
    static List<Hashtable> Raised(byte code)
    {
        lock (LocalServers.Received)
        {
            return LocalServers.Received.Where(r => r.opCode == 253 && Convert.ToByte(r.parameters[244]) == code).Select(r => (Hashtable)r.parameters[245]).ToList();
        }
    }

    /// <summary>
    /// The start again on the folders of an earlier one (the next start on the same device), or a
    /// first start with its own folders and the given settings; runs the lines and returns what
    /// they printed.
    /// </summary>
    static string Start(Dictionary<string, string> settings, params string[] lines)
    {
        NewProcess();
        EngineHost.Reset();
        LocalServers.Reset();
        Hero.onAttrDataChanged = null;
        var output = new StringWriter();
        using (var player = new UnityPlayer.Player(settings, TextWriter.Synchronized(output)))
        {
            player.Boot();
            foreach (string line in lines) player.Execute(line);
        }
        // Back to the login screen (in the game's own scenes), the robots and the GM console off.
        if (BundlesController.m_Instance != null) Game.Instance.GoLogin(false);
        PlatAccountPeer.Instance.DisconnectAll();
        foreach (RobotST robot in Robot_PlayerManager.Instance.m_UserList) robot.m_Robotlogic.ReturnToLoginScreen();
        GMPeer.exitUpdate = true;
        return output.ToString();
    }

    static Dictionary<string, string> Tool(string scene)
    {
        string home = Path.Combine(Path.GetTempPath(), "tooltest-" + Guid.NewGuid().ToString("N"));
        return UnityPlayer.Program.ReadSettings(new[] { "--data=" + Path.Combine(home, "data"), "--persistent=" + Path.Combine(home, "persistent"), "--framems=2", "--autoanswer=false", "--scene=" + scene });
    }

    [Fact]
    public void TheMapWalksTheHeroToTheNpcWhoseTalkOpensTheProgressGuide()
    {
        using (var town = Town.Enter())
        {
            string map = town.Run("click btn_Map", "frames 5", "screen");
            Assert.Contains("ID_NPC_MAP_FRAME/dyPannel/root/0_slot(Clone)/loc_Name: npc_1900_name", map);
            Assert.Contains("ID_NPC_MAP_FRAME/dyPannel/root/1_slot(Clone)/loc_Name: npc_1901_name", map);

            // The entry of an NPC of the other scene finds no NPC here: the hero stays.
            town.Run("click 1_slot(Clone)", "frames 20");
            Assert.Equal(Vector3.zero, Hero.MyHero.heroObj.transform.position);
            Assert.DoesNotContain("ID_NPC_FRAME", town.Run("screen"));

            string talk = town.Run("click 0_slot(Clone)", "frames 150", "screen");
            Assert.True(Vector3.Distance(Hero.MyHero.heroObj.transform.position, new Vector3(4, 0, 4)) <= 2.01f);
            Assert.Contains("ID_NPC_FRAME/titleKey: npc_1900_talk", talk);
            Assert.Contains("ID_NPC_FRAME/root/elem0/cotent: PowerRoad", talk);

            string guide = town.Run("click elem0", "frames 5", "screen");
            Assert.Contains("ID_POWERFULL_WAY_FRAME/menuPanel/root/1_menu(Clone)/loc_Name: road_1901", guide);
            Assert.Contains("go_Exp/expPannel/root/1_step(Clone)/loc_Name: road_1900_1", guide);
            Assert.DoesNotContain("go_Icon/", guide);

            string second = town.Run("click 1_menu(Clone)", "frames 2", "screen");
            Assert.Contains("go_Icon/iconPannel/root/2_icon(Clone)/sp_Icon [icon_1901_2]", second);
            Assert.DoesNotContain("go_Exp/", second);
        }
    }

    [Fact]
    public void TouchedNpcTalksAtOnceAndTheTouchedGrailIsWalkedToAndShowsTheTopPlayerAndTheMapWalksOnToTheNpc()
    {
        using (var town = Town.Enter())
        {
            Assert.Contains("ID_NPC_FRAME/titleKey: npc_1900_talk", town.Run("touch Npc1900", "frames 2", "screen"));
            Assert.Equal(Vector3.zero, Hero.MyHero.heroObj.transform.position);

            town.Run("click ID_NPC_FRAME/btn_close", "touch HolyGrail", "frames 5");
            Assert.Empty(Raised(OpCode.Raise_TopList));
            town.Run("frames 200");
            Assert.True(Vector3.Distance(Hero.MyHero.heroObj.transform.position, new Vector3(-8, 0, 8)) <= 2.01f);
            Assert.Equal(13, Convert.ToInt32(Raised(OpCode.Raise_TopList).Single()[OpParam.TopList_type]));

            string shown = town.Run("event 63 254=3 245={0=22b,1={0=5L,1=Arthur,2=12000,5={},7=1,8=0}}", "frames 5", "screen");
            Assert.Contains("ID_HolyGrail_Frame/lb_userName: Arthur", shown);
            Assert.Contains("ID_HolyGrail_Frame/lb_fp: 12000", shown);
            // The model the frame shows: every part empty, the weapon's too (it has no fashion slot).
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, OtherRoleInfo.Instance.DressingModels);

            // The agent that the grail's walk stopped and switched off walks again: the map takes the hero on to NPC 1900.
            string talk = town.Run("click ID_HolyGrail_Frame/btn_close", "click btn_Map", "frames 5", "click 0_slot(Clone)", "frames 150", "screen");
            Assert.Contains("ID_NPC_FRAME/titleKey: npc_1900_talk", talk);
        }
    }

    [Fact]
    public void TheTeleporterPutsTheHeroOnThePortalWhichLeadsToTheSecondScene()
    {
        using (var town = Town.Enter())
        {
            town.Run("touch TransferNpcDoor", "frames 450");
            Assert.Equal("yewai", Application.loadedLevelName);
            // The main frame told the server its map once, when it first started (ChangeMapOk: the
            // town's copy id 0).
            Assert.Equal(0, Convert.ToInt32(Raised(OpCode.Raise_RequestPubgPacket).Single()[OpParam.PubgPacket_type]));
            string talk = town.Run("click btn_Map", "frames 5", "click 1_slot(Clone)", "frames 150", "screen");
            Assert.Contains("ID_NPC_FRAME/titleKey: npc_1901_talk", talk);
        }
    }

    [Fact]
    public void ReachingTheLevelOfATipShowsItAndItsClickOpensTheMap()
    {
        using (var town = Town.Enter())
        {
            Assert.DoesNotContain("btn_Tip", town.Run("screen"));
            string tip = town.Run("event 199 254=3 245={213=5b,214=100,215=2}", "frames 5", "screen");
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/lb_lv: 2", tip);
            Assert.Contains("UIRoot(Clone)/btn_Tip/loc_Des: tip_2_desc", tip);
            Assert.DoesNotContain("btn_Tip", town.Run("click btn_Tip", "frames 2", "screen"));
            Assert.True(CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NPC_MAP_FRAME).bActive);
        }
    }

    [Fact]
    public void TheAnnouncementShowsOnTheFirstLoginScreenOfTheDayOnly()
    {
        string[] boot = { "frames 3", "click btn_Agreen", "frames 250", "screen" };
        Dictionary<string, string> settings;
        using (var first = new Town())
        {
            settings = first.Player.Settings;
            Assert.Contains("UIRoot(Clone)/ID_ANOUNCEMENT_FRAME" + Environment.NewLine, first.Run(boot));
            Assert.DoesNotContain("ID_ANOUNCEMENT_FRAME", first.Run("click ID_ANOUNCEMENT_FRAME/btn_Close", "screen"));
        }
        string again = Start(settings, boot);
        Assert.Contains("ID_LOGIN_FRAME", again);
        Assert.DoesNotContain("ID_ANOUNCEMENT_FRAME", again);
    }

    [Fact]
    public void SettingsAndTheLanguageAreKeptForTheNextStart()
    {
        Dictionary<string, string> settings;
        using (var town = Town.Enter())
        {
            settings = town.Player.Settings;
            string set = town.Run("click btn_SysSet", "frames 3", "click btn_Music", "click btn_Auto", "click view2", "click quality0", "screen");
            Assert.Contains("ID_SYS_SET/btn_Music [choosebk]", set);
            Assert.Contains("ID_SYS_SET/lb_Auto: Opened", set);
            Assert.Contains("ID_SYS_SET/view/view2 [x]", set);
            Assert.Equal(new Vector3(6f, 9f, -6f), SysSetFrame.FollowPos);
            town.Run("click btn_LanguageSet", "frames 2", "click btn_CHT", "click ID_LANGUAGE_CHOOSE_FRAME/btn_Close", "click ID_SYS_SET/btn_close");
            Assert.Equal("Chinese_Traditional", Localization.instance.currentLanguage);
        }
        string next = Start(settings, Town.Flow.Concat(new[] { "click btn_SysSet", "frames 3", "screen" }).ToArray());
        Assert.Contains("ID_SYS_SET/lb_Music: Closed", next);
        Assert.Contains("ID_SYS_SET/lb_Auto: Opened", next);
        Assert.Contains("ID_SYS_SET/view/view2 [x]", next);
        Assert.Contains("ID_SYS_SET/quality/quality0 [x]", next);
        Assert.Contains("ID_SYS_SET/loc_Language: 繁體中文", next);
    }

    [Fact]
    public void FeedbackOfTheRightLengthAndErrorReportsArePostedToTheStartsServer()
    {
        using (var town = Town.Enter())
        {
            // Customer service reaches the publisher SDK, which does nothing here.
            town.Run("click btn_FeedBack", "click btn_SysSet", "frames 3", "click btn_Customer", "frames 2", "click _btn1");

            string shortText = town.Run("click btn_UserCommit", "frames 2", "type m_Input too short", "click btn_Commit", "frames 20", "screen");
            Assert.Contains("MessageBox/loc_Text: UserCommitCharacterError", shortText);
            Assert.Contains("ID_USER_COMMIT_FRAME", shortText);

            string posted = town.Run("type m_Input The portal east of the town does not open.", "click btn_Commit", "frames 30", "screen");
            Assert.Contains("feedback server got UserCommit: user=knight userinfo=1 server=2 info=The portal east of the town does not open.", posted);
            Assert.DoesNotContain("ID_USER_COMMIT_FRAME", posted);

            // A player joins with a property table that lacks its keys: the handler fails and the
            // client reports it, once.
            string report = town.Run("event 255 254=4 249={1=7}", "frames 30", "event 255 254=4 249={1=7}", "frames 30");
            Assert.Single(report.Split('\n').Where(l => l.StartsWith("feedback server got ClientMessage: server=127.0.0.1:5055 info=2 netcon=255")));
        }
    }

    [Fact]
    public void TheDebugMenuAddsTheTypedItemToTheBag()
    {
        using (var town = Town.Enter())
        {
            string menu = town.Run("click btn_OpenUI", "type ipt_ItemUID 77", "click btn_CreateItem", "screen");
            Assert.Contains("GameUIHUD/DebugMenu/mMenuPanel/mResult: Error Item UID", menu);

            // The server opens 16 places of the bag (the new role has one).
            town.Run("event 199 254=3 245={213=22b,214=0,215=15}", "frames 2");
            string made = town.Run("type ipt_ItemUID 19000", "click btn_CreateItem", "type ipt_ItemUID 19001", "click btn_CreateItem", "screen");
            Assert.Contains("mResult: Create Item 19001 OK", made);
            string bag = town.Run("click btn_CloseUI", "click btn_Bag", "frames 2", "screen");
            Assert.DoesNotContain("mMenuPanel", bag);
            Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/icon [icon_19000]", bag);
            Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot1/icon [icon_19001]", bag);
        }
    }

    [Fact]
    public void TheGmConsoleLogsInAtTheServerItPicksAndBroadcasts()
    {
        string shown = Start(Tool("GM"), "frames 2", "gui Local ; 127.0.0.1:5055", "field 1 gm", "field 2 secret", "gui Start", "frames 10",
            "reply 248 rc=0", "frames 5", "screen", "gui Start", "frames 5", "reply 248 rc=1", "frames 5", "field 1 Hello all", "gui SendMessage", "frames 10", "screen");
        Assert.Contains("gui:  Auth Error" + Environment.NewLine + "gui: 127.0.0.1:5055" + Environment.NewLine + "gui: gm" + Environment.NewLine + "gui: field 1: gm", shown);
        Assert.Contains("gui:  Auth Ok", shown);
        lock (LocalServers.Received)
        {
            var auth = LocalServers.Received.First(r => r.opCode == 248);
            Assert.Equal("LiteLobby", auth.app);
            Assert.Equal("secret", auth.parameters[1]);
            var broadcast = LocalServers.Received.Single(r => r.opCode == 253);
            Assert.Equal(105, Convert.ToInt32(broadcast.parameters[244]));
            Assert.Equal("Hello all", ((Hashtable)broadcast.parameters[245])[(byte)3]);
        }
    }

    [Fact]
    public void TheGmConsoleGoesBackToItsServerListWhenTheServerDropsIt()
    {
        string shown = Start(Tool("GM"), "frames 2", "gui Local ; 127.0.0.1:5055", "field 1 gm", "field 2 secret", "gui Start", "frames 10",
            "reply 248 rc=1", "frames 5", "drop DisconnectByServer", "frames 10", "screen");
        Assert.Contains("gui: Local ; 127.0.0.1:5055", shown);
    }

    [Fact]
    public void RobotsLogInAtTheTypedAddressAndEnterTheGame()
    {
        // Without the address typed, the address written in the tool is not on this machine: the
        // robot reaches no server and waits to start over.
        Assert.DoesNotContain("gui: _1(", Start(Tool("Robot"), "field 2 1", "field 3 1", "gui Start", "frames 10", "screen"));
        lock (LocalServers.Received) Assert.Empty(LocalServers.Received);

        // A new process has no tables: the robots' scene loads them. _2's login is refused first.
        NpcStore.dic.Clear();
        Func<string, string[]> enter = robot => new[] { "gui _" + robot + "( 2)", "frames 2", "reply 248 rc=1", "frames 20", "reply 247 0=" + robot + robot + "L 1=_" + robot + " 2=1 3=0 4=1", "frames 20", "reply 231 1=zhucheng", "frames 20" };
        Func<string, string[]> match = robot => new[] { "gui _" + robot + "( 9)", "frames 2", "gui baoming", "frames 20", "gui _" + robot + "( 9)", "frames 2", "gui zhunbei", "frames 20" };
        // Each robot logs the events it raises on its link.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(TextWriter.Synchronized(log));
        string shown;
        try
        {
            shown = Start(Tool("Robot"), new[] { "gui Start", "frames 5", "field 1 127.0.0.1:5055", "field 2 1", "field 3 3", "gui Start", "frames 10", "screen" }
                .Concat(enter("1")).Concat(new[] { "screen", "gui _2( 2)", "frames 2", "reply 248 rc=0", "frames 20", "screen", "reply 233", "frames 20" })
                .Concat(enter("2")).Concat(enter("3")).Concat(match("1")).Concat(match("2"))
                // the server's match update on _3's link names the ready id that _3's ready answers
                .Concat(new[] { "event 44 254=0 245={0=0b,1=7L,2=1b,3=1001,4={}}", "frames 5" }).Concat(match("3")).ToArray());
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("gui:  Robot count:3" + Environment.NewLine + "gui:  LogIn count:" + Environment.NewLine + "gui: _1( 2)" + Environment.NewLine + "gui: _2( 2)" + Environment.NewLine + "gui: _3( 2)", shown);
        Assert.Contains("gui: _1( 9)", shown);
        // A refused login makes the account once, then logs in.
        Assert.Contains("gui: _2( 11)", shown);
        lock (LocalServers.Received)
        {
            Assert.Equal(new[] { "_1", "_2", "_3", "_1", "_2", "_2", "_2", "_3" }, LocalServers.Received.Where(r => r.opCode == 248).Select(r => (string)r.parameters[0]));
            Assert.Equal(new object[] { 11L, 22L, 33L }, LocalServers.Received.Where(r => r.opCode == 231).Select(r => r.parameters[0]));
            Assert.Equal("_2", LocalServers.Received.Single(r => r.opCode == (byte)E_OP_TYPE.CREATE_ACCOUNT).parameters[0]);
        }
        // In the game each robot buys from a store of the tables, and its match sign-up (its own
        // role) and ready go out on its own link.
        Assert.Contains(Raised(OpCode.Raise_Use_Item), h => NpcStore.dic.ContainsKey((int)h[OpParam.UseItem_param]));
        Assert.Equal(new object[] { 11L, 22L, 33L }, Raised(OpCode.Raise_MatchSingUp).Select(h => ((Hashtable)h[OpParam.MatchSingUp_roleids])[(byte)0]));
        Assert.Equal(new object[] { 0L, 0L, 7L }, Raised(OpCode.Raise_MatchReady).Select(h => h[OpParam.MatchReady_index]));
        foreach (byte code in new[] { OpCode.Raise_MatchSingUp, OpCode.Raise_MatchReady })
            Assert.Equal(new[] { "_1", "_2", "_3" }, log.ToString().Split(Environment.NewLine).Where(l => l.EndsWith(" raised event " + code)).Select(l => l.Split(' ')[0]));
    }
}

using System;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The account and session jobs through the start: picking a server on the login screen's pages,
/// logging out and the login page's time-out, a lost game server link, registering and changing a
/// password, deleting a role, the tutorial and renaming the role. The console answers the servers.
/// </summary>
[Collection("Engine")]
public class AccountJobTests
{
    /// <summary>
    /// Screen lines end in the platform newline. Appending it makes a match stop at the line's end,
    /// so "server1: Local" + NL cannot also match a line reading Local2.
    /// </summary>
    static readonly string NL = Environment.NewLine;

    /// <summary>
    /// These steps bring a Town to the login screen; the tests that start before login open with
    /// them.
    /// </summary>
    static readonly string[] LoginScreen = { "frames 3", "click btn_Agreen", "frames 250" };

    /// <summary>The rename requests (a raised event of Raise_GetInformation, ChangName) sent with that name.</summary>
    static int Renames(string name)
    {
        // The lock keeps Received from changing while it is counted.
        lock (LocalServers.Received)
        {
            // 1801 is the item id that the rename card events in the rename test carry (2=1801),
            // so only renames made with that card are counted.
            return LocalServers.Received.Count(r => r.opCode == 253 && (byte)r.parameters[244] == OpCode.Raise_GetInformation
                && r.parameters[245] is Hashtable data && (byte)data[OpParam.Information_Type] == (byte)InformationType.ChangName
                && (int)data[OpParam.Information_Param] == 1801 && (string)data[OpParam.Information_Param2] == name);
        }
    }

    [Fact]
    public void AServerPickedOnItsPageIsLoggedIntoAndLoggingOutAfterTheServerClockRanTimesTheLoginPageOut()
    {
        try
        {
            using (var town = new Town(LoginScreen))
            {
                // The newest server is the default; the full list's page 1 holds the first one.
                Assert.Contains("lb_ServerName: Local2" + NL, town.Run("screen"));
                string shown = town.Run("click btn_Allserver", "frames 5", "click 1_template(Clone)", "frames 5", "screen");
                Assert.Contains("ID_LOGIN_FRAME/serverRoot/server1: Local" + NL, shown);
                Assert.DoesNotContain("serverRoot/server2", shown);
                Assert.Contains("lb_ServerName: Local" + NL, town.Run("click server1", "frames 5", "screen"));

                // These are steps 3 to 13 of Flow, since a range's end is exclusive. They stop on
                // the role screen, dl_xr_b, while Flow[3..] goes on into the town.
                town.Answer(Town.Flow[3..14]);
                Assert.True(Town.Sent(179, p => (int)p[4] == 1));
                Assert.Equal("Local", PlayerPrefs.GetString("RecentSever"));
                Assert.Equal("dl_xr_b", Application.loadedLevelName);

                // The server's clock reaches the client; the role screen's back button logs out.
                town.Run("reply 155 1=2024-05-01T10:00:00", "frames 10", "click ID_MYROLE_FRAME/btn_Return", "frames 250");
                Assert.Equal("RealLogin", Application.loadedLevelName);
                Assert.False(Game.Instance.Connected);
                shown = town.Run("click btn_stGame", "frames 5", "screen");
                Assert.Contains("MessageBox/loc_Text: LoginTimeOut" + NL, shown);
                // Still one: the timed-out page sent no new request 179.
                Assert.Equal(1, Town.Count(179));

                // Its OK loads the config again and comes back to the login screen.
                shown = town.Run("click MessageBox/btn_Ok", "frames 300", "screen");
                Assert.Equal("RealLogin", Application.loadedLevelName);
                Assert.Contains("ID_LOGIN_FRAME/btn_stGame" + NL, shown);
                Assert.DoesNotContain("LoginTimeOut", shown);

                // The login scene built again hands on the account server's answer: the game server is asked again.
                town.Answer(Town.Flow[3..14]);
                // There is one account request from each login: the first, and the one after the
                // reload.
                Assert.Equal(2, Town.Count(248));
                // The reload's scene manager hooks its handler once: the role list is asked for once.
                Assert.Equal(2, Town.Count(247));
                Assert.Equal("dl_xr_b", Application.loadedLevelName);
            }
        }
        finally
        {
            // This test changes static state. It is reset even on failure, so later tests in the
            // Engine collection start with no chosen server and the clock's default time.
            UIServer.ChooseServer = null;
            LocalTimeAdjustment.Localtimeadjustment.Now = new DateTime();
        }
    }

    [Fact]
    public void ATimedOutLinkReconnectsAndReloadsAndALinkTheServerDropsGoesBackToLogin()
    {
        using (var town = Town.Enter())
        {
            Assert.Contains("UIRoot(Clone)/ReconnectWindow", town.Run("drop TimeoutDisconnect", "frames 30", "screen"));
            // The main loop makes the link anew and sends the account again.
            for (int i = 0; i < 100 && Town.Count(248) < 2; i++)
            {
                town.Run("frames 10");
            }
            // The loop above gives up after 100 rounds of 10 frames, so a reconnect that never
            // comes fails here instead of hanging.
            Assert.Equal(2, Town.Count(248));
            town.Answer("reply 248 rc=1");
            // The reload is asked for once the reconnect has waited 10 seconds.
            DateTime start = DateTime.Now;
            // The reconnect waits in real time, so this loop measures wall-clock seconds. The
            // 30-second cap bounds it if request 183 never comes.
            while (!Town.Sent(183) && (DateTime.Now - start).TotalSeconds < 30)
            {
                town.Run("frames 50");
            }
            Assert.True((DateTime.Now - start).TotalSeconds >= 10);
            Assert.True(Town.Sent(183, p => (int)p[(byte)INTO_MATCH_ROOM.IMR_COPY_ID] == 0));
            string shown = town.Run("reply 183 rc=1", "frames 30", "screen");
            Assert.DoesNotContain("ReconnectWindow", shown);
            Assert.Equal("zhucheng", Application.loadedLevelName);

            shown = town.Run("drop DisconnectByServer", "frames 30", "screen");
            Assert.Contains("MessageBox/loc_Text: returnlogin" + NL, shown);
            // The town's last frames before the login scene refill the hero made anew: nothing throws.
            TextWriter console = Console.Out;
            // An exception in these frames shows only as console text, so the output is captured
            // and searched.
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                town.Run("click MessageBox/btn_Ok", "frames 250");
            }
            finally
            {
                // Restored in finally so that later tests write to the real console.
                Console.SetOut(console);
            }
            Assert.DoesNotContain("Exception", log.ToString());
            Assert.Equal("RealLogin", Application.loadedLevelName);
            // Still two: going back to the login scene sends no account request by itself.
            Assert.Equal(2, Town.Count(248));
            town.Answer(Town.Flow[3..]);
            Assert.Equal("zhucheng", Application.loadedLevelName);
        }
    }

    [Fact]
    public void RegisteringAndChangingThePasswordReachTheLoginServerAndShowItsAnswer()
    {
        using (var town = new Town(LoginScreen))
        {
            town.Run("click btn_AccountManger", "click btn_register", "type registerUserNameIp knight77", "type registrPasswordIP secret7",
                "type regsiterPasswordRepeat secret7", "click btn_registerOk", "frames 30");
            town.Answer("reply 233 rc=0");
            Assert.True(Town.Sent(233, p => (string)p[0] == "knight77" && (string)p[1] == "secret7"));
            Assert.Contains("MessageBox/loc_Text: accountCreateOk" + NL, town.Run("frames 30", "screen"));
            Assert.Contains("ID_LOGIN_FRAME/btn_stGame" + NL, town.Run("click MessageBox/btn_Ok", "frames 5", "screen"));
            // The link closed after the answer is made anew once its worker has left (it polls every 100 ms).
            for (int i = 0; i < 100 && PlatAccountPeer.PlatexitUpdate; i++)
            {
                town.Run("frames 5");
            }

            // The change form starts with the name just registered.
            town.Run("click btn_AccountManger", "click btn_ShowModyPass", "type mody_In_OldPassWord secret7", "type mody_In_newPassword secret88",
                "type mody_In_newPasswordRepeat secret88", "click btn_OkMody", "frames 30");
            // rc=2 is the answer whose message the check below expects, modify_auth_fail.
            town.Answer("reply 177 rc=2");
            Assert.True(Town.Sent(177, p => (string)p[0] == "knight77" && (string)p[1] == "secret7" && (string)p[2] == "secret88"));
            Assert.Contains("MessageBox/loc_Text: modify_auth_fail" + NL, town.Run("frames 30", "screen"));
        }
    }

    [Fact]
    public void TheRegisterFormRefusesWhatItsChecksCatchWithoutReachingTheServer()
    {
        using (var town = new Town(LoginScreen))
        {
            town.Run("click btn_AccountManger", "click btn_register");
            // Each row breaks one check, and "\"\"" types an empty name. By length, knig (4) and
            // abc (3) are too short and secret7secret7sec (17) is too long, while knight77 (8),
            // secret7 (7) and secret88 (8) pass.
            var refused = new[]
            {
                ("\"\"", "secret7", "secret7", "userNameEmpty"),
                ("knight77", "secret7", "secret8", "RepeatPasswordWrong"),
                ("knig", "secret7", "secret7", "UserNameTooShort"),
                ("knight77", "abc", "abc", "PasswordTooShort"),
                ("knight77", "secret7secret7sec", "secret7secret7sec", "PasswordTooLong"),
                ("kn!ght77", "secret7", "secret7", "UserNameEnNum"),
                ("knight77", "secr#t7", "secr#t7", "PasswordEnNum"),
            };
            foreach (var (name, password, repeat, message) in refused)
            {
                string shown = town.Run("type registerUserNameIp " + name, "type registrPasswordIP " + password,
                    "type regsiterPasswordRepeat " + repeat, "click btn_registerOk", "frames 5", "screen");
                Assert.Contains("MessageBox/loc_Text: " + message + NL, shown);
                // Closing the box each round leaves only the next row's message on screen.
                town.Run("click MessageBox/btn_Ok");
            }
            // No row reached the server: request 233 was never sent.
            Assert.Equal(0, Town.Count(233));
        }
    }

    [Fact]
    public void APasswordChangeWhoseRepeatDiffersIsRefusedWithoutReachingTheServer()
    {
        using (var town = new Town(LoginScreen))
        {
            // This form is filled from its user name field, unlike the change in the registering
            // test, which starts with the name just registered.
            string shown = town.Run("click btn_AccountManger", "click btn_ShowModyPass", "type mody_In_UserName knight77",
                "type mody_In_OldPassWord secret7", "type mody_In_newPassword secret88", "type mody_In_newPasswordRepeat secret89",
                "click btn_OkMody", "frames 30", "screen");
            Assert.Contains("MessageBox/loc_Text: RepeatPasswordWrong" + NL, shown);
            Assert.Equal(0, Town.Count(177));
        }
    }

    [Fact]
    public void ALowRoleIsDeletedAfterItsConfirmBoxAndTheServersListComesBackWhereARoleOf15IsRefused()
    {
        // Flow's first 14 steps (0 to 13) end on the role screen with the role knight.
        using (var town = new Town(Town.Flow[..14]))
        {
            Assert.Contains("ID_MYROLE_FRAME/go_Message/loc_Tip: DeleteRoleTip" + NL, town.Run("click btn_delete", "frames 2", "screen"));
            town.Run("click go_Message/btn_Ok", "frames 5");
            Assert.True(Town.Sent(232, p => (string)p[1] == "knight"));

            // The deleted role's answer asks for the list again; the server lists the other role.
            town.Answer("reply 232 rc=0");
            // The list is asked for again only after the delete's answer, so this waits for the
            // second request 247.
            for (int i = 0; i < 100 && Town.Count(247) < 2; i++)
            {
                town.Run("frames 10");
            }
            string shown = town.Run("reply 247 0=2L 1=lancelot 2=2 3=1 4=20", "frames 250", "screen");
            Assert.Equal("dl_xr_b", Application.loadedLevelName);
            Assert.Contains("ID_MYROLE_FRAME/lb_Name: lancelot" + NL, shown);
            Assert.DoesNotContain("go_Message", shown);
            // Only the enter button enters the game.
            Assert.Equal(0, Town.Count(231));

            Assert.Contains("go_Message/loc_Tip: DeleteRoleNotAllowed" + NL, town.Run("click btn_delete", "frames 2", "screen"));
            Assert.DoesNotContain("go_Message", town.Run("click go_Message/btn_Ok", "frames 5", "screen"));
            // Still one delete request: the refused role's box only closes.
            Assert.Equal(1, Town.Count(232));
        }
    }

    [Fact]
    public void TheLastRoleDeletedLeadsToRoleCreationWhoseNewRoleEntersTheGameOnce()
    {
        using (var town = new Town(Town.Flow[..14]))
        {
            town.Run("click btn_delete", "frames 2", "click go_Message/btn_Ok", "frames 5");
            town.Answer("reply 232 rc=0");
            for (int i = 0; i < 100 && Town.Count(247) < 2; i++)
            {
                town.Run("frames 10");
            }
            // An empty role list leads to role creation, in scene dl_dt_a.
            Assert.Contains("ID_SELECT_ROLE_FRAME", town.Answer("reply 247", "frames 250", "screen"));
            Assert.Equal("dl_dt_a", Application.loadedLevelName);

            town.Answer("touch Role1", "frames 40", "reply 190 1=Lancelot", "frames 30", "type roleNameInput knight", "click btn_create", "frames 30",
                "reply 246 rc=1", "frames 30", "reply 247 0=1L 1=knight 2=1 3=0 4=1", "frames 30");
            // Exactly one enter request once the new role is listed; a second would count 2.
            Assert.Equal(1, Town.Count(231));
            // Town.Role supplies the role fields that the enter answer carries.
            town.Answer("reply 231 1=zhucheng 254=3 " + Town.Role, "frames 250");
            Assert.Equal("zhucheng", Application.loadedLevelName);
        }
    }

    [Fact]
    public void TheTutorialSpawnsTheLevel45HeroInItsGearAndShowsItsStoryThenItsMainFrameAndFirstGuideStep()
    {
        using (var town = new Town(LoginScreen))
        {
            // The tutorial starts from btn_New on the login screen, with no login at all.
            town.Run("click btn_New", "frames 250", "touch Role1", "frames 40", "type roleNameInput hero", "click btn_StartGuider", "frames 150");
            Assert.Equal("xsc_jx", Application.loadedLevelName);
            Assert.Equal(45, Hero.MyHero.Level);
            Assert.Equal("hero", Hero.MyHero.myRoleData.RoleName);
            Assert.Equal(new[] { 160113, 712001, 713001, 714001, 715001, 716001, 717001 },
                Hero.MyHero.myRoleData.Equipments.Take(7).Select(e => (int)e.baseItem.uid));
            Assert.Same(Hero.MyHero.heroObj, Hero.MyHero.m_Controller.gameObject);
            // The tutorial is played alone: no server is asked for anything.
            Assert.Empty(LocalServers.Received);

            string shown = town.Run("screen");
            Assert.Contains("UIStoryManager/storyFrame0/key: GuiderStory1" + NL, shown);
            Assert.DoesNotContain("ID_REALY_GUIDER_MAIN_FRAME", shown);
            // A tap ends the story line; the main frame comes back with the first step's hint.
            shown = town.Run("click UIStoryManager", "frames 5", "screen");
            Assert.DoesNotContain("storyFrame0", shown);
            Assert.Contains("ID_REALY_GUIDER_MAIN_FRAME/btn_Leaver" + NL, shown);
            Assert.DoesNotContain("ID_REALY_GUIDER_MAIN_FRAME/skill", shown);
            Assert.Contains("UIHintManager/loc_Hint: ClickGround" + NL, shown);

            shown = town.Run("click btn_Leaver", "frames 250", "screen");
            Assert.Equal("RealLogin", Application.loadedLevelName);
            Assert.False(Game.Instance.IsGuider);
            Assert.Contains("ID_LOGIN_FRAME" + NL, shown);
            Assert.DoesNotContain("ID_REALY_GUIDER_MAIN_FRAME", shown);
            Assert.DoesNotContain("ClickGround", shown);

            // Again with the second class: its preset gear and its class's skills.
            town.Run("click btn_New", "frames 250", "touch Role2", "frames 40", "type roleNameInput hero", "click btn_StartGuider", "frames 150");
            // The second class's item ids differ from the first's in one digit: 160113 becomes
            // 160213, and 712001 becomes 722001.
            Assert.Equal(new[] { 160213, 722001, 723001, 724001, 725001, 726001, 727001 },
                Hero.MyHero.myRoleData.Equipments.Take(7).Select(e => (int)e.baseItem.uid));
            Assert.Same(Hero.MyHero.heroObj, Hero.MyHero.m_Controller.gameObject);
            Assert.Equal(new[] { 20100, 20200 }, Hero.MyHero.myRoleData.PlayerSkill.Take(2).Select(k => k.m_nSkillID));
        }
    }

    [Fact]
    public void TheServersGuideMessageOpensTheGuideScreenAtItsPage()
    {
        using (var town = Town.Enter())
        {
            string shown = town.Run("event 66 254=0 245={0=33b,1=0b,2=1b}", "frames 10", "screen");
            Assert.Contains("ID_GUIDUI_FRAME/page1 []" + NL, shown);
            Assert.DoesNotContain("ID_GUIDUI_FRAME/page0", shown);
            // Another guide type is not this screen's.
            shown = town.Run("click ID_GUIDUI_FRAME/btn_Close", "frames 5", "event 66 254=0 245={0=33b,1=1b,2=2b}", "frames 10", "screen");
            Assert.DoesNotContain("ID_GUIDUI_FRAME", shown);
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME" + NL, shown);
        }
    }

    [Fact]
    public void TwoRenameCardsFromTheServerRenameTheRoleFromTheBagWhereAnEmptyOrFilteredNameIsRefused()
    {
        // Two cards of item 1801 in one stack. OneCardLeft is the same slot after one card was
        // used.
        const string Cards = "event 3 254=0 245={1=2b,2=1801,3=2,4=2,5=18001,6={},7={},8={},9=-1,10=0b,20=0b}";
        const string OneCardLeft = "event 3 254=0 245={1=1b,2=1801,3=-1,4=1,5=18001,6={},7={},8={},9=-1,10=0b,20=0b}";
        using (var town = Town.Enter())
        {
            string shown = town.Run(Cards, "frames 10", "click btn_Role", "frames 10", "screen");
            Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/icon [RenameCard]" + NL, shown);
            Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/label: 2" + NL, shown);
            Assert.Contains("ID_ROLE_FRAME/name_label: knight" + NL, shown);
            // A double tap on the card opens the rename frame.
            Assert.Contains("ID_UP_ROLE_NICKNAME_FRAME/btn_ok" + NL, town.Run("click slot0", "click slot0", "frames 5", "screen"));
            shown = town.Run("type m_UIInput Percival", "click btn_ok", "frames 10", "screen");
            Assert.Equal(1, Renames("Percival"));
            Assert.DoesNotContain("ID_UP_ROLE_NICKNAME_FRAME", shown);

            shown = town.Run("event 66 254=0 245={0=21b,1=1b,2=Percival}", OneCardLeft, "frames 30", "screen");
            Assert.Equal("Percival", Hero.MyHero.myRoleData.RoleName);
            Assert.Contains("ID_ROLE_FRAME/name_label: Percival" + NL, shown);
            Assert.Contains("FontEffect(Clone): ModilyPurposeSucceed" + NL, shown);
            // A stack of one shows an empty count label, not 1.
            Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/label: " + NL, shown);

            // The second card: an empty name stays on the client; one the server's filter refuses comes back as 3.
            shown = town.Run("click slot0", "click slot0", "frames 5", "click btn_ok", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): RoleNickNameIsNull" + NL, shown);
            Assert.Contains("ID_UP_ROLE_NICKNAME_FRAME/btn_ok" + NL, shown);
            // The empty name never left the client.
            Assert.Equal(0, Renames(""));
            town.Run("type m_UIInput Mordred", "click btn_ok", "frames 10");
            Assert.Equal(1, Renames("Mordred"));
            // This is the server's answer 3 for a filtered name. The role keeps the name it had,
            // Percival.
            shown = town.Run("event 66 254=0 245={0=21b,1=3b}", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): RoleNickNameIllegal" + NL, shown);
            Assert.Contains("ID_ROLE_FRAME/name_label: Percival" + NL, shown);
        }
    }

    [Fact]
    public void InTheTownTheInformationRequestsAndTheirAnswersPassTheSceneFilterButCombatSyncDoesNot()
    {
        // The filter is given the copy type; the town's is 0, a single dungeon's 1 (CopyType_Single).
        SCENETYPE town = (SCENETYPE)0, dungeon = (SCENETYPE)(int)CopyType.CopyType_Single;
        Assert.True(GlobalTools.Instance.CheckNeedToSend(town, OpCode.Raise_GetInformation, true));
        Assert.True(GlobalTools.Instance.CheckNeedToSend(town, OpCode.Raise_TopList, false));
        // 102: the move direction that a multiplayer copy syncs.
        Assert.False(GlobalTools.Instance.CheckNeedToSend(town, 102, true));
        Assert.False(GlobalTools.Instance.CheckNeedToSend(dungeon, OpCode.Raise_GetInformation, true));
        Assert.True(GlobalTools.Instance.CheckNeedToSend(dungeon, OpCode.Raise_Revive, true));
    }
}

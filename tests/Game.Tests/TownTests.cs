using System;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

/// <summary>
/// Entering the town through the start: a login with a role, the role screen's enter button, the
/// server's ENTER_GAME reply, the town's main frame; then its guild button and the guild list
/// given as the server's reply. The console answers the servers.
/// </summary>
[Collection("Engine")]
public class TownTests
{
    /// <summary>
    /// The role's data as ENTER_GAME carries it at key 3 (Hero.SetLoginData): a new level-1 role
    /// in no guild (74 = -1).
    /// </summary>
    const string Role = "3={0=1L,1=knight,2=1,3=0,4=1,5=0,6=0,7=0,8=0,9=0,10=0,11=0,14=0,15=0,16=0,17=0,18=0,19=0,22=0,23=0,24=0,25=0,26=0,27=0,28=0,29=0,30=0,31=0,32=0,33=0,34=0,"
        + "35={1=0,2=0,3=0,4=0,6=0,7=0},37={0=0,1=0,2=0,3=0,4=0,5=0,6=0},38={},40=0,41=0,43=0,45=0,50=0,51=0,59=0,74=-1,75=,76=0,77=0,81={},82={},83={},84=0}";

    [Fact]
    public void EnteringTheGameShowsTheTownAndItsGuildButtonShowsTheServersGuildList()
    {
        string home = Path.Combine(Path.GetTempPath(), "towntest-" + Guid.NewGuid().ToString("N"));
        EngineHost.Reset();
        LocalServers.Reset();
        // Frames of an earlier test's UI root, gone with its engine, stay subscribed to the hero's attributes.
        Hero.onAttrDataChanged = null;
        var settings = UnityPlayer.Program.ReadSettings(new[] { "--data=" + Path.Combine(home, "data"), "--persistent=" + Path.Combine(home, "persistent"), "--framems=2", "--autoanswer=false" });
        var output = new StringWriter();
        using (var player = new UnityPlayer.Player(settings, output))
        {
            player.Boot();
            string[] enter =
            {
                "frames 3", "click btn_Agreen", "frames 250", "click btn_AccountManger", "type passUserNameInput knight",
                "type passPassWordInput secret", "click btn_passOk", "frames 60", "reply 179 rc=0 0=uid 1=7 2=0b", "frames 100",
                "reply 248 rc=1", "frames 60", "reply 247 0=1L 1=knight 2=1 3=0 4=1", "frames 250",
                "click btn_st", "frames 60", "reply 231 1=zhucheng 254=3 " + Role, "frames 250", "screen",
            };
            foreach (string c in enter) player.Execute(c);
            Assert.Equal("zhucheng", Application.loadedLevelName);
            Assert.Contains("UIRoot(Clone)/ID_REALLY_CITY_MAIN_FRAME" + Environment.NewLine, output.ToString());
            // The hero is spawned as the room's actor 3 with the model of its class and sex.
            Assert.Equal(3, Hero.MyHero.m_nLocalPid);
            Assert.Equal("zj1001(Clone)", Hero.MyHero.heroObj.name);
            Assert.Same(Hero.MyHero.m_Controller, Hero.MyHero.heroObj.GetComponent<PlayerController>());
            Assert.Equal(3, Hero.MyHero.heroObj.GetComponent<RoleData>().nPlayerId);
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/lb_Name: knight", output.ToString());

            output.GetStringBuilder().Clear();
            foreach (string c in new[] { "click btn_Guild", "frames 60" }) player.Execute(c);
            lock (LocalServers.Received)
            {
                Assert.Contains(LocalServers.Received, r => r.opCode == OpCode.Raise_Guild_CustomOpCode
                    && Convert.ToByte(r.parameters[(byte)OpCustomParamCode.EventKey]) == (byte)Lite.Guild.GuildEventEnum.SeachGuildList);
            }
            foreach (string c in new[] { "reply 167 0=1b 1=2b 18={1={2=7,1=Knights,4=12,8=Arthur},2={2=9,1=Rangers,4=3,8=Robin}}", "frames 60", "screen" })
                player.Execute(c);
        }
        Game.Instance.GoLogin(false);
        PlatAccountPeer.Instance.DisconnectAll();
        string screen = output.ToString();
        Assert.Contains("ID_GUILD_LIST_FRAME/item0/lab_UnionName: Knights", screen);
        Assert.Contains("ID_GUILD_LIST_FRAME/item1/lab_ChairmanName: Robin", screen);
        Assert.DoesNotContain("ID_GUILD_LIST_FRAME/item2/", screen);
    }
}

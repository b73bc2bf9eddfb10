using System;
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
    [Fact]
    public void EnteringTheGameShowsTheTownAndItsGuildButtonShowsTheServersGuildList()
    {
        string screen;
        using (var town = new Town())
        {
            string shown = town.Run(Town.Flow);
            shown += town.Run("screen");
            Assert.Equal("zhucheng", Application.loadedLevelName);
            Assert.Contains("UIRoot(Clone)/ID_REALLY_CITY_MAIN_FRAME" + Environment.NewLine, shown);
            // The hero is spawned as the room's actor 3 with the model of its class and sex.
            Assert.Equal(3, Hero.MyHero.m_nLocalPid);
            Assert.Equal("zj1001(Clone)", Hero.MyHero.heroObj.name);
            Assert.Same(Hero.MyHero.m_Controller, Hero.MyHero.heroObj.GetComponent<PlayerController>());
            Assert.Equal(3, Hero.MyHero.heroObj.GetComponent<RoleData>().nPlayerId);
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/lb_Name: knight", shown);

            town.Run("click btn_Guild", "frames 60");
            Assert.True(Town.Sent(OpCode.Raise_Guild_CustomOpCode, p => Convert.ToByte(p[(byte)OpCustomParamCode.EventKey]) == (byte)Lite.Guild.GuildEventEnum.SeachGuildList));
            screen = town.Run("reply 167 0=1b 1=2b 18={1={2=7,1=Knights,4=12,8=Arthur},2={2=9,1=Rangers,4=3,8=Robin}}", "frames 60", "screen");
        }
        Assert.Contains("ID_GUILD_LIST_FRAME/item0/lab_UnionName: Knights", screen);
        Assert.Contains("ID_GUILD_LIST_FRAME/item1/lab_ChairmanName: Robin", screen);
        Assert.DoesNotContain("ID_GUILD_LIST_FRAME/item2/", screen);
    }
}

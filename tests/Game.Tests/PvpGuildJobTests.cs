using System;
using System.Collections.Generic;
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
        return "reply " + OpCode.Raise_Guild_CustomOpCode + " 1=" + (byte)ev + "b 0=1b " + data;
    }

    static bool SentGuild(GuildEventEnum ev, Func<Dictionary<byte, object>, bool> match = null)
    {
        return Town.Sent(OpCode.Raise_Guild_CustomOpCode, p => Convert.ToByte(p[(byte)OpCustomParamCode.EventKey]) == (byte)ev && (match == null || match(p)));
    }

    const string Members = "19={1={15=1L,32=1L,33=knight,34=1,14=2b,36=true},2={15=2L,32=5L,33=Gawain,34=9,14=0b,36=true}}";

    [Fact]
    public void Job37FoundingAGuildOpensItsMembersAndTheChairmanPromotesAMemberAndEditsTheNotice()
    {
        string screen;
        using (var town = Town.Enter())
        {
            town.Run("click btn_Guild", "frames 30", GuildReply(GuildEventEnum.SeachGuildList, "18={1={2=7,1=Knights,4=12,8=Arthur}}"), "frames 30",
                "click btn_CreateUnion", "frames 5", "click ID_CREATE_GUILD_FRAME/btn_OK", "frames 20");
            Assert.Contains("FontEffect(Clone): InputUnionName", town.Run("screen"));
            Assert.False(SentGuild(GuildEventEnum.CreateGuild));

            town.Run("type in_UnionName Camelot", "click ID_CREATE_GUILD_FRAME/btn_OK", "frames 20");
            Assert.True(SentGuild(GuildEventEnum.CreateGuild, p => (string)p[(byte)OpCustomParamCode.Name] == "Camelot"));
            town.Run(GuildReply(GuildEventEnum.CreateGuild, "18={1={2=12,1=Camelot,4=2,8=knight,13=Welcome}}"), "frames 20");
            Assert.True(SentGuild(GuildEventEnum.GetGuildMemberList, p => (int)p[(byte)OpCustomParamCode.GuildID] == 12));
            town.Run(GuildReply(GuildEventEnum.GetGuildMemberList, Members), "frames 20",
                "click item(Clone)/my#2", "click btn_Promotion", "frames 10");
            Assert.True(SentGuild(GuildEventEnum.Promotion, p => (long)p[(byte)OpCustomParamCode.RoleID] == 5L));

            town.Run("click btn_ModifyPurpose", "frames 3", "type in_Purpose Quest", "click ID_UP_GUILD_PURPOSE_FRAME/btn_OK", "frames 10");
            Assert.True(SentGuild(GuildEventEnum.ModifyGuildAnnouncement, p => (string)p[(byte)OpCustomParamCode.Purpose] == "Quest"));
            screen = town.Run(GuildReply(GuildEventEnum.ModifyGuildAnnouncement, "13=Quest"), "frames 10", "screen");
        }
        Assert.Contains("ID_GUILD_MEMBER_LIST_FRAME/lab_name: Camelot", screen);
        Assert.Contains("ID_GUILD_MEMBER_LIST_FRAME/rows/item(Clone)/lab_RoleNale: Gawain", screen);
        Assert.Contains("ID_GUILD_MEMBER_LIST_FRAME/lab_Remake: Quest", screen);
        Assert.DoesNotContain("ID_GUILD_LIST_FRAME", screen);
    }
}

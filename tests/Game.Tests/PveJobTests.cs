using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The PvE jobs from the town (group F of the README): the dungeon door, the copy list and its
/// detail, entering a copy through the server's ENTER_SINGLE_COPY answer; the console answers the
/// servers.
/// </summary>
[Collection("Engine")]
public class PveJobTests
{
    /// <summary>The README's town flow with a role of 20 stamina (key 8 of the role's data).</summary>
    static readonly string[] StaminaFlow = Town.Flow.Select(l => l.Replace(Town.Role, Town.Role.Replace(",8=0,", ",8=20,"))).ToArray();

    /// <summary>The town's dungeon door, then the server's copy states (none kept yet): the copy list.</summary>
    static readonly string[] CopyList = { "touch FubenDoor_NORMAL", "frames 30", "reply 197 1={} 2=0", "frames 30" };

    /// <summary>The first copy's tile, its detail's enter button and the confirm box.</summary>
    static readonly string[] EnterFirstCopy = { "click elem0/btn_enter", "frames 10", "click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 10" };

    public PveJobTests()
    {
        // A town of an earlier test left its way back to login behind (the scene load pending, the
        // dropped link's event queued), and the kept prefabs (the network loop) went with its engine.
        GameSceneManager.s_LoadScene = false;
        MultiplayManager.Instance.ClearEvent();
        PrefabManager.m_int = false;
    }

    static bool SentEnter(int copyId)
    {
        return Town.Sent((byte)E_OP_TYPE.ENTER_SINGLE_COPY, p => (int)p[(byte)INTO_MATCH_ROOM.IMR_COPY_ID] == copyId);
    }

    [Fact]
    public void TheDungeonDoorOpensTheCopyListAndTheConfirmedCopyLoadsItsSceneWithTheDungeonFrame()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run("touch FubenDoor_NORMAL", "frames 30");
            Assert.True(Town.Sent((byte)E_OP_TYPE.GET_COPYINFO));
            string list = town.Run("reply 197 1={} 2=0", "frames 30", "screen");
            Assert.Contains("ID_NEW_FUBEN_FRAME/elem0/lb_CopyName: Copy2201", list);
            Assert.Contains("ID_NEW_FUBEN_FRAME/elem1/lb_CopyName: Copy2202", list);

            string confirm = town.Run(EnterFirstCopy.Concat(new[] { "screen" }).ToArray());
            Assert.Contains("ID_NEW_FUBEN_FRAME_ELEM/lb_title: Copy2201", confirm);
            Assert.Contains("MessageBox/loc_Text: OnEnterCopyTip", confirm);
            Assert.False(SentEnter(2201));

            town.Run("click MessageBox/btn_Ok", "frames 10");
            Assert.True(SentEnter(2201));
            string copy = town.Run("reply 224 1=fuben2201 2=2201", "frames 300", "screen");
            Assert.Equal("fuben2201", Application.loadedLevelName);
            Assert.Equal(2201, CopyManager.MyCopyManager.m_nCurrentCopyID);
            Assert.Contains("UIRoot(Clone)/ID_REALLY_FUBEN_MAIN_FRAME" + Environment.NewLine, copy);
            Assert.DoesNotContain("ID_REALLY_CITY_MAIN_FRAME", copy);
        }
    }

    /// <summary>
    /// The entry checks: the town's role has no stamina for the copy's 5, and the second copy asks
    /// for level 5; neither reaches the server. The detail's reward button shows the copy's gift.
    /// </summary>
    [Fact]
    public void ACopyIsNotEnteredWithoutStaminaOrBelowItsLevel()
    {
        using (var town = new Town(Town.Flow))
        {
            town.Run(CopyList);
            string gift = town.Run("click elem0/btn_enter", "frames 10", "click Reward", "frames 10", "screen");
            Assert.Contains("ID_COPY_GIFT_FRAME/slot0/icon [item22001]", gift);

            string noStamina = town.Run("click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): NotEnoughGP", noStamina);
            Assert.DoesNotContain("OnEnterCopyTip", noStamina);

            string lowLevel = town.Run("click elem1/btn_enter", "frames 10", "click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 30", "screen");
            Assert.Contains("ID_NEW_FUBEN_FRAME_ELEM/lb_title: Copy2202", lowLevel);
            Assert.Contains("FontEffect(Clone): CopyLevelLow", lowLevel);
            Assert.False(Town.Sent((byte)E_OP_TYPE.ENTER_SINGLE_COPY));
        }
    }
}

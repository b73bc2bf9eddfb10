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

    /// <summary>The town flow with 20 stamina and 50 gems (key 7).</summary>
    static readonly string[] RichFlow = StaminaFlow.Select(l => l.Replace(",7=0,", ",7=50,")).ToArray();

    /// <summary>Copy 2201 cleared (grade A, three stars, its reward taken) and entered as often as given, with the entries bought.</summary>
    static string[] ClearedList(int entered, int bought)
    {
        return new[] { "touch FubenDoor_NORMAL", "frames 30", "reply 197 1={1={0=2201,1=[3,-1,-1],2=3,3=" + entered + ",4=[2,0,0],5=" + bought + "}} 2=0",
            "frames 30", "click elem0/btn_enter", "frames 10" };
    }

    /// <summary>The town's dungeon door, then the server's copy states (none kept yet): the copy list.</summary>
    static readonly string[] CopyList = { "touch FubenDoor_NORMAL", "frames 30", "reply 197 1={} 2=0", "frames 30" };

    /// <summary>The first copy's tile, its detail's enter button and the confirm box.</summary>
    static readonly string[] EnterFirstCopy = { "click elem0/btn_enter", "frames 10", "click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 10" };

    /// <summary>The town flow with a hero of level 20 (key 4), who may enter team copies.</summary>
    static readonly string[] Level20Flow = Town.Flow.Select(l => l.Replace(Town.Role, Town.Role.Replace(",4=1,", ",4=20,"))).ToArray();

    /// <summary>The team door's list, its create button and the server's answers: the team made, the hero in it as its leader.</summary>
    static readonly string[] CreateTeam = { "touch FubenDoor_MUTI_MAN", "frames 30", "click btn2", "frames 30", "event 42 254=0 245={0=true,1=2204}", "frames 20",
        "event 23 254=0 245={6=1L,1=2204,7={1={0=1L,1=knight,2=0,3=20,4=1}}}", "frames 20" };

    /// <summary>The server's copy states of the login (none kept: the tower's copy is known), the tower button and the server's overview (highest floor 1 or 0), the first chapter and its floors.</summary>
    static string[] TowerFloors(int highest)
    {
        return new[] { "reply 197 1={} 2=0", "frames 10", "click btn_Tower", "frames 10", "reply 174 1={0=" + highest + ",1=255}", "frames 10", "click 1_elem", "frames 10",
            "reply 174 1={0=" + highest + ",1=2,2={0=0,1=0,2=3b,3=0b,4=0b}}", "frames 10" };
    }

    /// <summary>The trial button and the server's trial state (no trial running, unranked, no skip).</summary>
    static readonly string[] Trial = { "click btn_Trial", "frames 10", "reply 191 1={1=-1,3=0,7=0,8=0,9=0,10=0,12=0,13=0,14=0,15={0=100},2={0={5=-1,6=0,11=-1}}}", "frames 10" };

    /// <summary>The data of the last information request (Raise_GetInformation) of this type.</summary>
    static ExitGames.Client.Photon.Hashtable Information(InformationType type)
    {
        return RaisedAll(240).FirstOrDefault(d => (byte)d[OpParam.Information_Type] == (byte)type);
    }

    /// <summary>The copy list, the tile of the copy, its enter button, the confirm box and the server's answer.</summary>
    static string[] Enter(int tile, int copyId)
    {
        return CopyList.Concat(new[] { "click elem" + tile + "/btn_enter", "frames 10", "click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 10",
            "click MessageBox/btn_Ok", "frames 10", "reply 224 1=fuben" + copyId + " 2=" + copyId, "frames 200" }).ToArray();
    }

    /// <summary>The data of the events raised to the server with this code, the last first.</summary>
    static ExitGames.Client.Photon.Hashtable[] RaisedAll(byte code)
    {
        lock (ExitGames.Client.Photon.LocalServers.Received)
        {
            return ExitGames.Client.Photon.LocalServers.Received.Where(x => x.opCode == 253 && (byte)x.parameters[244] == code)
                .Select(x => (ExitGames.Client.Photon.Hashtable)x.parameters[245]).Reverse().ToArray();
        }
    }

    static ExitGames.Client.Photon.Hashtable Raised(byte code)
    {
        return RaisedAll(code).FirstOrDefault();
    }

    static int[] MonsterHealth()
    {
        return RegionManager.Instance.m_AllMonster.Values.Select(m => (int)m.m_hl.health).ToArray();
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
            // VIP 0 may still buy stamina (5 a day): the offer to buy it.
            Assert.Contains("MessageBox/loc_Text: BuyGPTip", noStamina);
            Assert.DoesNotContain("OnEnterCopyTip", noStamina);

            string lowLevel = town.Run("click elem1/btn_enter", "frames 10", "click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 30", "screen");
            Assert.Contains("ID_NEW_FUBEN_FRAME_ELEM/lb_title: Copy2202", lowLevel);
            Assert.Contains("FontEffect(Clone): CopyLevelLow", lowLevel);
            Assert.False(Town.Sent((byte)E_OP_TYPE.ENTER_SINGLE_COPY));

            // At level 5 with stamina the second copy is entered and loads its monsters (SceneMonsterConfig 2202).
            town.Run("click MessageBox/btn_Cancel", "event 199 254=0 245={213=5b,214=0,215=5}", "event 199 254=0 245={213=21b,214=0,215=20}", "frames 10",
                "click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 10", "click MessageBox/btn_Ok", "frames 10");
            Assert.True(SentEnter(2202));
            town.Run("reply 224 1=fuben2201 2=2202", "frames 200");
            Assert.Equal(2202, CopyManager.MyCopyManager.m_nCurrentCopyID);
            Assert.Equal(new[] { 40, 40 }, MonsterHealth());
        }
    }

    /// <summary>
    /// In the copy: a touch on a monster sends the hero at it and its attacks bring both monsters'
    /// health down; with the first skill button's skill they die (the kill messages carry the drop
    /// table's id), the server's drop lies at the hero's feet and is
    /// picked up, the copy ends with its grade sent and the success banner, and the hero leaves
    /// for the town; there the copy shows its grade and the server's answer to the reward's claim
    /// marks it taken.
    /// </summary>
    [Fact]
    public void FightingTheCopysMonstersEndsItWithItsGradeAndTheClearanceRewardIsClaimedInTheTown()
    {
        using (var town = new Town(StaminaFlow))
        {
            // The server's current mission: kill the two monsters 2201 of this copy.
            town.Run("reply 196 1={0=1,1=0}", "frames 10");
            town.Run(Enter(0, 2201));
            Assert.Equal(new[] { 40, 40 }, MonsterHealth());
            town.Run("touch Monster2201(Clone)", "frames 30");
            int[] hit = MonsterHealth();
            Assert.True(hit.Length == 2 && hit.All(h => h > 0 && h < 40), string.Join(",", hit));
            town.Run("click skill0", "frames 30");
            Assert.Equal(2, CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum);
            Assert.Equal(2201, (int)Raised(233)[(byte)OpParam.Material_Refresh_Material_dropid]);
            // A copy played alone asks the server for each kill's drop (134).
            Assert.Equal(2201, (int)Raised(OpCode.Raise_DropItem)[(byte)OpParam.DropItem_Dropid]);
            Assert.Equal(1, Convert.ToInt32(Raised(OpCode.Raise_TaskSubmit)[OpParam.TaskSubmit_missionstatus]));

            town.Run("event 198 254=0 245={205={1={206=1,207=22001}},208=0,209=0,210=[0f,3f,0f]}", "frames 20");
            Assert.Empty(DropItemInfo.s_DropItemSets);
            // The pick-up goes to the server (135: an item, the drop's id).
            Assert.Contains(RaisedAll(OpCode.Raise_GetDropItem), d => (byte)d[(byte)OpParam.GetDropItem_type] == 248 && (int)d[(byte)OpParam.GetDropItem_itemidx] == 1);
            string end = town.Run("frames 130", "screen");
            Assert.Contains("UIRoot(Clone)/UICopySuccess: CopySuccess", end);
            var status = Raised(165);
            Assert.Equal(2201, (int)status[(byte)OpParam.CopyUpdateStatus_copyid]);
            Assert.Equal(0, (int)status[(byte)OpParam.CopyUpdateStatus_difficult]);
            // The grade (0 D … 4 S) of the clear, kept as the copy's normal grade.
            int grade = Hero.MyHero.myRoleData.m_SingleCopyStatus[2201].m_nCopyLevel[0];
            Assert.InRange(grade, 0, 4);
            Assert.Equal(grade, (int)status[(byte)OpParam.CopyUpdateStatus_star]);

            town.Run("frames 150");
            Assert.True(Town.Sent((byte)E_OP_TYPE.ENTER_GAME, p => (string)p[(byte)INTO_MATCH_ROOM.IMR_SCENENAME] == "zhucheng"));
            town.Run("reply 231 1=zhucheng", "frames 300", "touch FubenDoor_NORMAL", "frames 30");
            string list = town.Run("reply 197 1={1={0=2201,1=[3,-1,-1],2=3,3=1,4=[1,0,0],5=0}} 2=0", "frames 30", "click elem0/btn_enter", "frames 10", "screen");
            Assert.Equal("zhucheng", Application.loadedLevelName);
            Assert.Contains("ID_NEW_FUBEN_FRAME/elem0/star2 [activity_14]", list);
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/task/taskLable: KillMonsters(2/2)", list);
            Assert.Contains("ID_NEW_FUBEN_FRAME_ELEM/sp_pj [A]", list);

            // The claim (Raise_GetInformation) is one of the requests CheckNeedToSend lets out of
            // copies only; the server's answer marks the reward taken.
            town.Run("click btn_get", "frames 30");
            string claimed = town.Run("event 66 254=0 245={0=30b,1=2201,2=0,3=2}", "frames 10", "screen");
            Assert.Contains("ID_NEW_FUBEN_FRAME_ELEM/lb_btnTitle: Obtained", claimed);
        }
    }

    /// <summary>
    /// A copy whose scene leaves the end manager's camera turn point unassigned ends all the same:
    /// the slow motion runs and passes, the success banner shows and the hero leaves for the town.
    /// </summary>
    [Fact]
    public void ACopyWithoutTheCamerasTurnPointStillEndsWithItsSuccessBanner()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run(Enter(0, 2201));
            GameObject.Find("GameEndMgr").GetComponent<GameEnd>().m_CameraChange = null;
            town.Run("touch Monster2201(Clone)", "frames 30", "click skill0", "frames 30");
            Assert.Equal(2, CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum);

            string end = town.Run("frames 130", "screen");
            Assert.Equal(1.0f, Time.timeScale);
            Assert.Contains("UIRoot(Clone)/UICopySuccess: CopySuccess", end);
            town.Run("frames 150");
            Assert.True(Town.Sent((byte)E_OP_TYPE.ENTER_GAME, p => (string)p[(byte)INTO_MATCH_ROOM.IMR_SCENENAME] == "zhucheng"));
        }
    }

    /// <summary>
    /// The server's drop with two gold drops beside the item (key 211: 10 gold, then 100): the
    /// item table's 10-gold item has no drop model in the drop item table and is not dropped, as an
    /// item without one is not; the 100-gold drop after it still lands and is picked up.
    /// </summary>
    [Fact]
    public void GoldWithoutADropModelIsNotDroppedAndTheGoldAfterItStillIs()
    {
        using (var town = new Town(StaminaFlow))
        {
            itemconfig.dic[29001] = new itemconfig { uid = 29001, name = "Gold10", type = (int)ItemType.ItemType_DropGold, itemprice = 10, dropPrefab = 2999 };
            itemconfig.dic[29002] = new itemconfig { uid = 29002, name = "Gold100", type = (int)ItemType.ItemType_DropGold, itemprice = 100, dropPrefab = 2201 };
            CSVHelper.CsvHelper.onCSVLoaded("itemconfig");
            town.Run(Enter(0, 2201));
            town.Run("touch Monster2201(Clone)", "frames 30", "click skill0", "frames 30");
            town.Run("event 198 254=0 245={205={1={206=1,207=22001}},208=0,209=0,210=[0f,3f,0f],211={1={206=7,207=10},2={206=8,207=100}}}", "frames 20");
            Assert.Contains(RaisedAll(OpCode.Raise_GetDropItem), d => (byte)d[(byte)OpParam.GetDropItem_type] == 248 && (int)d[(byte)OpParam.GetDropItem_itemidx] == 1);
            Assert.Contains(RaisedAll(OpCode.Raise_GetDropItem), d => (byte)d[(byte)OpParam.GetDropItem_type] == 250 && (int)d[(byte)OpParam.GetDropItem_itemidx] == 8);
        }
    }

    /// <summary>
    /// Copy 2203's monster kills the hero: the death screen offers the free revive only after its
    /// countdown, refuses the paid one without the gems, and the free one brings the hero back at
    /// full health where the copy begins.
    /// </summary>
    [Fact]
    public void ADeadHeroRevivesFreeOnlyAfterTheCountdownAndNotForGemsHeDoesNotHave()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run(Enter(2, 2203));
            string dead = town.Run("touch Monster2201(Clone)", "frames 100", "screen");
            Assert.Equal(0, Hero.MyHero.HP);
            Assert.Contains("ID_FUBEN_DEAD_FRAME/btns_go/btn_GemRelive/go_cost/lb_Gem: 10", dead);

            town.Run("click btn_FreeRelive", "frames 10");
            Assert.Equal(0, Hero.MyHero.HP);
            string noGems = town.Run("click btn_GemRelive", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): NotEnoughGem", noGems);
            Assert.Equal(0, Hero.MyHero.HP);
            Assert.Null(Raised(OpCode.Raise_Revive));

            // With gems the paid revive asks the server (192) and waits; its answer (event 41) brings
            // the hero back by the monster, shielded by the revive's buff 401 while it strikes on.
            town.Run("event 199 254=0 245={213=3b,214=0,215=50}", "frames 5", "click btn_GemRelive", "frames 10");
            Assert.NotNull(Raised(OpCode.Raise_Revive));
            Assert.Equal(0, Hero.MyHero.HP);
            town.Run("event 41 254=0 245={0=true,1=1b}", "frames 60");
            Assert.InRange(Hero.MyHero.HP, Hero.MyHero.MaxHP - 60, Hero.MyHero.MaxHP);

            string back = town.Run("frames 450", "click btn_FreeRelive", "frames 10", "screen");
            Assert.Equal(Hero.MyHero.MaxHP, Hero.MyHero.HP);
            Assert.DoesNotContain("ID_FUBEN_DEAD_FRAME", back);
            Assert.Equal(Vector3.zero, Hero.MyHero.heroObj.transform.position);
        }
    }

    /// <summary>
    /// The other death screen, DeadFrame, shown over copy 2203 when its monster has killed the hero:
    /// it counts down the copy's revive time before it leaves the copy, so the hero stays in the
    /// copy with the screen open and may still be revived.
    /// </summary>
    [Fact]
    public void DeadFrameCountsDownTheReviveTimeBeforeItLeavesTheCopy()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run(Enter(2, 2203));
            town.Run("touch Monster2201(Clone)", "frames 100");
            Assert.Equal(0, Hero.MyHero.HP);
            int enters = Town.Count((byte)E_OP_TYPE.ENTER_GAME);

            GameObject go = new GameObject("DeadFrame");
            DeadFrame frame = go.AddComponent<DeadFrame>();
            EngineHost.FillPlaceholders(go);
            frame.Show();
            town.Run("frames 30");
            Assert.True(frame.bActive);
            Assert.Equal(2203, CopyManager.MyCopyManager.m_nCurrentCopyID);
            Assert.Equal(enters, Town.Count((byte)E_OP_TYPE.ENTER_GAME));
        }
    }

    /// <summary>
    /// A cleared copy is swept from its detail once the hero's story has gone far enough (the
    /// server's mission): one run, whose loot the server's answer lists; a copy entered as often as
    /// a day allows sells one more entry for gems, which the server's answer adds.
    /// </summary>
    [Fact]
    public void AClearedCopyIsSweptAndItsSpentEntriesAreBoughtBackForGems()
    {
        using (var town = new Town(RichFlow))
        {
            town.Run("reply 196 1={0=2200,1=0}", "frames 10");
            town.Run(ClearedList(1, 0));
            string sweep = town.Run("click btn_Raids", "frames 10", "screen");
            Assert.Contains("ID_FUBEN_DETIAL_FRAME/loc_Title: Copy2201", sweep);
            town.Run("click num1", "frames 2", "click btn_Saodang", "frames 100");
            Assert.Equal(0, CopyManager.MyCopyManager.m_nCleanoutTime);
            Assert.NotNull(Raised(166));
            string loot = town.Run("event 17 254=0 245={0=120,1=50,2=0,3=0,4={0=22001,1=2},5={},6={},7=2201}", "frames 10", "screen");
            Assert.Contains("ID_FUBEN_DETIAL_FRAME/detial/rows/0_row(Clone)/obtianRoot/lb_Obtain: [f2e7a4]Item22001  +2[-]", loot);
            Assert.Contains("ID_FUBEN_DETIAL_FRAME/btn_Saodang", loot);

            town.Run(ClearedList(3, 0));
            string offer = town.Run("click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 10", "screen");
            Assert.Contains("MessageBox/loc_Text: OnBuyTimeTip", offer);
            town.Run("click MessageBox/btn_Ok", "frames 30");
            Assert.Contains(RaisedAll(136), d => (byte)d[(byte)OpParam.UseItem_type] == 41 && (int)d[(byte)OpParam.UseItem_param] == 2201);
            string bought = town.Run("event 54 254=0 245={224=1b,225=2201,226=1,227=2}", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): BuyCopyTime", bought);
            Assert.Equal(1, Hero.MyHero.myRoleData.m_SingleCopyStatus[2201].m_nLeftTime);
        }
    }

    /// <summary>
    /// The hero copies' entries that the town asks for (GET_HERO_COPYINFO): an empty group entry
    /// in the reply leaves the groups after it read, so the elite copy 2023 that the server names
    /// as used up is closed and its group's reset count kept.
    /// </summary>
    [Fact]
    public void AnEmptyGroupInTheHeroCopyEntriesLeavesTheNextGroupsEliteCopyClosed()
    {
        using (var town = Town.Enter())
        {
            town.Answer("reply 184 1={1={},2={0=3,1=1,2=2023}}", "frames 10");
            Assert.False(Hero.MyHero.myRoleData.m_SingleCopyStatus[2023].m_bActive);
            Assert.Equal(3, CopyManager.MyCopyManager.m_ResetEliteTime[1]);
        }
    }

    /// <summary>
    /// The sweep and entry checks: no sweep before the story allows it, no quick sweep without the
    /// gems for the queued runs, no bought entry without the gems, and no entry at all once the
    /// day's entries and buys are spent.
    /// </summary>
    [Fact]
    public void SweepsAndEntriesAreRefusedWithoutTheStoryTheGemsOrEntriesLeft()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run(ClearedList(1, 0));
            Assert.Contains("FontEffect(Clone): CleanoutFail", town.Run("click btn_Raids", "frames 30", "screen"));
            town.Run("reply 196 1={0=2200,1=0}", "frames 10", "click btn_Raids", "frames 10", "click num1", "frames 2", "click btn_Saodang", "frames 2");
            Assert.Contains("FontEffect(Clone): NotEnoughGem", town.Run("click btn_ImmStop", "frames 30", "screen"));
            town.Run("click ID_FUBEN_DETIAL_FRAME/btn_CancelSaodang", "frames 2");

            town.Run(ClearedList(3, 0));
            town.Run("click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 10", "click MessageBox/btn_Ok", "frames 60");
            Assert.Empty(RaisedAll(136));

            town.Run(ClearedList(3, 1));
            string spent = town.Run("click ID_NEW_FUBEN_FRAME_ELEM/btn_Enter", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): EnterCopyTimenull", spent);
            Assert.DoesNotContain("OnBuyTimeTip", spent);
            Assert.False(Town.Sent((byte)E_OP_TYPE.ENTER_SINGLE_COPY));
        }
    }

    /// <summary>
    /// The team door's list signs the hero up for matching (the wait shown until he stops) and
    /// makes a team; a friend is invited, a second player joins by the server's event, and the
    /// leader starts the copy short of three after the confirm box: the server's answer to
    /// ENTER_MUTI_COPY loads the team copy.
    /// </summary>
    [Fact]
    public void ATeamIsMadeJoinedAndStartedIntoTheTeamCopy()
    {
        using (var town = new Town(Level20Flow))
        {
            string list = town.Run("touch FubenDoor_MUTI_MAN", "frames 30", "click btn1", "frames 10", "event 40 254=0 245={0=true,1=2204}", "frames 30", "screen");
            Assert.Contains("ID_FUBEN_FRAME/copies/rows/0_copy(Clone)/lb_Name: Copy2204", list);
            Assert.Equal(2204, (int)Raised(168)[(byte)OpParam.MatchSingUp_copyid]);
            Assert.Contains("ID_FUBEN_FRAME/btn1/text: btn_Stop", list);
            town.Run("click btn1", "frames 10");
            Assert.Equal(2204, (int)Raised(180)[(byte)OpParam.MatchCancelSingUP_copyid]);

            town.Run(CreateTeam.Skip(2).ToArray());
            Assert.Equal(2204, (int)Raised(173)[(byte)OpParam.MatchCreateTeam_copyid]);
            town.Run("reply 199 1={1={0=3L,1=Lancelot,2=20,3=1,5=0,6=1}}", "frames 20", "click 0_friend(Clone)/infor_go/btn_invite", "frames 10");
            Assert.Equal("Lancelot", (string)Raised(172)[(byte)OpParam.MatchAskInto_Targe]);
            string team = town.Run("event 22 254=0 245={1=2L,2=Robin,3=0,4=20,5=2}", "frames 20", "screen");
            Assert.Contains("ID_CREATE_FUBEN_FRAME/member0/name: knight", team);
            Assert.Contains("ID_CREATE_FUBEN_FRAME/member1/name: Robin", team);

            Assert.Contains("MessageBox/loc_Text: EnterMultiCopyTip", town.Run("click btn_start", "frames 10", "screen"));
            town.Run("click MessageBox/btn_Ok", "frames 30");
            Assert.True(Town.Sent((byte)E_OP_TYPE.ENTER_MUTI_COPY, p => (int)p[(byte)INTO_MATCH_ROOM.IMR_COPY_ID] == 2204));
            string copy = town.Run("reply 194 1=fuben2204 2=2204", "frames 300", "screen");
            Assert.Equal("fuben2204", Application.loadedLevelName);
            Assert.Contains("ID_REALLY_FUBEN_MAIN_FRAME/skill0", copy);
        }
    }

    /// <summary>
    /// Team copies are closed below their level, a friend under level 15 is not invited, and the
    /// server's refusal of an invitation is shown.
    /// </summary>
    [Fact]
    public void TeamsAreRefusedBelowTheLevelAndInvitationsToLowOrRefusingFriends()
    {
        using (var town = Town.Enter())
        {
            Assert.Contains("FontEffect(Clone): CantGoInto", town.Run("touch FubenDoor_MUTI_MAN", "frames 30", "screen"));
        }
        using (var town = new Town(Level20Flow))
        {
            town.Run(CreateTeam);
            string low = town.Run("reply 199 1={1={0=4L,1=Percy,2=10,3=1,5=0,6=2}}", "frames 20", "click 0_friend(Clone)/infor_go/btn_invite", "frames 10", "screen");
            Assert.Contains("FontEffect(Clone): InviteFailcosLevel", low);
            Assert.Empty(RaisedAll(172));
            Assert.Contains("FontEffect(Clone): TargetRefuse", town.Run("event 21 254=0 245={5=false,6=7b}", "frames 10", "screen"));
        }
    }

    /// <summary>
    /// The town's activity buttons: the tower's overview opens its chapters, a chapter its floors and
    /// a floor, once the server lets it, its copy; the trial's state opens the trial and its start,
    /// answered, its copy; the random activity draws its copy and enters it.
    /// </summary>
    [Fact]
    public void TheTowerTheTrialAndTheRandomCopyAreEnteredFromTheirTownButtons()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run(TowerFloors(1).Take(6).ToArray());
            Assert.True(Town.Sent((byte)E_OP_TYPE.GET_TOWERINFO, p => (byte)p[0] == 255));
            string floors = town.Run(TowerFloors(1).Skip(6).Concat(new[] { "screen" }).ToArray());
            Assert.True(Town.Sent((byte)E_OP_TYPE.GET_TOWERINFO, p => (byte)p[0] == 0));
            Assert.Contains("ID_AION_FRAME/floors/rows/1_floor(Clone)/lb_Name: TowerFloor2", floors);
            town.Run("click 0_floor(Clone)", "frames 10");
            Assert.NotNull(Information(InformationType.TowerClearance));
            town.Run("event 66 254=0 245={0=4b,1=0b}", "frames 10");
            Assert.True(SentEnter(2206));

            Assert.Contains("ID_CHALLENGE_FRAME/btn_Start", town.Run(Trial.Concat(new[] { "screen" }).ToArray()));
            town.Run("click btn_Start", "frames 10");
            Assert.Equal(0, (int)Raised(142)[OpParam.ShiLian_shilianid]);
            town.Run("event 36 254=0 245={1=1b,0=false,11=0,2=0,10=5,3=Robin,4=30}", "frames 10");
            Assert.True(SentEnter(2207));

            town.Run("event 61 254=0 245={0={2205=0b},1=0b,2=-1}", "frames 10", "click btn_RandomCopy", "frames 10", "click btn_Get", "frames 10");
            Assert.Equal(2205, (int)Raised(237)[OpParam.Actieve_Copy_Copyid]);
            town.Run("click btn_Get", "frames 10", "click MessageBox/btn_Ok", "frames 10", "reply 224 1=fuben2205 2=2205", "frames 200");
            Assert.Equal("fuben2205", Application.loadedLevelName);
            Assert.Equal(new[] { 40, 40 }, MonsterHealth());
        }
    }

    /// <summary>
    /// A floor above the highest reached stays closed, the trial skips nothing without a skip and
    /// tells a finished trial, and a random activity done today does not open.
    /// </summary>
    [Fact]
    public void TheTowerTheTrialAndTheRandomCopyRefuseWhatTheirRulesDoNotAllow()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run(TowerFloors(0));
            Assert.Contains("FontEffect(Clone): FloorNotReach", town.Run("click 1_floor(Clone)", "frames 30", "screen"));
            Assert.Null(Information(InformationType.TowerClearance));

            town.Run(Trial);
            Assert.Contains("FontEffect(Clone): ChallengeJumpNoNeed", town.Run("click btn_Skip", "frames 30", "screen"));
            town.Run("click btn_Start", "frames 10");
            Assert.Contains("FontEffect(Clone): ChallengeFinished", town.Run("event 36 254=0 245={1=1b,0=true}", "frames 30", "screen"));
            Assert.False(SentEnter(2207));

            string done = town.Run("event 61 254=0 245={0={2205=0b},1=1b,2=-1}", "frames 10", "click btn_RandomCopy", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): RandomCopyCompleted", done);
            Assert.DoesNotContain("ID_RANDOM_COPY_FRAME", done);
        }
    }

    /// <summary>
    /// The world boss button asks the server for the last rank, whose answer opens the boss frame;
    /// its reward is claimed and its challenge enters the boss room, where the hero's blows and
    /// then the server's health message bring the boss down and the server's time-over sends the
    /// hero back to the town.
    /// </summary>
    [Fact]
    public void TheWorldBossRoomIsEnteredFromTheBossFrameAndTheServerEndsItsBossAndItsTime()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run("click btn_WorldBoss", "frames 10");
            Assert.NotNull(Information(InformationType.BossDamageInfo));
            Assert.Contains("ID_WORLD_BOSS_DESC_FRAME/loc_LastRank: LastRank", town.Run("event 66 254=0 245={0=6b,1=3,2=500}", "frames 10", "screen"));
            Assert.Equal(3, WorldBossManager.MyWorldBossManager.m_nMyLastRank);
            town.Run("click btn_ObtainGift", "frames 10");
            Assert.NotNull(Information(InformationType.BossDamageWard));

            town.Run("click ID_WORLD_BOSS_DESC_FRAME/btn_Challenge", "frames 10");
            Assert.True(Town.Sent((byte)E_OP_TYPE.ENTER_BOSS_ROOM));
            town.Run("reply 189 1=fuben2208 2=2208", "frames 200");
            Assert.Equal("fuben2208", Application.loadedLevelName);
            town.Run("touch Monster2201(Clone)", "frames 60");
            Assert.InRange(MonsterHealth()[0], 1, 99999);
            // The boss room counts as a copy of net play: the hero's blows on the boss go to the server.
            Assert.Equal(0, Convert.ToInt32(Raised((byte)ExitGames.Client.Photon.Lite.EventCode.ATTACK_MASTERCOPYMONSTERPLAYER)[(byte)EvendMasterAttackMulticopyMonsterPlayerProcParamType.EventMonstertId]));
            town.Run("event 67 254=0 245={0=2b,1={0=0L}}", "frames 30");
            Assert.Equal(1, CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum);
            Assert.Contains("UIRoot(Clone)/UICopyTimeOver: CopyTimeOver", town.Run("event 67 254=0 245={0=6b,1={}}", "frames 10", "screen"));
            town.Run("frames 200");
            Assert.True(Town.Sent((byte)E_OP_TYPE.ENTER_GAME, p => (string)p[(byte)INTO_MATCH_ROOM.IMR_SCENENAME] == "zhucheng"));
        }
    }

    /// <summary>No last rank (-1) leaves the boss reward unclaimable: its button asks the server nothing.</summary>
    [Fact]
    public void TheWorldBossRewardIsNotClaimedWithoutALastRank()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run("click btn_WorldBoss", "frames 10", "event 66 254=0 245={0=6b,1=-1,2=-1}", "frames 10", "click btn_ObtainGift", "frames 10");
            Assert.False(WorldBossManager.MyWorldBossManager.m_bIsCanGetReward);
            Assert.Null(Information(InformationType.BossDamageWard));
        }
    }
    /// <summary>
    /// In the team copy the server's join event (Lite's 255: the actor and his properties) gives
    /// the second player: his model, of his class, stands beside the hero as a shadow player.
    /// </summary>
    [Fact]
    public void TheTeammateOfTheServersJoinEventStandsInTheTeamCopy()
    {
        using (var town = new Town(Level20Flow))
        {
            town.Run(CreateTeam);
            town.Run("event 22 254=0 245={1=2L,2=Robin,3=0,4=20,5=2}", "frames 20", "click btn_start", "frames 10", "click MessageBox/btn_Ok", "frames 30",
                "reply 194 1=fuben2204 2=2204", "frames 300", "event 255 254=5 249={1=2L,2=2,3=Robin,4=0,5=0,6=0,9=20,12=1L}", "frames 30");
            RoleData mate = UnityEngine.Object.FindObjectsOfType<RoleData>().Single(r => r.nPlayerId == 5);
            Assert.False(mate.IsMaster);
            Assert.Equal(2, mate.RoleType);
            Assert.True(usePhoton.m_ShadowPlayerDict.ContainsKey(5));
        }
    }
    /// <summary>
    /// The trial's copy shows its own HUD (PloyChoiceFrame): strategies dearer than the points are
    /// refused; one strategy's round start goes to the server, whose answer sets the points left.
    /// </summary>
    [Fact]
    public void TheTrialsHudChoosesAStrategyAndStartsItsRound()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run(new[] { "reply 197 1={} 2=0", "frames 10" }.Concat(Trial).ToArray());
            town.Run("click btn_Start", "frames 10", "event 36 254=0 245={1=1b,0=false,11=0,2=0,10=5,3=Robin,4=30}", "frames 10", "reply 224 1=fuben2207 2=2207", "frames 200");
            string dear = town.Run("click btn_Open", "frames 5", "click check0", "click check1", "click check2", "frames 5", "screen", "click go_Choice/btn_Start", "frames 10", "screen");
            Assert.Contains("go_Choice/lb_Cost: 6/5", dear);
            Assert.Contains("FontEffect(Clone): NotEnoughStP", dear);
            Assert.DoesNotContain(RaisedAll(142), d => (byte)d[OpParam.ShiLian_Type] == 2);
            town.Run("click btn_Open", "frames 5", "click check0", "click go_Choice/btn_Start", "frames 10");
            ExitGames.Client.Photon.Hashtable round = RaisedAll(142).First(d => (byte)d[OpParam.ShiLian_Type] == 2);
            Assert.Equal(8, (int)round[OpParam.ShiLian_cost]);
            Assert.Contains("ID_REALLY_FUBEN_MAIN_FRAME_TRIAL/lb_MyPV: 3", town.Run("event 36 254=0 245={1=2b,5=true,11=0,2=0,9=8,10=3,3=Robin,4=30}", "frames 30", "screen"));
        }
    }
    /// <summary>
    /// A tower floor's round comes from the scene's challenge creator: the hero starts at the
    /// floor's place, the floor's two monsters fall and the floor counts as cleared with its grade;
    /// its end goes to the server. The second floor has its own round (ChallengeConfig 2203).
    /// </summary>
    [Fact]
    public void TheTowerFloorsRoundIsFoughtAndCleared()
    {
        using (var town = new Town(StaminaFlow))
        {
            town.Run(TowerFloors(1));
            town.Run("click 1_floor(Clone)", "frames 10", "event 66 254=0 245={0=4b,1=1b}", "frames 10", "reply 224 1=fuben2206 2=2206", "frames 400");
            Assert.Equal(2, CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum);
            Assert.True(Hero.MyHero.myRoleData.m_SingleCopyStatus[2206].m_nCopyLevel[0] >= 0);
            var end = Information(InformationType.FinishTower);
            Assert.Equal(1, (byte)end[(byte)OpParam.Information_Param]);
            Assert.Equal(CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_nStar, (byte)end[(byte)OpParam.Information_Param2]);
        }
    }
}

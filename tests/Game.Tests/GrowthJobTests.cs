/*
 * Drives the town through console lines and checks the growth screens (skills, titles, soul
 * stones, pets, wings, wardrobe, help, arena helpers) and the missions. Each test enters a town,
 * clicks a town button, checks that the expected request went out, feeds the server's answer as an
 * `event` or `reply` line, and reads the screen dump that `Run` returns. Small helpers build event
 * lines (`Event`, `SkillAnswer`, `SelfData`) and match outgoing traffic (`SentSkill`, `SentCost`,
 * `SentPet`, `SentWing`, `SentAptitude`), so each test stays a list of `Run` calls and asserts.
 * `Town.Sent`, `Town.Raised` and `Hero.MyHero` are static, so they are read inside the `using`
 * block while that town is alive. Tests in one xUnit collection run one at a time, so no other
 * test in the Engine collection changes that shared state during a test.
 */
using System;
using ExitGames.Client.Photon;
using Xunit;

/// <summary>
/// Character growth and missions from the town (jobs #18–#26): each screen opens from its town
/// button, its action reaches the server stand-in, and the console's answer, in the layout the
/// handler reads, changes what the screen shows.
/// </summary>
[Collection("Engine")]
public class GrowthJobTests
{
    /// <summary>A server event as the console gives it: the sender's actor number and the event's table.</summary>
    static string Event(byte code, string table)
    {
        // Builds the console line from its parts, so `Event(199, "{213=5b,214=0,215=5}")` gives
        // `event 199 254=0 245={213=5b,214=0,215=5}`. Every event line in this class, apart from
        // the few spelled out in full, goes through here.
        return "event " + code + " 254=0 245=" + table;
    }

    /// <summary>The server's answer to a skill request (event 66, EV_RESOURCE_OTHERMESSAGE: OtherMessageReturn's sub-type 28, OPERATE_SKILL).</summary>
    static string SkillAnswer(OpReourceParam type, string skills)
    {
        // The request type goes into key 1 as a byte, and the caller's text is wrapped as the
        // table at key 3. `SkillAnswer(Levelup, "1={1=10400,2=1b}")` gives `event 66 254=0
        // 245={0=28b,1=<Levelup>b,2=0b,3={1={1=10400,2=1b}}}`. An empty `skills` gives `3={}`, an
        // answer listing no skills, which the first test reads as skill level 0.
        return Event(66, "{0=28b,1=" + (int)type + "b,2=0b,3={" + skills + "}}");
    }

    /// <summary>
    /// A self-data change of type 6 to 500, written out in the same shape `SelfData` builds. The
    /// tests send it to lift a refusal for lack of money, so every flow that needs gold sends it
    /// before its second try.
    /// </summary>
    const string Gold500 = "event 199 254=0 245={213=6b,214=500,215=500}";

    /// <summary>
    /// True once a skill-resource operation with this request type went out. A `skill` of 0 matches
    /// any skill; any other value also has to equal the request's skill id.
    /// </summary>
    static bool SentSkill(OpReourceParam type, int skill = 0)
    {
        // The predicate unboxes the type as a byte and the skill id as an int, so each must be
        // stored with that exact type or the cast throws. Because `&&` short-circuits, the skill
        // id is read only when the type matches and `skill` is not 0.
        return Town.Sent(OpCode.Raise_SkillResource_CustomOpCode, p => (byte)p[OpParam.ResourceInfo_Type] == (byte)type
            && (skill == 0 || (int)p[OpParam.ResourceInfo_SkillID] == skill));
    }

    [Fact]
    public void SkillScreenLevelsUpASkillOnTheServersAnswerAfterRefusingWithoutGold()
    {
        // Each test builds its own town; leaving the `using` block disposes it, so no screen or
        // hero state carries over into the next test.
        using (var town = Town.Enter())
        {
            // The 30 frames let the screen open and send its first request before the check runs.
            town.Run("click btn_Skill", "frames 30");
            Assert.True(SentSkill(OpReourceParam.GetSkillEquip));
            // The empty answer gives the screen no skills. The upgrade click then hits the money
            // check, and the trailing `screen` line makes `Run` return the dump.
            string screen = town.Run(SkillAnswer(OpReourceParam.GetSkillEquip, ""), "frames 30", "click btn_upgrade", "frames 40", "screen");
            // Level 0 of 3 for the first skill. The second skill's label shows its name, Charge,
            // which is used again when slots are chosen.
            Assert.Contains("ID_SKILL_BASE_FRAME/pannel/skill0/lb_focuslevel: 0/3", screen);
            Assert.Contains("ID_SKILL_BASE_FRAME/pannel/skill1/lb_skillactivelevel: Charge", screen);
            // The next level costs 100, which the hero does not have yet, so the floating
            // NotEnoughMoney text appears instead of a request.
            Assert.Contains("ID_FUWEN_FRAME/lb_goldsnumber: 100", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughMoney", screen);
            // Checked before `Gold500` arrives, so this shows that the refusal itself sent
            // nothing.
            Assert.False(SentSkill(OpReourceParam.Levelup));

            // With 500 gold the same click passes the money check and asks the server.
            town.Run(Gold500, "frames 30", "click btn_upgrade", "frames 30");
            // The level-up request carries skill 10400, the first skill on the screen.
            Assert.True(SentSkill(OpReourceParam.Levelup, 10400));
            // The answer lists skill 10400 at level 1 (key 2). The screen moves the level to 1/3
            // and the cost to 200 only on this answer, not on the click.
            screen = town.Run(SkillAnswer(OpReourceParam.Levelup, "1={1=10400,2=1b}"), "frames 30", "screen");
            Assert.Contains("ID_SKILL_BASE_FRAME/pannel/skill0/lb_focuslevel: 1/3", screen);
            Assert.Contains("ID_FUWEN_FRAME/lb_goldsnumber: 200", screen);
        }
    }

    [Fact]
    public void SkillResetWaitsForTheConfirmationTalentsSpendSkillPointsAndSlotsAreSavedOnClosing()
    {
        using (var town = Town.Enter())
        {
            // Gold and a skill already at level 1 come first, so reset has a level to undo. The
            // reset click opens a confirmation box.
            town.Run(Gold500, "click btn_Skill", "frames 30", SkillAnswer(OpReourceParam.GetSkillEquip, "1={1=10400,2=1b}"), "frames 30",
                "click btn_reset", "frames 30");
            // Until the box is confirmed, no reset request goes out.
            Assert.False(SentSkill(OpReourceParam.Reset));
            town.Run("click MessageBox/btn_Ok", "frames 30");
            // The reset request names the skill it resets.
            Assert.True(SentSkill(OpReourceParam.Reset, 10400));

            // The first talent level costs no skill point, the second one; the skill has none.
            town.Run("click btn_Focus", "frames 30", "click btn_FocusLvUp", "frames 30");
            Assert.True(SentSkill(OpReourceParam.FocusLevelUp, 10400));
            // The answer sets the talent (key 3) to level 1. The second click then needs one skill
            // point, and none was granted, so it is refused on the screen.
            string screen = town.Run(SkillAnswer(OpReourceParam.FocusLevelUp, "1={1=10400,2=1b,3=1b}"), "frames 30", "click btn_FocusLvUp", "frames 30", "screen");
            // The first talent now reads 1 of its 2 levels.
            Assert.Contains("ID_SkillFocus_FRAME/focus0/lb_twolevel: 1/2", screen);
            // The cost label shows the one point the refused click needed.
            Assert.Contains("ID_SkillFocus_FRAME/lb_costpoint: 1", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughSkillPoint", screen);

            // Charge into the first chosen slot; closing the screen saves the slots.
            screen = town.Run("click custom0/btn_ChooseSkill", "click skill1/btn", "frames 30", "screen");
            // The slot label shows the chosen skill's name.
            Assert.Contains("ID_SKILL_BASE_FRAME/custom0/lb_focuslevel: Charge", screen);
            // Choosing a slot alone saves nothing.
            Assert.False(Town.Raised(OpCode.Raise_SaveSkill));
            town.Run("click UIRoot(Clone)/btn_Close", "frames 30");
            // Closing the UI root's window raises the save, so slot choices reach the server only
            // when the screen closes.
            Assert.True(Town.Raised(OpCode.Raise_SaveSkill));
        }
    }

    /// <summary>A change of the hero's data (EV_UPDATE_SELFDATA: 213 the ItemOPType, 215 the new value).</summary>
    static string SelfData(ItemOPType type, int value)
    {
        // Key 214 is always 0 here. For example, `SelfData(IOT_HERO_PEERAGE_EXP, 10)` gives `event
        // 199 254=0 245={213=<type>b,214=0,215=10}`.
        return Event(199, "{213=" + (int)type + "b,214=0,215=" + value + "}");
    }

    /// <summary>A cost request (NetLogic.CostMoneyAndOther: the raised Raise_Use_Item, its table at key 245) of that type.</summary>
    static bool SentCost(int type)
    {
        // `Convert.ToInt32` reads the type whether it was stored as a byte or an int, so callers
        // pass plain ints such as 6, 14 or 29.
        return Town.Raised(OpCode.Raise_Use_Item, h => Convert.ToInt32(h[OpParam.UseItem_type]) == type);
    }

    [Fact]
    public void TitleScreenContributesForPeerageExperienceAndShowsTheServersRank()
    {
        using (var town = Town.Enter())
        {
            // At 0 gold the contribute click still opens its confirmation. The refusal comes only
            // after OK, so the dump shows NotEnoughMoney and no request.
            string screen = town.Run("click btn_Title", "frames 30", "click btn_ctr0", "frames 30", "click MessageBox/btn_Ok", "frames 40", "screen");
            // Rank 0 is PeerageKnight, 100 experience from the next rank, and one contribution
            // costs 100.
            Assert.Contains("ID_TITLE_FRAME/loc_curTitle: PeerageKnight", screen);
            Assert.Contains("ID_TITLE_FRAME/nextGo/lb_exp: 0/100", screen);
            Assert.Contains("ID_TITLE_FRAME/btn_ctr0/lb_Cost: 100", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughMoney", screen);
            // The peerage-experience cost request is absent while gold is short.
            Assert.False(SentCost((int)ItemOPType.IOT_GETHERO_PEERAGE_EXP));

            // Same flow with 500 gold: click, confirm, and the cost request goes out.
            town.Run(Gold500, "frames 30", "click btn_ctr0", "frames 30", "click MessageBox/btn_Ok", "frames 30");
            Assert.True(SentCost((int)ItemOPType.IOT_GETHERO_PEERAGE_EXP));
            // The bar moves only on the server's experience change, from 0/100 to 10/100.
            screen = town.Run(SelfData(ItemOPType.IOT_HERO_PEERAGE_EXP, 10), "frames 30", "screen");
            Assert.Contains("ID_TITLE_FRAME/nextGo/lb_exp: 10/100", screen);
            // Level first, then experience. The level event brings the next rank's threshold, and
            // the experience event resets the count, giving Baron at 0/300.
            screen = town.Run(SelfData(ItemOPType.IOT_HERO_PEERAGE_LEVEL, 1), SelfData(ItemOPType.IOT_HERO_PEERAGE_EXP, 0), "frames 30", "screen");
            Assert.Contains("ID_TITLE_FRAME/loc_curTitle: PeerageBaron", screen);
            Assert.Contains("ID_TITLE_FRAME/nextGo/lb_exp: 0/300", screen);
            // The list row for rank 2 shows PeerageKnight as its name.
            Assert.Contains("ID_TITLE_FRAME/contentPannel/list/2_template(Clone)/loc_Name: PeerageKnight", screen);

            // Each rank reads the next one's row (HeroPeerage); the title frame counts eighteen, 0 to 17.
            screen = town.Run(SelfData(ItemOPType.IOT_HERO_PEERAGE_LEVEL, 2), SelfData(ItemOPType.IOT_HERO_PEERAGE_EXP, 50), "frames 30", "screen");
            // Rank 2 reads the 600 threshold of the rank after it, so 50 experience shows as
            // 50/600.
            Assert.Contains("ID_TITLE_FRAME/loc_curTitle: PeerageViscount", screen);
            Assert.Contains("ID_TITLE_FRAME/nextGo/lb_exp: 50/600", screen);
            // Rank 17 is the last of the eighteen, so there is no next row to read. The contribute
            // click is tried there as well.
            screen = town.Run(SelfData(ItemOPType.IOT_HERO_PEERAGE_LEVEL, 17), SelfData(ItemOPType.IOT_HERO_PEERAGE_EXP, 0), "frames 30",
                "click btn_ctr0", "frames 30", "screen");
            Assert.Contains("ID_TITLE_FRAME/loc_curTitle: PeerageEmperor", screen);
            // With no next rank the progress part is hidden altogether.
            Assert.DoesNotContain("ID_TITLE_FRAME/nextGo", screen);
            Assert.Contains("ID_TITLE_FRAME/contentPannel/list/17_template(Clone)/loc_Name: PeerageKnight", screen);
            // At the top rank the click shows PeeragMax instead of opening a confirmation, so no
            // MessageBox appears in the dump.
            Assert.Contains("FontEffect(Clone): PeeragMax", screen);
            Assert.DoesNotContain("MessageBox", screen);
        }
    }

    [Fact]
    public void CatchSoulScreenCatchesStonesIntoTheBagAndOpensTheNextCircleOnTheServersAnswer()
    {
        using (var town = Town.Enter())
        {
            // Opening the catch screen first asks the server which soul circles are active.
            town.Run("click btn_CatchSoul", "frames 30");
            Assert.True(Town.Sent((byte)E_OP_TYPE.GET_ACTIVE_SOULCIRCLE_INFO));
            // The reply marks the first circle active. At 0 gold the click on it is refused, and
            // the 40 frames let the refusal text show.
            string screen = town.Run("reply 229 1={0=1,1=0,2=0,3=0,4=0}", "frames 30", "click circle1", "frames 40", "screen");
            // The second circle's cost is shown before it opens.
            Assert.Contains("ID_CATCH_SOUL_FRAME/circle2/cost: 200", screen);
            // The max-soul marker sits on the active circle, the first one.
            Assert.Contains("ID_CATCH_SOUL_FRAME/circle1/maxSoulGo", screen);
            // The name followed directly by a newline means the first bag slot's label is empty.
            // Checking only "m_name: " would match any name.
            Assert.Contains("ID_SOUL_STONE_BAG_FRAME/slot0/m_name: " + Environment.NewLine, screen);
            Assert.Contains("FontEffect(Clone): NotEnoughMoney", screen);
            // No catch cost (type 6) goes out while gold is short.
            Assert.False(SentCost(6));

            town.Run(Gold500, "frames 30", "click circle1", "frames 30");
            // With gold the same click sends the catch cost.
            Assert.True(SentCost(6));
            // The stone (EV_ADD_SOULSTONE_RESULT_EX: 1 added, 2 its id, 5 its item), the next circle open (EV_CAST_END
            // cost type 5: circle 1 on), the catch done (EV_ADD_CATCH_SOULSTONE_RESULT), the splinters (IOT_SSOUL).
            screen = town.Run(Event(4, "{1=2b,2=9001,4=1,5=21001,6={1=-1,2=0,3=1}}"), Event(1, "{216=5b,221=1,222=1}"), Event(52, "{0=0b}"),
                SelfData(ItemOPType.IOT_SSOUL, 3), "frames 30", "click circle2", "frames 30",
                Event(4, "{1=2b,2=9002,4=1,5=21002,6={1=-1,2=0,3=1}}"), Event(52, "{0=0b}"), "frames 30", "screen");
            // The two stones fill the bag in the order they arrived.
            Assert.Contains("ID_SOUL_STONE_BAG_FRAME/slot0/m_name: SoulStoneFlame", screen);
            Assert.Contains("ID_SOUL_STONE_BAG_FRAME/slot1/m_name: SoulStoneFrost", screen);
            // The second stone shows the level 1 from its key 6 table.
            Assert.Contains("ID_SOUL_STONE_BAG_FRAME/slot1/m_level: Lv.1", screen);
            // After the circle event the marker moves to the second circle and leaves the first.
            Assert.Contains("ID_CATCH_SOUL_FRAME/circle2/maxSoulGo", screen);
            Assert.DoesNotContain("ID_CATCH_SOUL_FRAME/circle1/maxSoulGo", screen);
            // The soul count shows the 3 from the `IOT_SSOUL` self-data change.
            Assert.Contains("ID_CATCH_SOUL_FRAME/lb_SoulNum: 3", screen);
        }
    }

    /// <summary>The pets as the server sends them (GET_PETINFO's table: 0 pet id, 1 uid, 2 level, 11 name…).</summary>
    const string Pets = "reply 172 1={0={0=21001,1=501,2=3,3=40,4=0b,5=0b,6=2b,7=0,8=[1500,1500,1500,1500,1500,1500],9=0,10=[0],11=Fang,12=0},"
        + "1={0=21002,1=502,2=1,3=0,4=0b,5=0b,6=0b,7=0,8=[1600,1600,1600,1600,1600,1600],9=0,10=[0],11=Swift,12=0}}";

    /// <summary>Opens the pet screen on the server's pets, then runs the lines.</summary>
    static string PetScreen(Town town, params string[] lines)
    {
        // Feeds the pet list before the caller's lines, so every page the caller opens starts with
        // Fang and Swift loaded. Only the second `Run`'s dump is returned.
        town.Run("click btn_Pet", "frames 30", Pets, "frames 30");
        return town.Run(lines);
    }

    /// <summary>A pet request (Rasie_PetData) of that operation.</summary>
    static bool SentPet(PetOperateEvent operation, Func<Hashtable, bool> match = null)
    {
        // The operation type is unboxed as a byte. An optional `match` narrows the check to the
        // request's parameters; null accepts any.
        return Town.Raised(OpCode.Rasie_PetData, h => (byte)h[OpParam.PetData_OperateType] == (byte)operation
            && (match == null || match(h)));
    }

    [Fact]
    public void PetScreenOpensOnTheServersPetsAndRenamesAndEvolvesThePetOnItsAnswers()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_Pet", "frames 30");
            // The pet screen asks for the pet list on opening.
            Assert.True(Town.Sent((byte)E_OP_TYPE.GET_PETINFO));
            // After the reply, selecting a pet shows Fang, the first pet in the list, at level 3.
            // Swift fills list row 1.
            string screen = town.Run(Pets, "frames 30", "click btn_selectPet", "frames 30", "screen");
            Assert.Contains("ID_PET_TRAIN_FRAME/lb_PetName: Fang", screen);
            Assert.Contains("ID_PET_TRAIN_FRAME/lb_PetLevel: Lv.3", screen);
            // The evolution counter reads 0 of 1.
            Assert.Contains("ID_PET_TRAIN_FRAME/loc_Bit: 0/1", screen);
            Assert.Contains("dyContentPanel/list/1_template(Clone)/lb_PetName: Swift", screen);

            // An empty name is refused and the window stays; a name goes to the server, whose answer renames the pet.
            town.Run("click btn_EditName", "frames 30", "click btn_Comfirm", "frames 30");
            // Confirming with an empty name sends nothing.
            Assert.False(SentPet(PetOperateEvent.UpdateName));
            town.Run("type input Shadow", "click btn_Comfirm", "frames 30");
            // A typed name is sent, but the label does not change until the answer comes.
            Assert.True(SentPet(PetOperateEvent.UpdateName));
            // The answer (operation 0) names uid 501 and its new name. The up-class click
            // afterwards sends the evolve-feed request.
            town.Run(Event(245, "{0=0b,1=501,2=Shadow}"), "frames 30", "click ID_PET_TRAIN_FRAME/btn_UpClass", "frames 30");
            Assert.True(SentPet(PetOperateEvent.UpqualFeed));
            // The answer (operation 9) evolves uid 501. The next up-class and train clicks run
            // against the top rank, and 60 frames leave time for the floating texts.
            screen = town.Run(Event(245, "{0=9b,1=true,2=501,3=1b}"), "frames 30", "click ID_PET_TRAIN_FRAME/btn_UpClass",
                "click ID_PET_TRAIN_FRAME/btn_Train", "frames 60", "screen");
            Assert.Contains("ID_PET_TRAIN_FRAME/lb_PetName: Shadow", screen);
            // The name window closed after the rename was accepted.
            Assert.DoesNotContain("ID_EDIT_NAME_FRAME", screen);
            // The evolution counter reads 1/1 after the answer.
            Assert.Contains("ID_PET_TRAIN_FRAME/loc_Bit: 1/1", screen);
            Assert.Contains("FontEffect(Clone): PetClassUp", screen);
            // At its last rank the wolf neither evolves nor gains closeness.
            Assert.Contains("FontEffect(Clone): PetClassMax", screen);
            Assert.Contains("FontEffect(Clone): PetProxiMax", screen);
            // The train click at the cap sends no closeness request.
            Assert.False(SentPet(PetOperateEvent.Affection));
        }
    }

    [Fact]
    public void PetClosenessBelowTheCapOpensTheShopOnItsFruitAndIsAskedWithIt()
    {
        using (var town = Town.Enter())
        {
            // Fang at closeness 0: short of GameDefine 44's fruit (item and store 21504), the shop opens on it.
            string screen = town.Run("click btn_Pet", "frames 30", Pets.Replace("6=2b", "6=0b"), "frames 30", "click ID_PET_TRAIN_FRAME/btn_Train", "frames 30", "screen");
            Assert.Contains("ID_BUY_ITEM_FRAME/slot/icon [pet_fruit]", screen);
            // Opening the shop asks nothing of the server.
            Assert.False(SentPet(PetOperateEvent.Affection));

            // After the shop closes, the item event adds one fruit (item 21504, uid 2154). The
            // train click then passes the item check.
            town.Run("click ID_BUY_ITEM_FRAME/btn_Close", "frames 5", "event 199 254=0 245={213=22b,214=0,215=47}",
                Event(3, "{1=2b,2=2154,3=1,4=1,5=21504,6={},7={},8={},9=-1,10=0b,20=0b}"), "frames 10", "click ID_PET_TRAIN_FRAME/btn_Train", "frames 10");
            // The closeness request names Fang's uid.
            Assert.True(SentPet(PetOperateEvent.Affection, h => (int)h[OpParam.PetData_OperateParam] == 501));
            // The answer (operation 4) for uid 501 moves the transform level to 1.
            screen = town.Run(Event(245, "{0=4b,1=501,2=1b,3=20,4=1b,5=50}"), "frames 30", "screen");
            Assert.Contains("ID_PET_TRAIN_FRAME/lb_TransformLV: Lv.1", screen);
        }
    }

    /// <summary>A wing request (Raise_Wings) of that operation (0 open, 1 upgrade, 2 feather).</summary>
    static bool SentWing(byte operation)
    {
        // The operation is unboxed as a byte, so the request must store it as one.
        return Town.Raised(OpCode.Raise_Wings, h => (byte)h[OpParam.Wings_operatetype] == operation);
    }

    [Fact]
    public void WingScreenOpensAtItsLevelAndUpgradesWithFeathersAndGoldOnTheServersAnswer()
    {
        using (var town = Town.Enter())
        {
            // Wings open at level 5 (GameDefine 86): at level 1 the button only says so.
            string screen = town.Run("click btn_Wing", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): OpenWingDes", screen);
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/sp_Wing [seal]", screen);
            // The open request (operation 0) is not sent while the seal holds.
            Assert.False(SentWing(0));

            // The server's experience event brings level 5 (EV_UPDATE_SELFDATA IOT_EXP: 214 the experience, 215 the level).
            town.Run(Event(199, "{213=5b,214=0,215=5}"), "frames 30", "click btn_Wing", "frames 30");
            // At level 5 the same click sends the open request.
            Assert.True(SentWing(0));
            // The answer gives wing 370100 at level 0. Both strength buttons are then clicked, the
            // second one with no feathers and no gold.
            screen = town.Run(Event(64, "{0=0b,1=0b,2=370100,4=0}"), "frames 30", "click ID_WING_FRAME/btn_Strength", "frames 30",
                "click ID_WING_STRENGTH_FRAME/btn_Strength", "frames 30", "screen");
            // A newline right after the name shows no "+N" suffix at level 0.
            Assert.Contains("ID_WING_FRAME/lb_Name: WingOfDawn" + Environment.NewLine, screen);
            Assert.Contains("ID_WING_FRAME/attr0/value: +10", screen);
            // The upgrade needs 2 feathers and 0 are held.
            Assert.Contains("ID_WING_STRENGTH_FRAME/lvSlot0/lb_NeedNum: 0/2", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughMoney", screen);

            // Two feathers (EV_ADD_ITEM_RESULT_EX, added to the feather pack) and gold: the upgrade runs its progress bar, then asks.
            town.Run(Event(3, "{1=2b,2=7001,3=2,4=2,5=21101,6={},7={},8={},9=-1,10=0b,20=0b}"), Gold500, "frames 30",
                "click ID_WING_STRENGTH_FRAME/btn_Strength", "frames 30");
            // The upgrade request (operation 1) goes out after the bar.
            Assert.True(SentWing(1));
            // The answer names wing 370101, the next level, and the screen follows it.
            screen = town.Run(Event(64, "{0=1b,1=0b,2=370101,4=0}"), "frames 30", "screen");
            // Level 1 adds " +1" to the name and doubles the first attribute to +20.
            Assert.Contains("ID_WING_FRAME/lb_Name: WingOfDawn +1", screen);
            Assert.Contains("ID_WING_FRAME/attr0/value: +20", screen);
            // The two feathers now show against the next level's need of 3.
            Assert.Contains("ID_WING_STRENGTH_FRAME/lvSlot0/lb_NeedNum: 2/3", screen);
        }
    }

    [Fact]
    public void MissionFromTheServerShowsItsCountIsHandedInByItsTraceAndTheNextOnesTraceOpensItsScreen()
    {
        using (var town = Town.Enter())
        {
            // The server's word on the current mission (GET_MISSIONINFO: 0 the mission, 1 its status).
            // The kill mission aims at copy 2201's two monsters (their kills: PveJobTests); one the server gives as finished shows its count reached.
            string screen = town.Run("reply 196 1={0=1,1=0}", "frames 30", "screen");
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/task/taskLable: KillMonsters(0/2)", screen);
            // Status 1 alone fills the count to 2/2, without any kill events.
            screen = town.Run("reply 196 1={0=1,1=1}", "frames 30", "screen");
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/task/taskLable: KillMonsters(2/2)", screen);

            // The finished one's trace walks the hero to its NPC 1900, whose frame hands it in.
            screen = town.Run("click task/btn_Task", "frames 150", "screen");
            // The NPC frame shows the mission's raw text, its placeholders not filled in.
            Assert.Contains("ID_NPC_FRAME/root/elem0/cotent: KillMonsters({0}/{1})", screen);
            town.Run("click ID_NPC_FRAME/root/elem0", "frames 30");
            // `Equals(object, object)` on the boxed values is true only when the mission id and
            // status are stored as ints; a byte 1 would not match.
            Assert.True(Town.Raised(OpCode.Raise_TaskSubmit, h => Equals(h[OpParam.TaskSubmit_missionid], 1)
                && Equals(h[OpParam.TaskSubmit_missionstatus], 1)));

            // The next mission, a new-player step of skill training: its trace opens the training screen.
            screen = town.Run("click task/btn_Task", "frames 30", "screen");
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/task/taskLable: TrainSkill(0/1)", screen);
            // The frame's own path followed by a newline shows the training frame itself is in the
            // dump.
            Assert.Contains("UIRoot(Clone)/ID_TRAINNING_FRAME" + Environment.NewLine, screen);
        }
    }

    [Fact]
    public void ActionScreenListsTheServersSideMissionsAndClaimsOnlyTheCompletedOnesReward()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_Action", "frames 30");
            // Opening the action screen raises the achievement request.
            Assert.True(Town.Raised(OpCode.Raise_Achievement));
            // EV_COMMON_EVENT, EventCodes_MissionInfo: 1 the mission, 2 its reward state (1 completed), 3 the count.
            string screen = town.Run(Event(236, "{0=1b,1={1=21001,2=1b,3=3}}"), Event(236, "{0=1b,1={1=21002,2=0b,3=0}}"), "frames 30", "screen");
            Assert.Contains("list/0_template(Clone)/lb_Title: BranchHuntWolves", screen);
            Assert.Contains("list/0_template(Clone)/loc_Progress: ActionCompleted", screen);
            Assert.Contains("list/1_template(Clone)/loc_Progress: ActionProgress", screen);
            // No branch points yet out of 150.
            Assert.Contains("ID_ACTION_FRAME/lb_data: 0/150", screen);

            // The running mission's reward is not asked for; the completed one's is, after its row shrinks away.
            town.Run("click 1_template(Clone)/btn_Obtain", "frames 60");
            // The running row's claim sends nothing.
            Assert.False(SentCost((int)ItemOPType.TYPE_BRANCH_TASK));
            town.Run("click 0_template(Clone)/btn_Obtain", "frames 60");
            // The completed row's claim goes out only after the 60 frames of its row shrinking.
            Assert.True(SentCost((int)ItemOPType.TYPE_BRANCH_TASK));
            // The branch points change to 30, and mission 21001 comes back with reward state 2.
            screen = town.Run(SelfData(ItemOPType.TYPE_BRANCH_TASK, 30), Event(236, "{0=1b,1={1=21001,2=2b,3=3}}"), "frames 30", "screen");
            // The points show 30/150 from the self-data change.
            Assert.Contains("ID_ACTION_FRAME/lb_data: 30/150", screen);
            Assert.Contains("lb_Title: BranchFeedPet", screen);
            // The claimed mission's row is gone, and the next branch mission, BranchFeedPet,
            // appears.
            Assert.DoesNotContain("lb_Title: BranchHuntWolves", screen);
        }
    }

    [Fact]
    public void HelpScreenShowsTheServersDailyCountsAndClaimsTheTiersTheirPointsReach()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_Help", "frames 30");
            // Opening the help screen asks for the day's counts.
            Assert.True(Town.Sent((byte)E_OP_TYPE.GET_ACTIVECOUNT));
            // The counts by AssistActionType (5 souls caught, 3 trainings), then the mask of tiers claimed.
            string screen = town.Run("reply 221 1={0=5,1=0,2=0,3=0,4=3,5=0}", "frames 30", "screen");
            // The first row shows its 5 caught souls against a target of 5.
            Assert.Contains("list/0_template(Clone)/lb_col2: 5/5", screen);
            Assert.Contains("list/1_template(Clone)/lb_num: +30", screen);
            // The day's total reads 80 points.
            Assert.Contains("ID_HELP_FRAME/lb_Num: 80", screen);

            // 80 points reach the 50 tier, not the 100 one.
            screen = town.Run("click tier2/btn_Obtain", "frames 30", "screen");
            Assert.False(SentCost(14));
            Assert.Contains("ID_HELP_FRAME/tier2/btn_Obtain", screen);
            // The first tier is claimable: the claim (cost type 14) goes out, and its button gives
            // way to the claimed tag.
            screen = town.Run("click tier0/btn_Obtain", "frames 30", "screen");
            Assert.True(SentCost(14));
            Assert.Contains("ID_HELP_FRAME/tier0/fs_tag", screen);
            Assert.DoesNotContain("ID_HELP_FRAME/tier0/btn_Obtain", screen);
            // The second tier's button is still shown.
            Assert.Contains("ID_HELP_FRAME/tier1/btn_Obtain", screen);
        }
    }

    [Fact]
    public void ArenaChallengeInAGuildOpensTheHelperScreenAndAsksForTheChosenHelper()
    {
        // The town flow with a role in guild 7 (74): helpers come from the guild.
        using (var town = new Town(Array.ConvertAll(Town.Flow, line => line.Replace("74=-1", "74=7"))))
        {
            // The server starts a rank challenge (EV_MENGXIN_MESSAGE 7: 1 the opponents, 2 the floor, 3 admitted).
            town.Run(Event(68, "{0=7b,3=true,1=[9001L],2=1b}"), "frames 30");
            // The challenge first asks the server for the helper list.
            Assert.True(Town.Sent(OpCode.Raise_SidekickCustomOpCode, p => (byte)p[OpParam.SidekickEventType] == (byte)SidekickType.Sidekick_PKInfo));
            // The helpers: 2 guild activity points, 3 charges left, 4 purchases, 5 guild helpers, 6 other helpers.
            string screen = town.Run("reply 160 0=1b 1=0b 2=30 3=0b 4=0b 5={0={3=7001L,4=Lancelot,5=12,8=1,9=900,10=0}} 6={0={3=7002L,4=Gawain,5=10,8=1,9=700,10=0}}",
                "frames 40", "screen");
            Assert.Contains("ID_ASSISTANT_PK_FRAME/OtherPK/slot0/lb_Name: Gawain", screen);
            Assert.Contains("ID_ASSISTANT_PK_FRAME/OtherPK/slot4/lb_Name: Lancelot", screen);
            // Nothing fills slot 1, so the other helpers end after Gawain.
            Assert.DoesNotContain("OtherPK/slot1/", screen);

            // A guild helper costs 10 of the 30 activity points.
            town.Run("click slot4", "click btn_EnterCheckPoint", "frames 30");
            // `ContainsKey` comes first, so requests without an applied role id don't match.
            // `Convert.ToInt64` reads the long 7001 from the L-suffixed value.
            Assert.True(Town.Sent(OpCode.Raise_SidekickCustomOpCode, p => p.ContainsKey(OpParam.SidekickApplyRoleId) && Convert.ToInt64(p[OpParam.SidekickApplyRoleId]) == 7001));
            // The answer (type 3) names 7001 as the accepted helper.
            screen = town.Run("reply 160 0=3b 1=0b 3=7001L 4=2b", "frames 40", "screen");
            // The role data keeps the helper id, and the helper screen closes.
            Assert.Equal(7001, Hero.MyHero.myRoleData.m_nSidekickID);
            Assert.DoesNotContain("ID_ASSISTANT_PK_FRAME/OtherPK", screen);
        }
    }

    [Fact]
    public void WardrobeWearsAPieceOnlyOnceTheServerGaveIt()
    {
        using (var town = Town.Enter())
        {
            // The wardrobe opens on its piece list. The clicks on the first piece are refused
            // because the hero does not own it.
            string screen = town.Run("click btn_Fashion", "frames 40", "click piece0", "click piece0", "frames 40", "screen");
            Assert.Contains("ID_FASHION_AVATAR_FRAME", screen);
            // The first list row is the Moonlight set.
            Assert.Contains("list/0_template(Clone)/lb_FashionName: SetMoonlight", screen);
            // A piece not owned is not worn.
            Assert.Contains("FontEffect(Clone): FashionNotExist", screen);
            // No equip change goes out for a piece not owned.
            Assert.False(Town.Raised(OpCode.Raise_ChangeEquip));

            // The coat from the server (an item event with the fashion part at 11: int keys 0 unexpired, 1 the end, year 3500).
            town.Run(Event(3, "{1=2b,2=8101,3=1,4=1,5=21201,6={},7={},8={},9=-1,10=0b,20=0b,11={0i=true,1i=1104177312000000000L}}"), "frames 40",
                "click btn_ChangeFashion", "frames 30");
            // The change-fashion click sends the coat's uid, 8101, unboxed as an int.
            Assert.True(Town.Raised(OpCode.Raise_ChangeEquip, h => (int)h[OpParam.ChangeEquip_ItemUid] == 8101));
            // The answer (event 69) confirms the coat is on, and the parts-and-attributes page
            // shows its bonus.
            screen = town.Run(Event(69, "{2=8101,3=true}"), "frames 40", "click btn_PartsAndAttr", "frames 30", "screen");
            // The role data's first fashion slot now holds the coat, marked equipped.
            Assert.Equal(8101, Hero.MyHero.myRoleData.FashionEquipments[0].ItemUID);
            Assert.True(Hero.MyHero.myRoleData.FashionEquipments[0].m_bEquipped);
            // The worn coat shows +30 as its first attribute.
            Assert.Contains("list/0_template(Clone)/go_attrs/attr0: +30", screen);
        }
    }

    /// <summary>A pet's aptitude request (Rasie_PetData, MakeClass): cover 1 keeps the rolled set; type 0 rolls, 1 feeds.</summary>
    static bool SentAptitude(byte cover, byte type)
    {
        // The aptitude request is the `Recycle` pet operation. Parameter 2 is the cover flag and
        // parameter 3 the type, each unboxed as a byte.
        return SentPet(PetOperateEvent.Recycle, h => (byte)h[OpParam.PetData_OperateParam2] == cover && (byte)h[OpParam.PetData_OperateParam3] == type);
    }

    [Fact]
    public void PetFeedingRaisesAnAptitudeAndARolledAptitudeSetIsKeptOnTheServersAnswers()
    {
        using (var town = Town.Enter())
        {
            // On the feeding page with the feeding box checked and no feeding item, the use click
            // is refused.
            PetScreen(town, "click btn_feeding", "frames 10", "click ID_PET_TRAIN_FRAME/page7/ck_feeding", "click btn_use", "frames 30");
            Assert.Contains("FontEffect(Clone): NotEnoughFeedingItem", town.Run("screen"));
            // No feeding request (cover 0, type 1) went out.
            Assert.False(SentAptitude(0, 1));

            // Without the aptitude potion the roll opens the shop on it (GameDefine 44's store 21500); it is bought with gems.
            string screen = town.Run("click ID_PET_TRAIN_FRAME/page7/ck_quality", "click btn_use", "frames 30", "click btn_Plus", "frames 30", "screen");
            Assert.Contains("ID_BUY_ITEM_FRAME/slot/icon [pet_potion]", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughGem", screen);
            // No roll request (cover 0, type 0) went out.
            Assert.False(SentAptitude(0, 0));
            // After this self-data change the shop's OK goes through and sends a purchase.
            town.Run("event 199 254=0 245={213=3b,214=0,215=100}", "frames 10", "click ID_BUY_ITEM_FRAME/btn_OK", "frames 10");
            // The purchase is a cost request of type `COST_COUNT` on store 21500. `Convert.ToByte`
            // reads the type however it was stored.
            Assert.True(Town.Raised(OpCode.Raise_Use_Item, h => Convert.ToByte(h[OpParam.UseItem_type]) == (byte)CostMoneyAndGetItemType.COST_COUNT
                && (int)h[OpParam.UseItem_param] == 21500));
            // Back to feeding for the next use click.
            town.Run("click ID_PET_TRAIN_FRAME/page7/ck_feeding");

            // A feeding potion and an aptitude potion (GameDefine 131 and 44) from the server.
            town.Run("event 199 254=0 245={213=22b,214=0,215=47}", Event(3, "{1=2b,2=2150,3=2,4=2,5=21500,6={},7={},8={},9=-1,10=0b,20=0b}"),
                Event(3, "{1=2b,2=2151,3=2,4=2,5=21501,6={},7={},8={},9=-1,10=0b,20=0b}"), "frames 10", "click btn_use", "frames 10");
            // With both items held, the use click sends the feeding request.
            Assert.True(SentAptitude(0, 1));
            // The answer (operation 3, key 7 = 1 feeding) gains 20 on the first aptitude, shown as
            // +20 on attr12.
            screen = town.Run(Event(245, "{0=3b,1=501,2=0b,3=0,7=1b,4=0,5=[20,0,0,0,0,0],6=0,10=900,8=[1520,1500,1500,1500,1500,1500]}"), "frames 10", "screen");
            Assert.Contains("ID_PET_TRAIN_FRAME/page7/attr12: +20", screen);

            town.Run("click ID_PET_TRAIN_FRAME/page7/ck_quality", "click btn_use", "frames 10");
            // With the quality box checked, the use click sends the roll request.
            Assert.True(SentAptitude(0, 0));
            // The roll answer (key 7 = 0) carries the rolled set in key 4. Attr6 keeps the current
            // 1520 while attr12 shows the rolled 1800.
            screen = town.Run(Event(245, "{0=3b,1=501,2=0b,3=0,7=0b,4=[1800,1700,1600,1500,1400,1300]}"), "frames 10", "screen");
            Assert.Contains("ID_PET_TRAIN_FRAME/page7/attr6: 1520", screen);
            Assert.Contains("ID_PET_TRAIN_FRAME/page7/attr12: 1800", screen);
            town.Run("click btn_save", "frames 10");
            // Saving sends the same request with cover 1.
            Assert.True(SentAptitude(1, 0));
            // The answer (key 2 = 1, kept) makes the rolled 1800 current.
            screen = town.Run(Event(245, "{0=3b,1=501,2=1b,3=0,7=0b}"), "frames 10", "screen");
            Assert.Contains("ID_PET_TRAIN_FRAME/page7/attr6: 1800", screen);
            // Dropping "\r" before matching "\n" checks that attr17 is blank on either line
            // ending.
            Assert.Contains("ID_PET_TRAIN_FRAME/page7/attr17: \n", screen.Replace("\r", ""));
        }
    }

    [Fact]
    public void PetFeedingThatRaisesTwoAptitudesShowsBothNewAptitudes()
    {
        using (var town = Town.Enter())
        {
            PetScreen(town, "click btn_feeding", "frames 10", "click ID_PET_TRAIN_FRAME/page7/ck_feeding",
                "event 199 254=0 245={213=22b,214=0,215=47}", Event(3, "{1=2b,2=2150,3=2,4=2,5=21500,6={},7={},8={},9=-1,10=0b,20=0b}"),
                Event(3, "{1=2b,2=2151,3=2,4=2,5=21501,6={},7={},8={},9=-1,10=0b,20=0b}"), "frames 10", "click btn_use", "frames 10");
            // The gain's "+N" gives way to the new aptitude after two seconds (frames at 30 a second).
            string screen = town.Run(Event(245, "{0=3b,1=501,2=0b,3=0,7=1b,4=0,5=[20,10,0,0,0,0],6=0,10=900,8=[1520,1510,1500,1500,1500,1500]}"), "frames 80", "screen");
            // Both aptitudes show their new values, 1500 + 20 and 1500 + 10.
            Assert.Contains("ID_PET_TRAIN_FRAME/page7/attr6: 1520", screen);
            Assert.Contains("ID_PET_TRAIN_FRAME/page7/attr7: 1510", screen);
            // Once the gains give way, the attr12 gain label is blank.
            Assert.Contains("ID_PET_TRAIN_FRAME/page7/attr12: \n", screen.Replace("\r", ""));
        }
    }

    [Fact]
    public void PetGuardPageShowsTheServersSlotsAndGuardAndReleasesTheGuardOnItsAnswer()
    {
        using (var town = Town.Enter())
        {
            PetScreen(town, "click btn_shouhu", "frames 10");
            // Opening the guard page asks for the guard info.
            Assert.True(SentPet(PetOperateEvent.GuardInfo));
            // No guard slot open yet: the blood star can't take a pet.
            string screen = town.Run(Event(245, "{0=19b,1=1}"), "frames 10", "click ID_PET_TRAIN_FRAME/page5/btn_select", "frames 30", "screen");
            Assert.Contains("ID_PET_TRAIN_FRAME/page5/lb_name: BloodStar", screen);
            // The refusal names the rank that unlocks the slot.
            Assert.Contains("FontEffect(Clone): PetClassAchieve30", screen);

            // Guard info with key 1 = 5, then the guard list (operation 16) with Swift (uid 502)
            // at key 12 = 4.
            screen = town.Run(Event(245, "{0=19b,1=5}"), Event(245, "{0=16b,1={0={0=21002,1=502,2=1,3=0,4=0b,5=0b,6=2b,7=0,8=[1600,1600,1600,1600,1600,1600],9=0,10=[0],11=Swift,12=4}}}"),
                "frames 10", "screen");
            // The guard's name carries its level.
            Assert.Contains("ID_PET_TRAIN_FRAME/page5/lb_petName: SwiftLV1", screen);
            // The page opened on an empty slot (its icon hidden); the guard's icon shows again (PetConfig 21002's).
            Assert.Contains("ID_PET_TRAIN_FRAME/page5/petInfo_icon [pet_hawk]", screen);
            // The blood star's first stat shows +6 from the guard.
            Assert.Contains("ID_PET_TRAIN_FRAME/page5/info_Blood/petInfo1: +6", screen);
            // Four slots open (attack, defence, resistance, health): dodge's and critical's stars stay locked.
            PetGuardFrame guard = UnityPlayer.Player.Find("UIRoot(Clone)/ID_PET_TRAIN_FRAME/page5").GetComponent<PetGuardFrame>();
            Assert.False(guard.sp_AttackLock.activeSelf || guard.sp_AgainstLock.activeSelf || guard.sp_KangLock.activeSelf);
            Assert.True(guard.sp_ShanLock.activeSelf && guard.sp_BaoLock.activeSelf);
            // The other stars: defence's slot is open, dodge's (the fifth) is not; back on the blood star.
            screen = town.Run("click ID_PET_TRAIN_FRAME/page5/btn2_name", "frames 10", "screen");
            Assert.Contains("ID_PET_TRAIN_FRAME/page5/lb_name: FangStar", screen);
            // The fifth star is still locked and refuses with its own rank. The first star's
            // button then brings back the blood star.
            screen = town.Run("click ID_PET_TRAIN_FRAME/page5/btn5_name", "frames 30", "click ID_PET_TRAIN_FRAME/page5/btn1_name", "frames 10", "screen");
            Assert.Contains("FontEffect(Clone): PetClassAchieve35", screen);
            Assert.Contains("ID_PET_TRAIN_FRAME/page5/lb_name: BloodStar", screen);

            town.Run("click ID_PET_TRAIN_FRAME/page5/btn_Cancel", "frames 10");
            // Cancel sends a `Create` operation with parameter 0 and Swift's uid as parameter 2.
            Assert.True(SentPet(PetOperateEvent.Create, h => (int)h[OpParam.PetData_OperateParam] == 0 && (int)h[OpParam.PetData_OperateParam2] == 502));
            // The answer (operation 18) for uid 502 clears the guard: its stats block is gone and
            // its name blank.
            screen = town.Run(Event(245, "{0=18b,1=0,2=502}"), "frames 10", "screen");
            Assert.DoesNotContain("page5/info_Blood", screen);
            Assert.Contains("ID_PET_TRAIN_FRAME/page5/lb_petName: \n", screen.Replace("\r", ""));
        }
    }

    [Fact]
    public void PetPiecesShowTheServersCountsAndCombineAPetOnlyWhenEnoughAreHeld()
    {
        using (var town = Town.Enter())
        {
            PetScreen(town, "click ID_PET_TRAIN_FRAME/btn_suipian", "frames 10");
            // The pieces page asks for the held pieces.
            Assert.True(SentPet(PetOperateEvent.Piece));
            // The lynx (PetConfig 21500) takes ten of piece 21502; four held can't make it.
            string screen = town.Run(Event(245, "{0=13b,1={21502=4}}"), "frames 10", "click 0_template(Clone)/cb_petElem", "frames 30", "screen");
            Assert.Contains("ID_PET_TUJIAN_FRAME/petPiece/dyContentPanel/list/0_template(Clone)/pieceNum: 4/10", screen);
            Assert.Contains("FontEffect(Clone): PetCombineLack", screen);
            // No combination request goes out at 4 of 10.
            Assert.False(SentPet(PetOperateEvent.Combination));

            // The piece event adds 6 and gives the new count, 10 (key 3), so 4 + 6 reach the 10
            // needed. The next click asks for confirmation.
            screen = town.Run(Event(245, "{0=20b,1=21502,2=6,3=10}"), "frames 10", "click 0_template(Clone)/cb_petElem", "frames 10", "screen");
            Assert.Contains("0_template(Clone)/pieceNum: 10/10", screen);
            Assert.Contains("MessageBox/loc_Text: PetCombine", screen);
            town.Run("click MessageBox/btn_Ok", "frames 10");
            // After OK, the request names the pet to make, 21500.
            Assert.True(SentPet(PetOperateEvent.Combination, h => (int)h[OpParam.PetData_OperateParam] == 21500));
            // The new-pet answer (operation 11) carries Lynx as uid 503.
            screen = town.Run(Event(245, "{0=11b,1=1b,2={0=21500,1=503,2=1,3=0,4=0b,5=0b,6=0b,7=0,8=[1100,1100,1100,1100,1100,1100],9=0,10=[0],11=Lynx}}"), "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): OnUsePetEgg", screen);
            // The new pet joins the role's pet list.
            Assert.Contains(Hero.MyHero.myRoleData.m_Pets, pet => pet != null && pet.m_Name == "Lynx");
        }
    }

    [Fact]
    public void PetInheritPageRefusesToInheritWithNoPetsPut()
    {
        using (var town = Town.Enter())
        {
            string screen = PetScreen(town, "click btn_chuancheng", "frames 10",
                "click ID_PET_TRAIN_FRAME/page4/btn_Inherit", "frames 30", "screen");
            // The normal inherit box is ticked by default.
            Assert.Contains("ID_PET_TRAIN_FRAME/page4/cb_Normal [x]", screen);
            Assert.Contains("FontEffect(Clone): PetInheritNull", screen);
            // With no pets placed, no inherit request goes out.
            Assert.False(SentPet(PetOperateEvent.Inherit));
        }
    }

    [Fact]
    public void PetSacrificeFeedsAnotherPetToTheListsLastPetOnTheServersAnswer()
    {
        using (var town = Town.Enter())
        {
            // Listing the pets makes the last one the sacrifice's target; a checked row lets the swallow button be tapped; with two pets none is left to offer.
            string screen = PetScreen(town, "click btn_xianji", "frames 10",
                "click ID_PET_TRAIN_FRAME/page2/btn_selectPetList", "frames 10", "click ID_PET_TRAIN_FRAME/page2/petList/dyContentPanel/list/1_template(Clone)/cb_PetElem",
                "click ID_PET_TRAIN_FRAME/page2/btn_tunShi", "frames 30", "screen");
            // Both pets are taken by the list and the target, so the swallow button only shows
            // NopetCanXianJI and no offer window opens.
            Assert.Contains("FontEffect(Clone): NopetCanXianJI", screen);
            Assert.DoesNotContain("IN_PET_TUNSHI_FRAME", screen);

            // A third pet, Kit (uid 503), arrives and becomes the list's last row. Row 2 is
            // checked, and the offer window's first row is picked.
            screen = town.Run(Event(245, "{0=11b,1=1b,2={0=21002,1=503,2=1,3=0,4=0b,5=0b,6=0b,7=0,8=[1600,1600,1600,1600,1600,1600],9=0,10=[0],11=Kit}}"), "frames 10",
                "click ID_PET_TRAIN_FRAME/page2/btn_selectPetList", "frames 10", "click ID_PET_TRAIN_FRAME/page2/petList/dyContentPanel/list/2_template(Clone)/cb_PetElem",
                "click ID_PET_TRAIN_FRAME/page2/btn_tunShi", "frames 10",
                "click IN_PET_TUNSHI_FRAME/dyContentPanel/list/0_template(Clone)/cb_Item", "frames 5", "screen");
            // The window names Kit as the one fed, and offers Swift.
            Assert.Contains("IN_PET_TUNSHI_FRAME/loc_ItemName: Kit", screen);
            Assert.Contains("IN_PET_TUNSHI_FRAME/dyContentPanel/list/0_template(Clone)/loc_ItemName: Swift", screen);
            town.Run("click IN_PET_TUNSHI_FRAME/btn_UpdateSkill", "frames 10", "click MessageBox/btn_Ok", "frames 10");
            // The sacrifice names target 503 in parameter 1 and an int array of offered uids in
            // parameter 2, whose first is 502.
            Assert.True(SentPet(PetOperateEvent.Sacrifice, h => (int)h[OpParam.PetData_OperateParam] == 503 && ((int[])h[OpParam.PetData_OperateParam2])[0] == 502));
            // The level answer (operation 2) raises 503 to level 5, then the removal (operation
            // 15) drops uid 502.
            screen = town.Run(Event(245, "{0=2b,1=true,2=5,3=10,4=300,5=503}"), Event(245, "{0=15b,1={0i=502}}"), "frames 10", "screen");
            // The list's third row shows Kit's new level.
            Assert.Contains("page2/petList/dyContentPanel/list/2_template(Clone)/lb_PetLevel: Lv.5", screen);
            // Swift is gone from the role's pets.
            Assert.DoesNotContain(Hero.MyHero.myRoleData.m_Pets, pet => pet != null && pet.m_nPetUID == 502);
        }
    }

    /// <summary>
    /// The same new-pet answer the previous test sends inline: pet 21002 as uid 503, named Kit.
    /// </summary>
    const string Kit = "{0=11b,1=1b,2={0=21002,1=503,2=1,3=0,4=0b,5=0b,6=0b,7=0,8=[1600,1600,1600,1600,1600,1600],9=0,10=[0],11=Kit}}";

    [Fact]
    public void PetSacrificeFeedsTheCheckedPetNotTheListsLast()
    {
        using (var town = Town.Enter())
        {
            // Kit is added before the list is opened, so Swift is in row 1 and Kit last. Row 1 is
            // checked.
            string screen = PetScreen(town, "click btn_xianji", "frames 10", Event(245, Kit), "frames 10",
                "click ID_PET_TRAIN_FRAME/page2/btn_selectPetList", "frames 10", "click ID_PET_TRAIN_FRAME/page2/petList/dyContentPanel/list/1_template(Clone)/cb_PetElem",
                "click ID_PET_TRAIN_FRAME/page2/btn_tunShi", "frames 10",
                "click IN_PET_TUNSHI_FRAME/dyContentPanel/list/0_template(Clone)/cb_Item", "frames 5", "screen");
            // The checked Swift, not Kit, is the one fed.
            Assert.Contains("IN_PET_TUNSHI_FRAME/loc_ItemName: Swift", screen);
            town.Run("click IN_PET_TUNSHI_FRAME/btn_UpdateSkill", "frames 10", "click MessageBox/btn_Ok", "frames 10");
            // Against the previous test, the roles swap: target 502, offered 503.
            Assert.True(SentPet(PetOperateEvent.Sacrifice, h => (int)h[OpParam.PetData_OperateParam] == 502 && ((int[])h[OpParam.PetData_OperateParam2])[0] == 503));
        }
    }

    [Fact]
    public void PetSkillSlotOpensOnlyWithItsStoneAndOnTheServersAnswer()
    {
        using (var town = Town.Enter())
        {
            // One slot past the opened ones (RoleDataRaw's 1) is locked; its stone (GameDefine 43) is short: the shop offers it.
            string screen = PetScreen(town, "click ID_PET_TRAIN_FRAME/btn_PetSkill", "frames 10",
                "click ID_PET_AVATAR_FRAME/slot2", "frames 30", "screen");
            Assert.Contains("ID_PET_AVATAR_FRAME/lb_PetName: Fang", screen);
            // The locked slot shows its lock sprite.
            Assert.Contains("ID_PET_AVATAR_FRAME/slot2/lockSprite", screen);
            Assert.Contains("MessageBox/loc_Text: OpenPetSkillHoleDes", screen);
            screen = town.Run("click MessageBox/btn_Ok", "frames 10", "screen");
            // Confirming without the stone opens the shop on it instead of asking the server.
            Assert.Contains("ID_BUY_ITEM_FRAME/slot/icon [pet_skill_stone]", screen);
            // No open-slot request yet.
            Assert.False(SentPet(PetOperateEvent.OpenSlot));

            // After the shop closes, one stone arrives (item 21503, uid 2152). The slot click and
            // OK then send the request.
            town.Run("click ID_BUY_ITEM_FRAME/btn_Close", "frames 5", "event 199 254=0 245={213=22b,214=0,215=47}",
                Event(3, "{1=2b,2=2152,3=1,4=1,5=21503,6={},7={},8={},9=-1,10=0b,20=0b}"), "frames 10", "click ID_PET_AVATAR_FRAME/slot2", "frames 30", "click MessageBox/btn_Ok", "frames 10");
            Assert.True(SentPet(PetOperateEvent.OpenSlot));
            // The answer (operation 5) opens the slot, and its lock sprite is gone.
            screen = town.Run(Event(245, "{0=5b,1=0,2=2b}"), "frames 30", "screen");
            Assert.DoesNotContain("ID_PET_AVATAR_FRAME/slot2/lockSprite", screen);
        }
    }

    [Fact]
    public void PetSkillLevelsUpOnABookFedToItAndTheServersAnswer()
    {
        using (var town = Town.Enter())
        {
            // The server's skill books (item 21510, PetSkill 21510) and the first one worn in slot 0 (2 the book, 3 the slot).
            string screen = PetScreen(town, "click ID_PET_TRAIN_FRAME/btn_PetSkill", "frames 10",
                Event(245, "{0=10b,1={0={0=21510,1=2160,2=0,3=1b,4=0},1={0=21510,1=2161,2=0,3=1b,4=0}}}"), Event(245, "{0=6b,1=true,2=2160,3=0,4=-1}"),
                "frames 10", "click ID_PET_AVATAR_FRAME/slot0", "frames 30", "screen");
            // The worn book shows at level 1, and its tooltip offers LevelUp.
            Assert.Contains("ID_PET_AVATAR_FRAME/slot0/lb_Level: Lv.1", screen);
            Assert.Contains("t_PetSkill/go_Btn/go_Two/btn_two0/loc: LevelUp", screen);

            // The level-up window opens, and its first row is picked to feed.
            screen = town.Run("click btn_two0", "frames 10", "click ID_PET_SKILL_UPDATE_FRAME/dyContentPanel/list/0_template(Clone)/cb_Item", "frames 5", "screen");
            // The skill starts at 0 of 100 experience.
            Assert.Contains("ID_PET_SKILL_UPDATE_FRAME/lb_Exp: 0/100", screen);
            // The offered row is the other bite book.
            Assert.Contains("ID_PET_SKILL_UPDATE_FRAME/dyContentPanel/list/0_template(Clone)/loc_ItemName: PetSkillBite", screen);
            town.Run("click ID_PET_SKILL_UPDATE_FRAME/btn_UpdateSkill", "frames 10");
            // The update names the worn book (2160) and an int array of fed books starting with
            // 2161.
            Assert.True(SentPet(PetOperateEvent.UpdateSkill, h => (int)h[OpParam.PetData_OperateParam] == 2160 && ((int[])h[OpParam.PetData_OperateParam2])[0] == 2161));
            // The answer (operation 7) moves 2160 to level 2, and operation 12 removes 2161 from
            // the skill items.
            screen = town.Run(Event(245, "{0=7b,1=true,2=2160,3=2b,4=0,5=100}"), Event(245, "{0=12b,1=[2161]}"), "frames 30", "screen");
            Assert.Contains("ID_PET_AVATAR_FRAME/slot0/lb_Level: Lv.2", screen);
            // No skill items remain after the fed book is removed.
            Assert.Empty(PetManager.MyPetManager.m_PetSkillItems);
        }
    }

    [Fact]
    public void FeatherGoesIntoAnOpenWingSlotOnTheServersAnswerAndNotIntoAClosedOne()
    {
        using (var town = Town.Enter())
        {
            // Wing 21410 opens one feather slot (WingConfig nSocketNum); feathers come as EV_ADD_EQUIP_FEATHER_EX (6).
            town.Run(SelfData(ItemOPType.IOT_EXP, 5), "frames 30", "click btn_Wing", "frames 30", Event(64, "{0=0b,1=0b,2=21410,4=0}"), "frames 30",
                "click ID_WING_FRAME/btn_Feather", "frames 30", "click ID_WING_FEATHER_FRAME/btn_Bag", "frames 30",
                Event(6, "{1=2b,2=2101,4=1,5=21411}"), Event(6, "{1=2b,2=2102,4=1,5=21412}"), "frames 30");
            // The gale feather belongs in the second slot, which this wing keeps closed.
            string screen = town.Run("click ID_WING_BAG_FRAME/grid/slot1", "click ID_WING_BAG_FRAME/grid/slot1", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): WingSlotNotOpen", screen);
            // No feather request (operation 2) goes out for a closed slot.
            Assert.False(SentWing(2));

            town.Run("click ID_WING_BAG_FRAME/grid/slot0", "click ID_WING_BAG_FRAME/grid/slot0", "frames 30");
            // The first slot's feather is sent by its uid, matched as a boxed int.
            Assert.True(Town.Raised(OpCode.Raise_Wings, h => Equals(h[OpParam.Wings_uid], 2101)));
            // The server takes the feather from the bag and sends the wing's feathers (0 = 3: 2 their item ids by slot).
            screen = town.Run(Event(6, "{1=1b,2=2101,4=0,5=21411}"), Event(64, "{0=3b,1={0=21410,1=0b,2=[21411]}}"), "frames 30", "screen");
            Assert.Contains("ID_WING_FEATHER_FRAME/slot0/icon [feather_swift]", screen);
            // The first bag slot is now empty, while the gale feather stays in the second.
            Assert.DoesNotContain("ID_WING_BAG_FRAME/grid/slot0/icon", screen);
            Assert.Contains("ID_WING_BAG_FRAME/grid/slot1/icon [feather_gale]", screen);
        }
    }

    [Fact]
    public void WornFashionIntensifiesWithItsMaterialOnTheServersAnswer()
    {
        using (var town = Town.Enter())
        {
            // The coat from the server, worn (as in the wardrobe's test), and one of the two silks its upgrade takes (ItemUpgradeConfig).
            const string Coat = "{1=1b,2=8101,3=0,4=1,5=21201,6={},7={},8={},9=-1,10=LEVELb,20=RESULTb,11={0i=true,1i=1104177312000000000L}}";
            // The coat arrives, is worn as in the wardrobe test, and the attribute page opens.
            // Then one silk (item 21420, uid 2103) arrives.
            town.Run("click btn_Fashion", "frames 30", Event(3, Coat.Replace("LEVEL", "0").Replace("RESULT", "0")), "frames 30",
                "click btn_ChangeFashion", "frames 30", Event(69, "{2=8101,3=true}"), "frames 30", "click btn_PartsAndAttr", "frames 30",
                Event(3, "{1=2b,2=2103,3=1,4=1,5=21420,6={},7={},8={},9=-1,10=0b,20=0b}"), "frames 30");
            // One of the two silks held, so the intensify click is refused.
            string screen = town.Run("click ID_FASHION_AVATAR_FRAME/btn_FashionIntensify", "frames 30", "click ID_FASHION_INTENSIFY_FRAME/btn_Intensify", "frames 30", "screen");
            Assert.Contains("ID_FASHION_INTENSIFY_FRAME/material/lb_materialNum: 1/2", screen);
            Assert.Contains("FontEffect(Clone): NotEnoughItem", screen);
            Assert.False(SentCost(29)); // cost type 29, CostOperate_UpEquip

            // The same silk uid comes back with count 2, which lets the click through.
            town.Run(Event(3, "{1=1b,2=2103,3=1,4=2,5=21420,6={},7={},8={},9=-1,10=0b,20=0b}"), "frames 30", "click ID_FASHION_INTENSIFY_FRAME/btn_Intensify", "frames 30");
            // `Equals` with `(byte)29` requires the type boxed as a byte; the parameter is the
            // coat's uid.
            Assert.True(Town.Raised(OpCode.Raise_Use_Item, h => Equals(h[OpParam.UseItem_type], (byte)29)
                && Equals(h[OpParam.UseItem_param], 8101)));
            // The server uses the silks up and sends the coat at upgrade level 1 (20 = 1: upgraded).
            screen = town.Run(Event(3, "{1=1b,2=2103,3=0,4=0,5=21420,6={},7={},8={},9=-1,10=0b,20=0b}"), Event(3, Coat.Replace("LEVEL", "1").Replace("RESULT", "1")),
                "frames 30", "click btn_PartsAndAttr", "frames 30", "screen");
            // After that single click the attribute row is not in the dump.
            Assert.DoesNotContain("go_attrs/attr0", screen);
            // The second click brings the attribute page back.
            screen = town.Run("click btn_PartsAndAttr", "frames 30", "screen");
            Assert.Contains("ID_FASHION_INTENSIFY_FRAME/material/lb_materialNum: 0/2", screen);
            // The upgraded coat shows +45 where level 0 showed +30.
            Assert.Contains("list/0_template(Clone)/go_attrs/attr0: +45", screen);
        }
    }

    [Fact]
    public void CaughtSoulStoneIsEquippedFromItsTooltipOnceTheHerosLevelOpensASlot()
    {
        using (var town = Town.Enter())
        {
            // One stone (uid 9001) is caught into the bag.
            town.Run("click btn_CatchSoul", "frames 30", "reply 229 1={0=1,1=0,2=0,3=0,4=0}", "frames 30",
                Event(4, "{1=2b,2=9001,4=1,5=21001,6={1=-1,2=0,3=1}}"), "frames 30");
            // The first soul stone slot opens at level 25 (SoulManager): at level 1 the tooltip's Equip is refused.
            string screen = town.Run("click ID_SOUL_STONE_BAG_FRAME/slot0", "frames 30", "click t_SoulStone/go_Btn/go_Two/btn_two0", "frames 30", "screen");
            Assert.Contains("ToolTipManager/Tooltip0/t_SoulStone/go_Btn/go_Two/btn_two0: Equip", screen);
            Assert.Contains("FontEffect(Clone): SoulTip2", screen);
            // No stone-equip request goes out below the slot's level.
            Assert.False(Town.Raised(OpCode.Raise_ByStoneChape));

            // Level 25 via the experience self-data change; the same tooltip click then asks.
            town.Run(SelfData(ItemOPType.IOT_EXP, 25), "frames 30", "click ID_SOUL_STONE_BAG_FRAME/slot0", "frames 30", "click t_SoulStone/go_Btn/go_Two/btn_two0", "frames 30");
            // The request carries the stone's uid, matched as a boxed int.
            Assert.True(Town.Raised(OpCode.Raise_ByStoneChape, h => Equals(h[OpParam.Raise_ByStoneChape_itemguid], 9001)));
            // The server's stone update with its slot (6: 1 the slot, 2 the experience, 3 the level) takes it out of the bag.
            screen = town.Run(Event(4, "{1=1b,2=9001,4=1,5=21001,6={1=0,2=0,3=1}}"), "frames 30", "screen");
            Assert.Contains("ID_SOUL_STONE_BAG_FRAME/slot0/m_name: " + Environment.NewLine, screen);
            // The role's first equipped soul stone is 9001.
            Assert.Equal(9001, Hero.MyHero.myRoleData.EquippedSoulStones[0].ItemUID);
        }
    }

    [Fact]
    public void FinishedMissionIsHandedInAtItsNpcAndTheNextOneBecomesCurrent()
    {
        using (var town = Town.Enter())
        {
            // Mission 2101 is handed in to NPC 1900: while it runs the NPC offers only its own function.
            string screen = town.Run("reply 196 1={0=2101,1=0}", "frames 30", "touch Npc1900", "frames 150", "screen");
            Assert.Contains("ID_NPC_FRAME/root/elem0/cotent: PowerRoad", screen);
            // The hand-in entry is absent.
            Assert.DoesNotContain("cotent: ReportToElder", screen);

            // The NPC frame is closed first. With status 1 the touch opens it again, now listing
            // ReportToElder ahead of PowerRoad.
            screen = town.Run("click ID_NPC_FRAME/btn_close", "frames 5", "reply 196 1={0=2101,1=1}", "frames 30", "touch Npc1900", "frames 150", "screen");
            Assert.Contains("ID_NPC_FRAME/root/elem0/cotent: ReportToElder", screen);
            Assert.Contains("ID_NPC_FRAME/root/elem1/cotent: PowerRoad", screen);
            screen = town.Run("click ID_NPC_FRAME/root/elem0", "frames 30", "screen");
            // The hand-in entry sends mission 2101 with status 1, both matched as boxed ints.
            Assert.True(Town.Raised(OpCode.Raise_TaskSubmit, h => Equals(h[OpParam.TaskSubmit_missionid], 2101)
                && Equals(h[OpParam.TaskSubmit_missionstatus], 1)));
            // The hand-in makes Mission2102 current and closes the NPC frame, without a new
            // mission reply.
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/task/taskLable: Mission2102", screen);
            Assert.DoesNotContain("ID_NPC_FRAME", screen);
        }
    }

    [Fact]
    public void SkillTrainingRisesOnTheServersAnswerUpToTheHerosLevel()
    {
        using (var town = Town.Enter())
        {
            // The role's training levels come with ENTER_GAME (key 38, one a row of SkillTraining).
            string screen = town.Run("click btn_Skill", "frames 10", SkillAnswer(OpReourceParam.GetSkillEquip, ""), "frames 10", "click btn_Trainning", "frames 10", "screen");
            Assert.Contains("ID_TRAINNING_FRAME/contentPanel/list/0_template/level: Lv.0", screen);
            town.Run("click btn_levelUp", "frames 10");
            // The level-up click sends a cost request of type 4.
            Assert.True(SentCost(4));
            // EV_CAST_END of cost type 4 (216), the training row (221), its new level (222).
            screen = town.Run(Event(1, "{216=4b,221=0,222=1}"), "frames 10", "screen");
            Assert.Contains("0_template/level: Lv.1", screen);
            // A training goes no higher than the hero's level: the level-1 hero's button is gone.
            Assert.DoesNotContain("0_template/btn_levelUp", screen);
        }
    }
}

/*
 * Drives the town with scripted console lines: server events and replies, clicks, frame waits and
 * screen captures. It then checks two things: that the expected requests were raised toward the
 * server, and that the captured screen text shows the expected labels and icons. Cost and
 * Information call Town.Raised with a predicate for the two request shapes most jobs send. Run
 * enters the town, runs a script and asserts each listed request, all inside one using block.
 * Tests that need checks between two parts of a script enter the town themselves and call town.Run
 * more than once on the same instance. Mistakes feeds the theory with scripts whose outcome is a
 * shown message rather than a request.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Jobs #8-#17 (bag, items and equipment growth) from the town, as the README's rows give them:
/// the console gives the items and answers as the server; each job's request reaches the server
/// stand-in and its answer shows on screen. Then the harmless mistakes their code checks.
/// </summary>
[Collection("Engine")]
public class ItemJobTests
{
    // The spend operations of the jobs (EnumInfo.cs NET_COST_OPERATE, internal to the game).
    const byte CostOperate_UseItem = 23;
    /// <summary>
    /// The remaining spend codes follow. Each is passed to Cost as its type and compared with the
    /// byte read from a request's UseItem_type entry.
    /// </summary>
    const byte CostOperate_OpenBagSlot = 22;
    const byte CostOperate_SellItem = 18;
    const byte CostOperate_SellItemOnce = 20;
    const byte CostOperate_UpSoul = 2;
    const byte CostOperate_InsertGem = 10;
    const byte CostOperate_PullOutGem = 11;
    const byte CostOperate_CombineGem = 12;
    const byte CostOperate_UpEquip = 29;
    const byte CostOperate_ProduceEquip = 36;

    /// <summary>The raised event with code reached the game server (OpRaiseEvent is Lite's operation 253).</summary>
    /// <summary>The spend request (NetLogic.CostMoneyAndOther) of this type with this first parameter.</summary>
    static bool Cost(byte type, int param, int param2 = -1)
    {
        // The stored type goes through Convert.ToByte, so it matches whatever numeric type it was
        // boxed as. param and param2 are unboxed with an int cast, which the && chain reaches only
        // once the type has matched. A param2 of -1, the default, skips the third entry.
        // Cost(CostOperate_UseItem, 2003) accepts any second parameter, while
        // Cost(ConditionType..., 2004, 2) also needs 2 there.
        return Town.Raised(OpCode.Raise_Use_Item, h => Convert.ToByte(h[OpParam.UseItem_type]) == type && (int)h[OpParam.UseItem_param] == param
            && (param2 == -1 || (int)h[OpParam.UseItem_param2] == param2));
    }

    /// <summary>
    /// Looks for a Raise_GetInformation request of the given type. The value passed as param2 is
    /// compared with Information_Param and, when the request has one, with Information_Param2.
    /// </summary>
    static bool Information(InformationType type, int param2)
    {
        // Both parameters go through Convert.ToInt32, so any integer type sent will match. The
        // ContainsKey test keeps Param2 from being read on requests that lack it. For example,
        // Information(InformationType.Jewelry, 1) accepts a Jewelry request whose Param is 1, or
        // any Param with Param2 equal to 1.
        return Town.Raised(OpCode.Raise_GetInformation, h => Convert.ToByte(h[OpParam.Information_Type]) == (byte)type
            && (Convert.ToInt32(h[OpParam.Information_Param]) == param2 || (h.ContainsKey(OpParam.Information_Param2) && Convert.ToInt32(h[OpParam.Information_Param2]) == param2)));
    }

    /// <summary>
    /// Shared shape for the single-stage jobs. It runs the whole script in a fresh town, asserts
    /// each (sent, what) pair in the order given, and returns the screen text for the caller's
    /// Assert.Contains checks. With no pairs, as in the rune-bag test, only the screen text comes
    /// back.
    /// </summary>
    static string Run(string[] lines, params (Func<bool> sent, string what)[] requests)
    {
        // The using block disposes the town both when Run returns and when one of the request
        // assertions throws.
        using (var town = Town.Enter())
        {
            // Every line runs before any request is checked, so a request raised at any point in
            // the script counts for its pair.
            string screen = town.Run(lines);
            // The pairs are checked in the order the caller listed them, and the first one that
            // fails stops the rest.
            foreach (var request in requests)
            {
                // Town.Raised is static but is queried here while the town is still entered. A
                // failure names the job through what, giving messages such as "no request for the
                // potion used".
                Assert.True(request.sent(), "no request for " + request.what);
            }
            // The screen text is handed back only after every listed request has been found.
            return screen;
        }
    }

    /// <summary>#8 Open the bag, sort, use items (a potion; a stack of gift boxes through the use-item window).</summary>
    [Fact]
    public void BagOpensSortsAndUsesItems()
    {
        // Opens the bag, sorts it, uses the potion, then opens the gift-box stack in slot2.
        // btn_Plus raises the use-item window's count before btn_OK confirms. The second item
        // event for 2003 carries 4 where the first carried 5, and slot1's label is asserted at 4.
        // The screen step comes before btn_OK, while the use-item window is still up.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}",
            "event 3 254=0 245={1=2b,2=2004,3=3,4=3,5=20004,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2003,3=5,4=5,5=20003,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2001,3=1,4=1,5=20001,9=-1,10=0b,20=0b,6={},7={},8={1=0,2=0}}", "frames 10",
            "click btn_Role", "frames 3", "click sort_btn", "click slot1", "frames 20", "click btn_One", "frames 3",
            "event 3 254=0 245={1=1b,2=2003,3=4,4=4,5=20003,9=-1,10=0b,20=0b,6={},7={},8={}}", "click slot2", "frames 20",
            "click btn_two0", "frames 3", "click btn_Plus", "frames 3", "screen", "click btn_OK", "frames 3"
        },
            (() => Cost(CostOperate_UseItem, 2003), "the potion used"),
            (() => Cost((byte)ConditionType.CONDITIONTYPE_ITEM_NUMBER, 2004, 2), "two gift boxes used"));
        // The sword arrived last of the three stacks, yet after sort_btn it is asserted in slot0,
        // with the potion in slot1 and the gift boxes in slot2.
        Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/icon [icon_item_sword]", screen);
        Assert.Contains("page0/slot1/label: 4", screen);
        Assert.Contains("page0/slot2/icon [icon_item_giftbox]", screen);
        Assert.Contains("ID_USE_ITEM_FRAME/slot/icon [icon_item_giftbox]", screen);
        // The window's count of 2 matches the param2 that the gift-box request is checked for.
        Assert.Contains("ID_USE_ITEM_FRAME/ip_Num: 2", screen);
    }

    /// <summary>#8 Unlock bag slots (gems to pay, the server's new count).</summary>
    [Fact]
    public void BagSlotsUnlockForGems()
    {
        // Slot 49 is clicked and confirmed with btn_Ok. The script then replays the two event 199
        // lines with new values: 47 becomes 49 and 100 becomes 94. The Cost check expects 49, the
        // clicked slot.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}", "event 199 254=0 245={213=3b,214=0,215=100}", "frames 5",
            "click btn_Role", "frames 3", "click slot49", "frames 20", "click btn_Ok", "frames 3",
            "event 199 254=0 245={213=22b,214=0,215=49}", "event 199 254=0 245={213=3b,214=0,215=94}", "frames 10", "screen"
        },
            (() => Cost(CostOperate_OpenBagSlot, 49), "slots up to 49 opened"));
        // The label shows 94, the later value sent for the 213=3b entry, not the 100 sent first.
        Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/lb_Dimand: 94", screen);
        // The slot just past the 49 unlocked by the request still shows its lock sprite.
        Assert.Contains("page3/slot50/lockSprite [lock]", screen);
    }

    /// <summary>#9 Sell an item; one-key sale from the store.</summary>
    [Fact]
    public void ItemsSellOneByOneAndAtOnce()
    {
        // Sells the sword from the bag through btn_two1 and btn_Ok. The store's one-key sale then
        // runs with eq2 picked, and its request is checked for parameter 2. An event 199 line for
        // the 213=6b entry follows each sale, first with 120 and then with 200.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}",
            "event 3 254=0 245={1=2b,2=2001,3=1,4=1,5=20001,9=-1,10=0b,20=0b,6={},7={},8={1=0,2=0}}",
            "event 3 254=0 245={1=2b,2=2002,3=1,4=1,5=20002,9=-1,10=0b,20=0b,6={},7={},8={1=0}}", "frames 8", "click btn_Role",
            "frames 3", "click slot0", "frames 20", "click btn_two1", "frames 3", "click btn_Ok", "frames 3",
            "event 3 254=0 245={1=1b,2=2001,3=0,4=0,5=20001,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 199 254=0 245={213=6b,214=0,215=120}", "frames 10", "click btn_Shop", "frames 3", "click OneKeySell_click",
            "frames 2", "click eq2", "click btn_ok", "frames 3", "event 199 254=0 245={213=6b,214=0,215=200}", "frames 10",
            "screen"
        },
            (() => Cost(CostOperate_SellItem, 2001), "the sword sold"),
            (() => Cost(CostOperate_SellItemOnce, 2), "blue equipment sold at once"));
        // The gold label shows 200, the last value the script sent.
        Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/lb_God: 200", screen);
        // For the store, only the one-key button's path is looked for, not any label.
        Assert.Contains("ID_STORE_FRAME/OneKeySell_click", screen);
    }

    /// <summary>
    /// #10 Equip from the bag and take off (the equipment list the town asks for, the server's item
    /// events); the orange blade's tooltip compares it with the worn sword, row by row.
    /// </summary>
    [Fact]
    public void EquipmentGoesOnFromTheBagAndComesOff()
    {
        // The reply to operation 228 gives the worn sword, and item events then put the helm and
        // the blade into the bag. The first screen step captures slot1's tooltip before anything
        // changes. Slot0's helm is equipped, and the sword is then taken off through slot_Weapon.
        // The returned text holds both screen captures, so tooltip rows and the later role frame
        // are checked together.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}",
            "reply 228 1=1b 2={1={2=2001,4=1,5=20001,9=1,10=0b,6={},7={},8={1=0,2=0}}}",
            "event 3 254=0 245={1=2b,2=2002,3=1,4=1,5=20002,9=-1,10=0b,20=0b,6={},7={},8={1=0}}",
            "event 3 254=0 245={1=2b,2=2040,3=1,4=1,5=20040,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 10", "click btn_Role",
            "frames 3", "click slot1", "frames 20", "screen", "click slot0", "frames 20", "click btn_two0", "frames 3",
            "event 3 254=0 245={1=2b,2=2002,3=1,4=1,5=20002,9=2,10=0b,20=0b,6={},7={},8={1=0}}", "frames 5", "click slot_Weapon",
            "frames 20", "click btn_One", "frames 3",
            "event 3 254=0 245={1=1b,2=2001,3=0,4=0,5=20001,9=1,10=0b,20=1b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2001,3=1,4=1,5=20001,9=-1,10=0b,20=0b,6={},7={},8={1=0,2=0}}", "frames 10", "screen"
        },
            (() => Town.Raised(OpCode.Raise_ChangeEquip, h => Convert.ToByte(h[OpParam.ChangeEquip_EquipType]) == (byte)ChangeEquipWay.Equip && (int)h[OpParam.ChangeEquip_ItemUid] == 2002), "the helm put on"),
            (() => Town.Raised(OpCode.Raise_ChangeEquip, h => Convert.ToByte(h[OpParam.ChangeEquip_EquipType]) == (byte)ChangeEquipWay.UnEquip && (int)h[OpParam.ChangeEquip_ItemUid] == 2001), "the sword taken off"));
        // The compare rows are checked by index: HP in row 0, and Damage in row 2 with +150 in
        // green markup.
        Assert.Contains("Tooltip0/t_Equip/go_Compare/compare0/key: HP", screen);
        Assert.Contains("Tooltip0/t_Equip/go_Compare/compare2/key: Damage", screen);
        Assert.Contains("Tooltip0/t_Equip/go_Compare/compare2/value: [00ff00]+150[-]", screen);
        // The tooltip's first two-button label reads Equip, the button the script clicks next on
        // the helm.
        Assert.Contains("Tooltip0/t_Equip/go_Btn/go_Two/btn_two0: Equip", screen);
        // After the swap, the role frame shows the helm. The sword, returned to the bag by the
        // last item event, sits in bag slot0.
        Assert.Contains("ID_ROLE_FRAME/slot_Head/icon [icon_item_helm]", screen);
        Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/icon [icon_item_sword]", screen);
    }

    /// <summary>#11 Break equipment down (the breakdown bag from the server's bag), refine purple equipment.</summary>
    [Fact]
    public void EquipmentBreaksDownAndPurpleEquipmentRefines()
    {
        // The breakdown bag is filled from the reply to operation 238, which holds items 2001 and
        // 2007. btn_keyPut and btn_split then send the breakdown, checked as a disenchant cost
        // with parameter 0. Back in the bag, slot1's second button and btn_Ok send the refine
        // request for 2007.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}", "frames 3", "click btn_Role", "frames 3", "click btn_Split", "frames 5",
            "reply 238 1={1={2=2001,4=1,5=20001,10=0b,6={},7={},8={1=0,2=0}},2={2=2007,4=1,5=20007,10=0b,6={},7={},8={}}} 2={} 3={} 4={}",
            "frames 10", "click btn_keyPut", "frames 3", "click btn_split", "frames 3",
            "event 199 254=0 245={213=15b,214=0,215=30}", "frames 10", "click btn_package", "frames 3",
            "click ID_PACKAGE_FRAME/dyPannel/grid/page0/slot1", "frames 20", "click btn_two1", "frames 3", "click btn_Ok",
            "frames 3", "event 3 254=0 245={1=1b,2=2007,3=0,4=0,5=20007,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2005,3=3,4=3,5=20005,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 10", "screen"
        },
            (() => Cost((byte)COST_ID.COSTID_DISENCHANT, 0), "the sword broken down"),
            (() => Information(InformationType.TiLian, 2007), "the gloves refined"));
        // The energy label shows the 30 sent in the event 199 line that follows the breakdown.
        Assert.Contains("ID_SPLIT_FRAME/energyNum: 30", screen);
        // Once 2007 is emptied and the stack of 2005 arrives, slot0 shows the ore icon.
        Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/icon [icon_item_ore]", screen);
    }

    /// <summary>#12 Strengthen an equipment slot.</summary>
    [Fact]
    public void EquipmentSlotStrengthens()
    {
        // Strengthens the weapon slot. The Cost check takes the SoulSlot value as its parameter
        // rather than an item id. Gold is sent twice around the upgrade's event 1 line: 5000
        // before and 4500 after.
        string screen = Run(new[]
        {
            "reply 228 1=1b 2={1={2=2001,4=1,5=20001,9=1,10=0b,6={},7={},8={1=0,2=0}}}",
            "event 199 254=0 245={213=6b,214=0,215=5000}", "frames 10", "click btn_LevelUp", "frames 5", "click btn_upLevel",
            "frames 3", "event 1 254=0 245={216=2b,221=0,222=8}", "event 199 254=0 245={213=6b,214=0,215=4500}", "frames 10",
            "screen"
        },
            (() => Cost(CostOperate_UpSoul, (int)SoulSlot.SOUL_WEAPON), "the weapon slot strengthened"));
        // The current and next effect lines differ only in the percentage, 5% becoming 10%.
        Assert.Contains("ID_STRENGHT_LEVEL_DETIAL_FRAME/curGo/currentEffect: Attack  +50[00ff00](5%)[-]", screen);
        Assert.Contains("ID_STRENGHT_LEVEL_DETIAL_FRAME/nextGo/nextEffect: Attack  +50[00ff00](10%)[-]", screen);
        // The shown cost of 600 and the final gold of 4500 are each checked just as displayed.
        Assert.Contains("ID_STRENGHT_LEVEL_DETIAL_FRAME/costGo/cost: 600", screen);
        Assert.Contains("lb_God: 4500", screen);
    }

    /// <summary>#13 Inlay a gem, take it out, combine gems.</summary>
    [Fact]
    public void GemsInlayComeOutAndCombine()
    {
        // Inlays gem 2010 into the worn sword through the insert frame, takes it out via dimand0,
        // then combines gems from the bag. Each step's item events set the counts the next step
        // sees. The gem stack goes from 5 to 4 to 5 and ends at 2, beside a new stack of 2013.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}",
            "reply 228 1=1b 2={1={2=2001,4=1,5=20001,9=1,10=0b,6={},7={},8={1=0,2=0}}}",
            "event 3 254=0 245={1=2b,2=2010,3=5,4=5,5=20010,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 199 254=0 245={213=6b,214=0,215=1000}", "frames 10", "click btn_Insert", "frames 3",
            "click ID_INSERT_FRAME/slot_Weapon", "frames 20", "click slot0", "frames 20", "click btn_two0", "frames 3",
            "event 3 254=0 245={1=1b,2=2001,3=1,4=1,5=20001,9=1,10=0b,20=0b,6={},7={},8={1=20010,2=0}}",
            "event 3 254=0 245={1=1b,2=2010,3=4,4=4,5=20010,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 10", "click dimand0",
            "frames 20", "click btn_One", "frames 3",
            "event 3 254=0 245={1=1b,2=2001,3=1,4=1,5=20001,9=1,10=0b,20=0b,6={},7={},8={1=0,2=0}}",
            "event 3 254=0 245={1=1b,2=2010,3=5,4=5,5=20010,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 10", "click btn_Role",
            "frames 3", "click slot0", "frames 20", "click btn_two0", "frames 3", "click slot0", "frames 20", "click btn_One",
            "frames 3", "click btn_Compound", "frames 3",
            "event 3 254=0 245={1=1b,2=2010,3=2,4=2,5=20010,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2013,3=1,4=1,5=20011,9=-1,10=0b,20=11b,6={},7={},8={}}",
            "event 199 254=0 245={213=6b,214=0,215=900}", "frames 10", "screen"
        },
            (() => Cost(CostOperate_InsertGem, 2001), "the gem inlaid"),
            (() => Cost(CostOperate_PullOutGem, 2001), "the gem taken out"),
            (() => Cost(CostOperate_CombineGem, 2010), "the gems combined"));
        // The combined gem, item 2013, is asserted in slot1, and the remaining 2010 stack of 2 in
        // slot0.
        Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot1/icon [icon_gem_attack_2]", screen);
        Assert.Contains("page0/slot0/label: 2", screen);
        // Gold reads 900, the later of the two values sent (1000, then 900).
        Assert.Contains("lb_God: 900", screen);
    }

    /// <summary>
    /// #13 Gem conversion, opened by the activity centre's gem activity (type 18): the bag's gems
    /// fill the gem bag, the one put in offers the other attributes of its quality; without a
    /// target, or with a tap on the attack target (its own kind, whose slot takes no tap), nothing
    /// is sent; with the HP gem picked two attack gems are asked to become HP gems and the server's
    /// gem events show the new gem in the gem bag.
    /// </summary>
    [Fact]
    public void GemsConvertInTheGemActivity()
    {
        // Matches any GemChange request whatever its parameters. It is used alone to prove nothing
        // was sent, and with more terms to check the final request.
        Func<Hashtable, bool> conversion = h => Convert.ToByte(h[OpParam.Information_Type]) == (byte)InformationType.GemChange;
        // Entered directly rather than through Run, because an absent request must be checked
        // between two script parts on the same town.
        using (var town = Town.Enter())
        {
            // The activity list arrives as event 55, giving the entry to click. Slot0's gem is
            // then added, and btn_convert is pressed twice: once with no target, and once after
            // tapping items/slot5.
            string screen = town.Run(
                "event 199 254=0 245={213=22b,214=0,215=47}",
                "event 3 254=0 245={1=2b,2=2010,3=5,4=5,5=20010,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 5",
                "click btn_Activity", "frames 5", "event 55 254=0 245={0={1={0=1041,1=0,2=[0]}},1=0L}", "frames 10",
                "click ID_ACTIVITY_CENTER_FRAME/m_offset/elem(Clone)/btn_Enter", "frames 10", "screen",
                "click ID_GEM_BAG_FRAME/grid/slot0", "frames 20", "click btn_One", "frames 5", "click btn_Add",
                "click btn_convert", "frames 10", "click items/slot5", "frames 3", "click btn_convert", "frames 10");
            Assert.Contains("ID_GEM_BAG_FRAME/grid/slot0/icon [icon_gem_attack_1]", screen);
            // The Assert.False runs after the whole first part, so it covers both presses of
            // btn_convert.
            Assert.False(Town.Raised(OpCode.Raise_GetInformation, conversion), "a conversion without a target");
            // The second part continues on the same town. Tapping slot22 picks the HP gem before
            // the third press, and two event 5 lines leave 3 of gem 2010 and add item 2014.
            screen = town.Run("click items/slot22", "frames 3", "screen", "click btn_convert", "frames 10",
                "event 5 254=0 245={1=1b,2=2010,4=3,5=20010}", "event 5 254=0 245={1=2b,2=2014,4=2,5=20012}", "frames 10",
                "screen");
            // Every parameter is unboxed as int. Param2 is gem 2010, Param3 the count 2 that
            // lb_Num shows, and Param4 is 22, the same number as the tapped items/slot22. Param's
            // 42 is compared as it stands.
            Assert.True(Town.Raised(OpCode.Raise_GetInformation, h => conversion(h) && (int)h[OpParam.Information_Param] == 42
                && (int)h[OpParam.Information_Param2] == 2010 && (int)h[OpParam.Information_Param3] == 2
                && (int)h[OpParam.Information_Param4] == 22), "no conversion of two attack gems into HP gems");
            // These conversion-frame checks read the capture taken after tapping slot22 and before
            // the send.
            Assert.Contains("ID_GEM_CONVERSION_FRAME/needGem/icon [icon_gem_attack_1]", screen);
            Assert.Contains("ID_GEM_CONVERSION_FRAME/items/slot22/icon [icon_gem_hp_1]", screen);
            Assert.Contains("ID_GEM_CONVERSION_FRAME/lb_Num: 2", screen);
            // The gem bag's label shows 3, taken from the first event 5 line.
            Assert.Contains("ID_GEM_BAG_FRAME/grid/slot0/label: 3", screen);
            Assert.Contains("ID_GEM_BAG_FRAME/grid/slot1/icon [icon_gem_hp_1]", screen);
        }
    }

    /// <summary>#14 Wash an equipment's attributes, keep the result.</summary>
    [Fact]
    public void EquipmentAttributesWashAndKeep()
    {
        // Washes the helm's attributes through the rune screen's bag, then keeps the result. The
        // event 57 and event 60 lines answer the wash and the keep.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}",
            "event 3 254=0 245={1=2b,2=2002,3=1,4=1,5=20002,9=-1,10=0b,20=0b,6={1=6,2=20,3=2},7={},8={1=0}}",
            "event 3 254=0 245={1=2b,2=2020,3=3,4=3,5=20020,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 199 254=0 245={213=15b,214=0,215=500}", "frames 12", "click btn_ItemFuwen", "frames 3", "click btn_BackToBag",
            "frames 3", "click slot0", "frames 20", "click btn_One", "frames 3", "click btn_ReFresh", "frames 3",
            "event 57 254=0 245={0i=1b,1i=[6,0,0,1]}", "frames 10", "click btn_Save", "frames 3", "event 60 254=0 245={0i=true}",
            "frames 10", "screen"
        },
            (() => Cost((byte)COST_ID.COSTID_REFRESH, 2002), "the helm washed"),
            (() => Town.Raised(OpCode.Raise_EquipExtraAttr, h => (int)h[OpParam.EquipExtraAttr_uid] == 2002), "the result kept"),
            (() => Town.RaisedCount(OpCode.Raise_Use_Item) == 2 && Town.RaisedCount(OpCode.Raise_EquipExtraAttr) == 1, "the helm chosen (51), washed (50) and kept once each"));
        // The first attribute row is read after the wash answer and the keep, and the cost row
        // shows gold 100.
        Assert.Contains("ID_REFRESH_EQ_FRAME/attrs/kv0/key: ArmorClass", screen);
        Assert.Contains("ID_REFRESH_EQ_FRAME/attrs/kv0/value: 26", screen);
        Assert.Contains("ID_REFRESH_EQ_FRAME/costs/go_Gold/lb_Gold: 100", screen);
    }

    /// <summary>#15 Wear a seal in an open rune slot, refresh its attribute, open another attribute slot.</summary>
    [Fact]
    public void SealsWearRefreshAndOpenAttributeSlots()
    {
        // The event 33 line marks entries 1 and 2 true and 3 through 8 false. The reply to 222
        // then fills the rune bag with seals 2030 and 2031. Seal 2030 is worn from bag slot0,
        // refreshed from its card, and has its second attribute slot opened through row1 with
        // btn_Ok.
        string screen = Run(new[]
        {
            "event 33 254=0 245={1=0,3=0L,20={1=true,2=true,3=false,4=false,5=false,6=false,7=false,8=false}}",
            "event 199 254=0 245={213=6b,214=0,215=5000}", "event 199 254=0 245={213=15b,214=0,215=100}",
            "event 199 254=0 245={213=3b,214=0,215=100}", "frames 10", "click btn_ItemFuwen", "frames 3", "click tab_Fuwen",
            "frames 3", "click btn_bag", "frames 3",
            "reply 222 1={1={2=2030,4=1,5=20030,10=0b,6={1=5,2=10,3=2},7={},8={}},2={2=2031,4=1,5=20031,10=0b,6={1=22,2=50,3=2},7={},8={}}}",
            "frames 10", "click ID_FUWEN_BAG_FRAME/dyPannel/grid/page0/slot0", "frames 20", "click btn_two0", "frames 3",
            "event 3 254=0 245={1=1b,2=2030,3=1,4=1,5=20030,9=1,10=0b,20=0b,6={1=5,2=10,3=2},7={},8={}}", "frames 10",
            "click ID_ITEM_FUWEN_FRAME/dyPannel/grid/0_card(Clone)", "frames 3", "click btn_refresh", "frames 3",
            "event 3 254=0 245={1=1b,2=2030,3=1,4=1,5=20030,9=1,10=0b,20=0b,6={1=5,2=36,3=8},7={},8={}}",
            "event 199 254=0 245={213=6b,214=0,215=4800}", "frames 10", "click ID_ITEM_FUWEN_OPEN_FRAME/rows/row1/btn_open",
            "frames 3", "click btn_Ok", "frames 3",
            "event 3 254=0 245={1=1b,2=2030,3=1,4=1,5=20030,9=1,10=0b,20=0b,6={1=5,2=36,3=8,4=22,5=50,6=2},7={},8={}}",
            "event 199 254=0 245={213=3b,214=0,215=80}", "frames 10", "screen"
        },
            (() => Town.Raised(OpCode.Raise_ZhuangbeiZhuling, h => (int)h[OpParam.Raise_ZhuangbeiZhuling_uid] == 2030), "the seal worn"),
            (() => Cost((byte)COST_ID.COSTID_REFRESHSEAL, 2030), "its attribute refreshed"),
            (() => Cost((byte)COST_ID.COSTID_OPENSEALSLOT, 2), "its second attribute slot opened"));
        Assert.Contains("ID_ITEM_FUWEN_FRAME/dyPannel/grid/0_card(Clone)/lb_Name: seal_attack", screen);
        // Row0's value 36 is the one sent in the refresh's item event, replacing the 10 the seal
        // arrived with.
        Assert.Contains("ID_ITEM_FUWEN_OPEN_FRAME/rows/row0/infor/kv/value: [F9F9CF]+36[-][FFD700] (2-50)[-]", screen);
        // Row1's HP key appears after the last item event adds the seal's 4 to 6 entries.
        Assert.Contains("ID_ITEM_FUWEN_OPEN_FRAME/rows/row1/infor/kv/key: HP", screen);
    }

    /// <summary>#15 The rune bag opened once, its screen closed and opened again: the bag's button is back.</summary>
    [Fact]
    public void TheRuneBagButtonShowsAgainWhenTheRuneScreenReopens()
    {
        // Opens the rune bag, closes it through the avatar frame's btn_Close, and reopens the rune
        // tab. No request is checked, so Run gets no pairs.
        string screen = Run(new[]
        {
            "event 33 254=0 245={1=0,3=0L,20={1=true,2=true,3=false,4=false,5=false,6=false,7=false,8=false}}", "frames 5",
            "click btn_ItemFuwen", "frames 3", "click tab_Fuwen", "frames 3", "click btn_bag", "frames 3",
            "click ID_REFRESH_AVATAR_FRAME/btn_Close", "frames 3", "click btn_ItemFuwen", "frames 3", "click tab_Fuwen", "frames 3",
            "screen"
        });
        // The path must be followed directly by a line end. A line for btn_bag carrying a label or
        // icon after the path would not satisfy this check.
        Assert.Contains("UIRoot(Clone)/ID_ITEM_FUWEN_FRAME/btn_bag" + Environment.NewLine, screen);
    }

    /// <summary>#16 Upgrade orange equipment, inherit attributes (from the orange store); the server's answer empties the slots.</summary>
    [Fact]
    public void OrangeEquipmentUpgradesAndPassesAttributesOn()
    {
        // Entered directly so the inherit frame can be checked, then cleared by one more event on
        // the same town.
        using (var town = Town.Enter())
        {
            // Blade 2040 is upgraded using the 2042 stack, and the item events then empty 2040 and
            // 2042 and add 2041. The inherit frame then takes the sword and the upgraded blade.
            // The last item event gives 2041 the sword's attribute value 30.
            string screen = town.Run(
                "event 199 254=0 245={213=22b,214=0,215=47}",
                "event 3 254=0 245={1=2b,2=2040,3=1,4=1,5=20040,9=-1,10=0b,20=0b,6={1=5,2=20,3=2},7={},8={}}",
                "event 3 254=0 245={1=2b,2=2042,3=2,4=2,5=20042,9=-1,10=0b,20=0b,6={},7={},8={}}",
                "event 3 254=0 245={1=2b,2=2001,3=1,4=1,5=20001,9=-1,10=0b,20=0b,6={1=5,2=30,3=2},7={},8={1=0,2=0}}",
                "event 199 254=0 245={213=5b,214=0,215=30}", "frames 12", "click btn_Role", "frames 3", "click btn_OrangeStore",
                "frames 3", "click btn_levelUp", "frames 3", "click slot0", "frames 20", "click btn_One", "frames 3", "click btn_LU",
                "frames 3", "event 3 254=0 245={1=1b,2=2040,3=0,4=0,5=20040,9=-1,10=0b,20=1b,6={},7={},8={}}",
                "event 3 254=0 245={1=2b,2=2041,3=1,4=1,5=20041,9=-1,10=0b,20=0b,6={1=5,2=20,3=2},7={},8={}}",
                "event 3 254=0 245={1=1b,2=2042,3=0,4=0,5=20042,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 10", "click btn_Inherit",
                "frames 3", "click slot2", "frames 20", "click btn_One", "frames 3", "click slot0", "frames 20", "click btn_One",
                "frames 3", "click ID_INHERIT_FRAME/btn_Inherit", "frames 3",
                "event 3 254=0 245={1=1b,2=2041,3=1,4=1,5=20041,9=-1,10=0b,20=0b,6={1=5,2=30,3=2},7={},8={}}", "frames 10", "screen");
            // With no Run here, the two request checks follow the first part and carry their own
            // failure messages.
            Assert.True(Cost(CostOperate_UpEquip, 2040), "no request for the blade upgraded");
            Assert.True(Information(InformationType.EquipInherit, 2001), "no request for the sword's attributes inherited");
            Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/icon [icon_item_orange_blade_2]", screen);
            Assert.Contains("ID_INHERIT_FRAME/item0/icon [icon_item_sword]", screen);
            Assert.Contains("ID_INHERIT_FRAME/item1/icon [icon_item_orange_blade_2]", screen);
            // The inherit cost reads 5000 while both items are in the frame.
            Assert.Contains("ID_INHERIT_FRAME/lb_Cost: 5000", screen);
            // A single event 66 line makes up the second part. The asserts after it expect both
            // item icons gone and the cost back to 0.
            screen = town.Run("event 66 254=0 245={0=12b,1=0}", "frames 10", "screen");
            Assert.DoesNotContain("ID_INHERIT_FRAME/item0/icon", screen);
            Assert.DoesNotContain("ID_INHERIT_FRAME/item1/icon", screen);
            Assert.Contains("ID_INHERIT_FRAME/lb_Cost: 0", screen);
        }
    }

    /// <summary>#16 Craft from a print.</summary>
    [Fact]
    public void PrintsCraftEquipment()
    {
        // Crafts from print 2050, with 2005 as the making. Event 65 comes first, then both stacks
        // are emptied. A new item 2099 arrives with the same 5 entry, 20001, as the sword 2001 in
        // the other tests.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}",
            "event 3 254=0 245={1=2b,2=2050,3=1,4=1,5=20050,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2005,3=3,4=3,5=20005,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 8", "click btn_Role",
            "frames 3", "click slot0", "frames 20", "click btn_two0", "frames 3", "click btn_Make", "frames 5",
            "event 65 254=0 245={0=2b}", "event 3 254=0 245={1=1b,2=2050,3=0,4=0,5=20050,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=1b,2=2005,3=0,4=0,5=20005,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2099,3=1,4=1,5=20001,9=-1,10=0b,20=0b,6={},7={},8={1=0,2=0}}", "frames 10", "screen"
        },
            (() => Cost(CostOperate_ProduceEquip, 2050), "the sword crafted from the print"));
        // The making row names item_ore from the drawing frame captured at the end.
        Assert.Contains("ID_DRAWING_FRAME/makings/making0/loc_Name: item_ore", screen);
        // Slot0 shows the sword icon for item 2099.
        Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/icon [icon_item_sword]", screen);
    }

    /// <summary>#17 Strengthen jewelry, open an ornament box.</summary>
    [Fact]
    public void JewelryStrengthensAndOrnamentBoxesOpen()
    {
        // Strengthens ring 2060 with stones 2061 on the detail's strength tab, then opens box 2062
        // from the bag's slot2. A screen step comes before btn_Strength, and a 100-frame wait
        // comes before the box's event 66 answer. The item events then remove the box and add item
        // 2003.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}",
            "event 3 254=0 245={1=2b,2=2060,3=1,4=1,5=20060,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2061,3=5,4=5,5=20061,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2062,3=1,4=1,5=20062,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 199 254=0 245={213=6b,214=0,215=5000}", "frames 12", "click btn_Role", "frames 3", "click btn_JewelryDetil",
            "frames 3", "click tab_Strength", "frames 3", "click slot0", "frames 20", "click btn_One", "frames 3", "screen",
            "click btn_Strength", "frames 5", "event 66 254=0 245={0=27b,1=1b,2=5}",
            "event 3 254=0 245={1=1b,2=2060,3=1,4=1,5=20060,9=-1,10=1b,20=26b,6={},7={},8={}}",
            "event 3 254=0 245={1=1b,2=2061,3=4,4=4,5=20061,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 199 254=0 245={213=6b,214=0,215=4000}", "frames 10", "click btn_Role", "frames 3", "click slot2", "frames 20",
            "click btn_two0", "frames 3", "click btn_Open", "frames 100", "event 66 254=0 245={0=31b,1=2,2=20003}",
            "event 3 254=0 245={1=1b,2=2062,3=0,4=0,5=20062,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2003,3=1,4=1,5=20003,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 10", "screen"
        },
            (() => Information(InformationType.Jewelry, 1), "the ring strengthened"),
            (() => Information(InformationType.BoxGambal, 2062), "the box opened"));
        // The attribute and success rate are shown on the strength frame with the ring and stones
        // put in.
        Assert.Contains("ID_JEWELRY_STRENGTH_FRAME/loc_Attr1: Attack+15", screen);
        Assert.Contains("ID_JEWELRY_STRENGTH_FRAME/loc_successRate: 50%", screen);
        // The box frame names item_potion in green markup, matching item 2003 from the box's
        // answer.
        Assert.Contains("ID_ORNAMENTSBOX_FRAME/itemName: [00ff00]item_potion[-]", screen);
    }

    /// <summary>#17 Advance jewelry (the detail's advance tab).</summary>
    [Fact]
    public void JewelryAdvances()
    {
        // Advances ring 2060, sent here with its 10 entry as 1b, using a stack of 5 stones 2061.
        // The answer removes the ring, adds 2063 and leaves 2 stones. A 60-frame wait comes before
        // the last screen step.
        string screen = Run(new[]
        {
            "event 199 254=0 245={213=22b,214=0,215=47}",
            "event 3 254=0 245={1=2b,2=2060,3=1,4=1,5=20060,9=-1,10=1b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2061,3=5,4=5,5=20061,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 8", "click btn_Role",
            "frames 3", "click btn_JewelryDetil", "frames 3", "click tab_Advanced", "frames 3", "click slot0", "frames 20",
            "click btn_One", "frames 3", "screen", "click btn_Advanced", "frames 5", "event 66 254=0 245={0=27b,1=2b,2=5}",
            "event 3 254=0 245={1=1b,2=2060,3=0,4=0,5=20060,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=2b,2=2063,3=1,4=1,5=20063,9=-1,10=0b,20=0b,6={},7={},8={}}",
            "event 3 254=0 245={1=1b,2=2061,3=2,4=2,5=20061,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 60", "screen"
        },
            (() => Information(InformationType.Jewelry, 2), "the ring advanced"));
        // The advance frame is checked from the screen step taken before btn_Advanced.
        Assert.Contains("ID_JEWELRY_ADVANCED_FRAME/successRateNum: 50%", screen);
        Assert.Contains("ID_JEWELRY_ADVANCED_FRAME/item2/icon [icon_jewel_stone]", screen);
        // item2's label is asserted at 3, while the stone stack sent for this job is 5.
        Assert.Contains("ID_JEWELRY_ADVANCED_FRAME/item2/label: 3", screen);
        Assert.Contains("ID_JEWELRY_ADVANCED_FRAME/item3/icon [icon_jewel_ring_2]", screen);
        // After the answer, the new ring 2063 is in bag slot0.
        Assert.Contains("ID_PACKAGE_FRAME/dyPannel/grid/page0/slot0/icon [icon_jewel_ring_2]", screen);
        // The floating text shows the success key once the advance answer has been handled.
        Assert.Contains("FontEffect(Clone): LOrderSuccess", screen);
    }

    /// <summary>
    /// The harmless mistakes the jobs' code checks, each shown as its message: a bag slot beyond
    /// the gems, a gift box for sale, equipment above the hero's level, a breakdown of nothing, a
    /// strengthening without the gold, a second gem of a kind, gems to combine in a full bag (a
    /// town role has one open slot), a wash without the stone, a seal for a closed rune slot, the
    /// orange upgrade below level 30, jewelry without the gold, an advance short of stones.
    /// </summary>
    public static IEnumerable<object[]> Mistakes()
    {
        // Slot48 is clicked with the 213=22b entry at 47. No event 199 line for the 213=3b entry
        // is sent, unlike the unlock test, and the message box text is expected.
        yield return new object[]
        {
            new[]
            {
                "event 199 254=0 245={213=22b,214=0,215=47}", "frames 3", "click btn_Role", "frames 3", "click slot48",
                "frames 20", "screen", "click btn_Ok"
            },
            "MessageBox/loc_Text: NotEnoughDimand"
        };
        // The gift-box stack 2004 is offered for sale through btn_two1 and btn_Ok. The sell test
        // passes with the sword, but this script expects the refusal message.
        yield return new object[]
        {
            new[]
            {
                "event 199 254=0 245={213=22b,214=0,215=47}",
                "event 3 254=0 245={1=2b,2=2004,3=3,4=3,5=20004,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 5", "click btn_Role",
                "frames 3", "click slot0", "frames 20", "click btn_two1", "frames 3", "click btn_Ok", "frames 60", "screen"
            },
            "FontEffect(Clone): SellFailCosCant"
        };
        // Item 2006 is the only stack, and slot0 is clicked twice with no wait between the clicks.
        yield return new object[]
        {
            new[]
            {
                "event 199 254=0 245={213=22b,214=0,215=47}",
                "event 3 254=0 245={1=2b,2=2006,3=1,4=1,5=20006,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 5", "click btn_Role",
                "frames 3", "click slot0", "click slot0", "frames 60", "screen"
            },
            "FontEffect(Clone): EquipLevelUnSatisfy"
        };
        // btn_split is pressed with nothing put into the breakdown bag beforehand.
        yield return new object[]
        {
            new[]
            {
                "event 199 254=0 245={213=22b,214=0,215=47}", "frames 3", "click btn_Role", "frames 3", "click btn_Split",
                "frames 3", "click btn_split", "frames 60", "screen"
            },
            "FontEffect(Clone): PutDisenchantItem"
        };
        // The script sends no event lines at all, so the strengthen runs in the town as Town.Enter
        // leaves it.
        yield return new object[]
        {
            new[]
            {
                "frames 3", "click btn_LevelUp", "frames 5", "click btn_upLevel", "frames 60", "screen"
            },
            "FontEffect(Clone): SoulLvUpFail_Money"
        };
        // The worn sword's 8 entry already holds 20010, the same value the inlay test's sword
        // shows after its gem is inlaid.
        yield return new object[]
        {
            new[]
            {
                "event 199 254=0 245={213=22b,214=0,215=47}",
                "reply 228 1=1b 2={1={2=2001,4=1,5=20001,9=1,10=0b,6={},7={},8={1=20010,2=0}}}",
                "event 3 254=0 245={1=2b,2=2010,3=5,4=5,5=20010,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 10", "click btn_Insert",
                "frames 3", "click ID_INSERT_FRAME/slot_Weapon", "frames 20", "click slot0", "frames 20", "click btn_two0",
                "frames 60", "screen"
            },
            "FontEffect(Clone): SameGemType"
        };
        // Gold is sent, but not the event 199 line for the 213=22b entry that the other scripts
        // begin with.
        yield return new object[]
        {
            new[]
            {
                "event 3 254=0 245={1=2b,2=2010,3=5,4=5,5=20010,9=-1,10=0b,20=0b,6={},7={},8={}}",
                "event 199 254=0 245={213=6b,214=0,215=1000}", "frames 8", "click btn_Role", "frames 3", "click slot0",
                "frames 20", "click btn_two0", "frames 3", "click slot0", "frames 20", "click btn_One", "frames 3",
                "click btn_Compound", "frames 60", "screen"
            },
            "FontEffect(Clone): backpackFull"
        };
        // The same wash script as the success test, except that the 2020 stack sent there is
        // missing.
        yield return new object[]
        {
            new[]
            {
                "event 199 254=0 245={213=22b,214=0,215=47}",
                "event 3 254=0 245={1=2b,2=2002,3=1,4=1,5=20002,9=-1,10=0b,20=0b,6={1=6,2=20,3=2},7={},8={1=0}}",
                "event 199 254=0 245={213=15b,214=0,215=500}", "frames 8", "click btn_ItemFuwen", "frames 3",
                "click btn_BackToBag", "frames 3", "click slot0", "frames 20", "click btn_One", "frames 3", "click btn_ReFresh",
                "frames 60", "screen"
            },
            "FontEffect(Clone): NotEnoughMaterial"
        };
        // Only seal 2031 is in the rune bag, and its slot is clicked twice. In the success test it
        // was seal 2030 that went on.
        yield return new object[]
        {
            new[]
            {
                "event 33 254=0 245={1=0,3=0L,20={1=true,2=true,3=false,4=false,5=false,6=false,7=false,8=false}}", "frames 5",
                "click btn_ItemFuwen", "frames 3", "click tab_Fuwen", "frames 3", "click btn_bag", "frames 3",
                "reply 222 1={1={2=2031,4=1,5=20031,10=0b,6={1=22,2=50,3=2},7={},8={}}}", "frames 10",
                "click ID_FUWEN_BAG_FRAME/dyPannel/grid/page0/slot0", "click ID_FUWEN_BAG_FRAME/dyPannel/grid/page0/slot0",
                "frames 60", "screen"
            },
            "FontEffect(Clone): FuwenLockTip3"
        };
        // The orange upgrade is opened with no event lines sent before it.
        yield return new object[]
        {
            new[]
            {
                "frames 3", "click btn_Role", "frames 3", "click btn_OrangeStore", "frames 3", "click btn_levelUp", "frames 60",
                "screen"
            },
            "FontEffect(Clone): open50level"
        };
        // The same strengthen as the success test, except that its 5000 gold is never sent.
        yield return new object[]
        {
            new[]
            {
                "event 199 254=0 245={213=22b,214=0,215=47}",
                "event 3 254=0 245={1=2b,2=2060,3=1,4=1,5=20060,9=-1,10=0b,20=0b,6={},7={},8={}}",
                "event 3 254=0 245={1=2b,2=2061,3=5,4=5,5=20061,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 8", "click btn_Role",
                "frames 3", "click btn_JewelryDetil", "frames 3", "click tab_Strength", "frames 3", "click slot0", "frames 20",
                "click btn_One", "frames 3", "click btn_Strength", "frames 60", "screen"
            },
            "FontEffect(Clone): NotEnoughMoney"
        };
        // The stone stack is 1 here instead of the 5 the advance test sends.
        yield return new object[]
        {
            new[]
            {
                "event 199 254=0 245={213=22b,214=0,215=47}",
                "event 3 254=0 245={1=2b,2=2060,3=1,4=1,5=20060,9=-1,10=1b,20=0b,6={},7={},8={}}",
                "event 3 254=0 245={1=2b,2=2061,3=1,4=1,5=20061,9=-1,10=0b,20=0b,6={},7={},8={}}", "frames 8", "click btn_Role",
                "frames 3", "click btn_JewelryDetil", "frames 3", "click tab_Advanced", "frames 3", "click slot0", "frames 20",
                "click btn_One", "frames 3", "click btn_Advanced", "frames 60", "screen"
            },
            "FontEffect(Clone): NotEnoughItem"
        };
    }

    /// <summary>
    /// Each Mistakes entry is a separate case, with its script run in its own town.
    /// </summary>
    [Theory]
    [MemberData(nameof(Mistakes))]
    public void MistakesShowTheirMessage(string[] lines, string message)
    {
        using (var town = Town.Enter())
        {
            // Only the message in the returned screen text is checked. No request is asserted as
            // sent or as absent.
            Assert.Contains(message, town.Run(lines));
        }
    }
}

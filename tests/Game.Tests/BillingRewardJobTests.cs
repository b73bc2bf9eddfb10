/*
 * Drives the town's billing and reward screens through a Town session: each test clicks buttons,
 * runs frames, reads the printed screen and checks what reached the servers. Town.Sent checks
 * requests to the account server. Raised and Count poll what the game server received, because the
 * game's worker sends asynchronously. Answer feeds console reply and event lines, then runs frames
 * until their effects are drawn. The constructor resets the manager singletons, and the
 * try/finally blocks put back any shared config a test changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using ExitGames.Client.Photon;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Recharge, VIP, month card and pay gifts, gift codes, sign-in, gifts, activities and rankings
/// from the town (jobs 49-56): each screen opens from its town button or the reply that opens it,
/// its action reaches the server stand-in and the console's answer changes what screen shows.
/// </summary>
[Collection("Engine")]
public class BillingRewardJobTests
{
    /// <summary>
    /// Runs before every test, since xUnit builds a new instance of the class for each one.
    /// </summary>
    public BillingRewardJobTests()
    {
        // The managers outlive a start, as they outlive a login: their state of an earlier test goes.
        DailyRegisterManager.MyManager.m_Status = 0;
        DailyRegisterManager.MyManager.m_GotGift = 0;
        DailyRegisterManager.MyManager.RegisterIndex = 0;
        VIPManager.MyVIPManager.m_nGotVIPGift = 0;
        VIPManager.MyVIPManager.m_bIsCanGetDailyGift = false;
        PayGiftManager.MyPayGiftManager.m_FirstPayState = GiftStatus.Gift_None;
        MonthCardManager.Instance.isbuycard = false;
        GiftManager.MyGiftManager.GemGift = 0;
        GiftManager.MyGiftManager.bGemGift = false;
        GiftManager.MyGiftManager.IsCanGetGP = false;
        ListManager.MyListManager.m_PlayerInfo.Clear();
        ListManager.MyListManager.m_SelectType = -1;
        ActivityManager.MyActivityManager.m_Activities.Clear();
        ActivityManager.MyActivityManager.IsExchangeCode = false;
        PaymentManager.IsPay = false;
        // Set to default(DateTime), so a time left by an earlier test's events does not carry into
        // this one.
        LocalTimeAdjustment.Localtimeadjustment.Now = new DateTime();
    }

    /// <summary>The README's flow with a role of server 2, the one it logs into (PayFor sends only a role of the server it plays on).</summary>
    static readonly string[] ServerTwoFlow = Town.Flow.Select(l => l.Replace("0=1L", "0=8589934593L")).ToArray();

    /// <summary>Whether the game server received the raised event (with its data matching, when given): the game's worker sends it within a second.</summary>
    static bool Raised(byte code, Func<Hashtable, bool> match = null)
    {
        // Makes up to 100 tries 10 ms apart, about a second in all, then gives up with false. A
        // match returns at once, so a passing check does not wait the full second.
        for (int i = 0; i < 100; i++)
        {
            if (Town.Raised(code, match))
            {
                return true;
            }
            Thread.Sleep(10);
        }
        return false;
    }

    /// <summary>
    /// The console's answers (reply/event lines), then frames until the game's worker has handed
    /// them on and the frames have drawn them.
    /// </summary>
    static void Answer(Town town, params string[] lines)
    {
        // The lines are fed first. Then ten rounds of a 20 ms sleep and 3 frames (about 200 ms and
        // 30 frames) let a reply handled on the worker reach the main loop and be drawn before the
        // test reads the screen.
        town.Run(lines);
        for (int i = 0; i < 10; i++)
        {
            Thread.Sleep(20);
            town.Run("frames 3");
        }
    }

    /// <summary>
    /// Reads a raised event's parameter through Convert, so a value boxed as byte, short or long
    /// compares like an int. A missing key gives null, which Convert.ToInt32 turns into 0.
    /// </summary>
    static int Int(Hashtable data, byte key)
    {
        return Convert.ToInt32(data[key]);
    }

    /// <summary>How many of these events the game server received, once the worker had time to send any.</summary>
    static int Count(byte code)
    {
        // The 200 ms wait lets a send still queued on the worker be counted. A count taken before
        // an action and compared after it then shows whether the action sent anything.
        Thread.Sleep(200);
        return Town.RaisedCount(code);
    }

    /// <summary>
    /// Runs on ServerTwoFlow so the recharge carries a server-2 role. Tapping slot1's buy button
    /// sends request 6 and sets PaymentManager.IsPay. The account server's reply clears IsPay but
    /// adds no gems. Only event 199 from the game server brings the town's diamond label to 60.
    /// </summary>
    [Fact]
    public void ARechargeGetsItsOrderFromTheAccountServerAndOnlyTheServersSelfDataAddsGems()
    {
        using (var town = new Town(ServerTwoFlow))
        {
            string shown = town.Run("click btn_Payment", "frames 5", "screen");
            Assert.Contains("ID_PAYMENT_FRAME/go_Offset/offset/slot0/lb_GemGet: 130", shown);
            Assert.Contains("ID_PAYMENT_FRAME/go_Offset/offset/slot1/lb_MoneyCost: 4.99", shown);

            town.Run("click ID_PAYMENT_FRAME/go_Offset/offset/slot1/btn_buy", "frames 30");
            Assert.True(Town.Sent(6, p => (int)p[0] == 1 && (byte)p[1] == 2 && (int)p[2] == 1));
            Assert.True(PaymentManager.IsPay);

            // The order goes to the SDK's recharge, which does nothing here: still no gems.
            Answer(town, "reply 6 0=7 1=1 2=S123 3=0b 4=ORDER-1 5=env 6=sign 7=key");
            // IsPay is checked after these frames: it stays set until the reply has been handled.
            town.Run("frames 60");
            Assert.False(PaymentManager.IsPay);
            Assert.Equal(0, Hero.MyHero.Gem);

            // The label is read right after Answer, whose frames have already drawn the new gem
            // count.
            Answer(town, "event 199 254=0 245={213=3b,214=60,215=60}");
            shown = town.Run("screen");
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/lb_Dimand: 60", shown);
        }
    }

    /// <summary>
    /// Sets ChargeOpen to "0" through reflection on LoginInfo's private m_Values dictionary.
    /// LoginInfo.Instance is shared by every later test, so the finally block puts "1" back even
    /// when an assertion fails.
    /// </summary>
    [Fact]
    public void WithChargeClosedThePaymentFrameShowsItsTipInsteadOfThePacks()
    {
        using (var town = Town.Enter())
        {
            var values = (Dictionary<string, string>)typeof(LoginInfo).GetField("m_Values", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LoginInfo.Instance);
            values["ChargeOpen"] = "0";
            try
            {
                string shown = town.Run("click btn_Payment", "frames 5", "screen");
                Assert.Contains("ID_PAYMENT_FRAME/go_NotOpenTip: ", shown);
                // No path under go_Offset at all means no pack slot was built while the tip shows.
                Assert.DoesNotContain("ID_PAYMENT_FRAME/go_Offset/", shown);
            }
            finally
            {
                values["ChargeOpen"] = "1";
            }
        }
    }

    /// <summary>
    /// Opens the VIP frame from the payment frame, then feeds two events 199 before reading the
    /// level and the description templates. The first tap on the daily button raises
    /// Raise_Use_Item. After the next event 199, a second tap raises nothing and only shows the
    /// next-day message.
    /// </summary>
    [Fact]
    public void TheVipDailyGiftIsAskedForOnceAndASecondTapOnlyTellsOfTheNextDay()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_Payment", "frames 5", "click ID_PAYMENT_FRAME/btn_VIP", "frames 5");
            Answer(town, "event 199 254=0 245={213=27b,214=1,215=1}");
            Answer(town, "event 199 254=0 245={213=26b,214=0,215=0}");
            string shown = town.Run("screen");
            Assert.Contains("ID_VIP_FRAME/myVip: VIP.1", shown);
            Assert.Contains("dyPanel/root/0_template(Clone)/loc_Title: VIPDesTitle", shown);
            Assert.Contains("dyPanel/root/11_template(Clone)/loc_Des: VIPDes12", shown);

            town.Run("click ID_VIP_FRAME/btn_DayObtian", "frames 10");
            // Matched on use-item type 14 and param2 7, read through Int so byte or int values
            // both match.
            Assert.True(Raised(OpCode.Raise_Use_Item, d => Int(d, OpParam.UseItem_type) == 14 && Int(d, OpParam.UseItem_param2) == 7));
            Answer(town, "event 199 254=0 245={213=26b,214=1,215=1}");
            shown = town.Run("click ID_VIP_FRAME/btn_DayObtian", "frames 20", "screen");
            // One request across both taps: after the server's event, the second tap is answered
            // on the client alone.
            Assert.Equal(1, Count(OpCode.Raise_Use_Item));
            Assert.Contains("FontEffect(Clone): VIPDailyGiftNextDay", shown);
        }
    }

    /// <summary>
    /// With 0 gems, the first tap on the first growth gift shows NotEnoughGem and raises nothing.
    /// After an event that brings 100 gems, the same tap raises the purchase. Once the server's
    /// event marks the gift, its label reads btn_Buyed and a further tap adds no request.
    /// </summary>
    [Fact]
    public void AVipGrowthGiftWantsItsGemsAndIsShownBoughtOnceTheServerMarksIt()
    {
        using (var town = Town.Enter())
        {
            // The first gift's button path, reused for every tap so each targets the same gift.
            const string Buy = "click ID_VIP_GIFT_FRAME/dyPannel/root/0_template(Clone)/btn";
            town.Run("click btn_Payment", "frames 5", "click ID_PAYMENT_FRAME/btn_VIP", "frames 5");
            Answer(town, "event 199 254=0 245={213=27b,214=1,215=1}");
            string shown = town.Run("click ID_VIP_FRAME/btn_Gift", "frames 10", Buy, "frames 20", "screen");
            Assert.Contains("FontEffect(Clone): NotEnoughGem", shown);
            // Count is 0 here because the gem check stops the tap before anything is sent.
            Assert.Equal(0, Count(OpCode.Raise_Use_Item));
            Assert.Contains("0_template(Clone)/lb_atCost: 50", shown);
            Assert.Contains("1_template(Clone)/lb_bfcost: 200", shown);
            Assert.Contains("0_template(Clone)/slot0/icon [StaminaPotion]", shown);
            Assert.Contains("1_template(Clone)/slot1/icon [GoldBag]", shown);

            Answer(town, "event 199 254=0 245={213=3b,214=100,215=100}");
            town.Run(Buy, "frames 5");
            // The purchase names the gift with param 1 and param2 6.
            Assert.True(Raised(OpCode.Raise_Use_Item, d => Int(d, OpParam.UseItem_param) == 1 && Int(d, OpParam.UseItem_param2) == 6));
            Answer(town, "event 199 254=0 245={213=25b,214=1,215=1}");
            shown = town.Run("screen");
            Assert.Contains("0_template(Clone)/btn/loc_btn: btn_Buyed", shown);
            // Only the first template's label changed: the second gift still reads btn_Buy.
            Assert.Contains("1_template(Clone)/btn/loc_btn: btn_Buy", shown);
            // The bought gift's button has its collider off: a tap on it does not reach it.
            town.Run(Buy, "frames 5");
            Assert.Equal(1, Count(OpCode.Raise_Use_Item));
        }
    }

    /// <summary>
    /// Without a card, the month card's obtain button sends nothing. The pay-gift frame then asks
    /// for action data of type 7 and pages through tiers. Taking tier 1 moves the frame to tier 2,
    /// whose obtain tap sends nothing, and paging back shows tier 1 as Obtained.
    /// </summary>
    [Fact]
    public void TheMonthCardOpensFromTheTownAndTheCumulativePayGiftIsTakenTierByTier()
    {
        using (var town = Town.Enter())
        {
            // No card bought: the obtain button sends nothing.
            town.Run("click btn_monthcards", "frames 5");
            // Counted after the frame has opened, so any Raise_GetInformation sent on opening is
            // excluded from the comparison.
            int asked = Count(OpCode.Raise_GetInformation);
            string shown = town.Run("click ID_MonthCards_FRAME/btn_obtaincard", "frames 5", "screen");
            Assert.Contains("ID_MonthCards_FRAME/lb_costRMB: ", shown);
            Assert.Equal(asked, Count(OpCode.Raise_GetInformation));
            Answer(town, "event 66 254=0 245={0=35b,1=true,2=20,3=1}");
            shown = town.Run("screen");
            // The slider is read straight after Answer: the event redraws the open frame without
            // another click.
            Assert.Contains("ID_MonthCards_FRAME/slid_cards/text: 0/30", shown);

            town.Run("click ID_MonthCards_FRAME/btn_closed", "frames 3", "click btn_HaoLi", "frames 10");
            Assert.True(Raised(OpCode.Raise_GetActionData, d => Convert.ToByte(d[OpParam.GetExtraData_Type]) == 7));
            // After this event the frame reads a total of 150 on page 1 of 2.
            Answer(town, "event 62 254=0 245={0=7b,1=150,2={0=1,1=0},3=2}");
            shown = town.Run("screen");
            Assert.Contains("ID_RECHARGER_FRAME/lb_CurRecharge: 150", shown);
            Assert.Contains("ID_RECHARGER_FRAME/lb_page: 1/2", shown);

            town.Run("click ID_RECHARGER_FRAME/btn_obtain", "frames 10");
            // The obtain tap sends use-item type 14 with param 0 and param2 2.
            Assert.True(Raised(OpCode.Raise_Use_Item, d => Int(d, OpParam.UseItem_type) == 14 && Int(d, OpParam.UseItem_param) == 0 && Int(d, OpParam.UseItem_param2) == 2));
            // Tier 1 taken (status 2 in the low bits of the reply): the frame moves on to tier 2, not reached yet.
            Answer(town, "event 1 254=0 245={216=14b,221=2,222=2}");
            shown = town.Run("screen");
            Assert.Contains("ID_RECHARGER_FRAME/lb_page: 2/2", shown);
            Assert.Contains("ID_RECHARGER_FRAME/lb_all: 500", shown);
            Assert.Contains("ID_RECHARGER_FRAME/slot0/icon [StaminaPotion]", shown);
            // Tier 2 needs 500 and only 150 is reached, so its obtain tap raises nothing and the
            // count stays at the one earlier request.
            town.Run("click ID_RECHARGER_FRAME/btn_obtain", "frames 5");
            Assert.Equal(1, Count(OpCode.Raise_Use_Item));
            // Paging left back to tier 1 shows the state the event left it in.
            shown = town.Run("click ID_RECHARGER_FRAME/btn_Left", "frames 3", "screen");
            Assert.Contains("ID_RECHARGER_FRAME/loc_Obtain: Obtained", shown);
        }
    }

    /// <summary>
    /// Opening the exchange frame raises Raise_RequestDynamicActive, and the frame is checked after
    /// event 55 answers it. The typed code goes to the account server as request 175, with role 1L
    /// in parameter 0 and the code in parameter 2. Reply rc=0 then shows exchange_success.
    /// </summary>
    [Fact]
    public void AGiftCodeGoesToTheAccountServerAndItsAnswerShows()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_ExchangeCode", "frames 5");
            Assert.True(Raised(OpCode.Raise_RequestDynamicActive));
            Answer(town, "event 55 254=0 245={0={},1=0L}");
            string shown = town.Run("screen");
            // Matching the path followed by a newline checks the frame's own line, not just a
            // child path that begins with it.
            Assert.Contains("UIRoot(Clone)/ID_EXCHANGE_CODE_FRAME" + Environment.NewLine, shown);

            town.Run("type ID_EXCHANGE_CODE_FRAME/input GIFT2025", "click ID_EXCHANGE_CODE_FRAME/btn_ok", "frames 30");
            Assert.True(Town.Sent(175, p => (string)p[2] == "GIFT2025" && (long)p[0] == 1L));
            Answer(town, "reply 175 rc=0");
            // Twenty frames let the reply's floating text appear before the screen is read.
            shown = town.Run("frames 20", "screen");
            Assert.Contains("FontEffect(Clone): exchange_success", shown);
        }
    }

    /// <summary>
    /// Nothing is typed, so parameter 2 is string.Empty. The client still sends it and leaves
    /// refusing to the account server, whose rc=1 shows exchange_noexist.
    /// </summary>
    [Fact]
    public void AnEmptyOrUnknownGiftCodeIsRefusedByTheAccountServer()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_ExchangeCode", "frames 5");
            Answer(town, "event 55 254=0 245={0={},1=0L}");
            town.Run("click ID_EXCHANGE_CODE_FRAME/btn_ok", "frames 30");
            Assert.True(Town.Sent(175, p => (string)p[2] == string.Empty));
            Answer(town, "reply 175 rc=1");
            string shown = town.Run("frames 20", "screen");
            Assert.Contains("FontEffect(Clone): exchange_noexist", shown);
        }
    }

    /// <summary>
    /// Tapping today's element asks the game server for DayReward with param 1. After the answer,
    /// the day waits for its VIP part. A second tap with VIP 0 opens the payment offer instead of
    /// asking again, and its OK opens the payment frame.
    /// </summary>
    [Fact]
    public void TodaysSignInIsAskedForAndItsVipPartWantsTheVipLevelOfTheDay()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_DailyRegister", "frames 5", "click ID_DAILY_REGISTER_FRAME/elem(Clone)", "frames 5");
            Assert.True(Raised(OpCode.Raise_GetInformation, d => Convert.ToByte(d[OpParam.Information_Type]) == (byte)InformationType.DayReward && Convert.ToByte(d[OpParam.Information_Param]) == 1));
            Answer(town, "event 66 254=0 245={0=29b,1=true,2=1,3=1b}");
            string shown = town.Run("screen");
            // Day 1 signed, its VIP part still open: the day is marked as waiting, the button reads Renew.
            Assert.Contains("ID_DAILY_REGISTER_FRAME/elem(Clone)/Markingbg []", shown);
            Assert.Contains("ID_DAILY_REGISTER_FRAME/elem(Clone)/Viplevel: RegisterViplevel", shown);
            Assert.Contains("ID_DAILY_REGISTER_FRAME/lb_sign: Renew", shown);

            // VIP 0 below the day's VIP 1: the payment offer instead of a second request.
            int asked = Count(OpCode.Raise_GetInformation);
            shown = town.Run("click ID_DAILY_REGISTER_FRAME/elem(Clone)", "frames 5", "screen");
            Assert.Equal(asked, Count(OpCode.Raise_GetInformation));
            Assert.Contains("MessageBox/loc_Text: GotoPayFrame", shown);
            shown = town.Run("click MessageBox/btn_Ok", "frames 5", "screen");
            // Checked by the frame's own line, as in the gift-code test.
            Assert.Contains("UIRoot(Clone)/ID_PAYMENT_FRAME" + Environment.NewLine, shown);
        }
    }

    [Fact]
    public void RenewingWhenEveryDaySoFarIsSignedAsksNothing()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_DailyRegister", "frames 5");
            Answer(town, "event 66 254=0 245={0=29b,1=true,2=1,3=1b}");
            // Every day so far is signed, so Renew shows NoNeedToRenew and never opens the account
            // frame where a count would be chosen.
            string shown = town.Run("click ID_DAILY_REGISTER_FRAME/btn_Renew", "frames 20", "screen");
            Assert.Contains("FontEffect(Clone): NoNeedToRenew", shown);
            Assert.DoesNotContain("ID_SET_ACCOUNT_FRAME", shown);

            // On day 4 three days are missed: each costs GameDefine 154's gems, which 0 gems can't pay.
            Answer(town, "event 66 254=0 245={0=23b,1=0001-01-04T10:00:00,2=1b}");
            // signIns waits through Count for its 200 ms, then counts under the list's lock only
            // those received operations that carry Raise_GetInformation with DayReward as their
            // type. Other Raise_GetInformation traffic therefore does not change it.
            Func<int> signIns = () => { Count(OpCode.Raise_GetInformation); lock (LocalServers.Received) return LocalServers.Received.Count(r => r.opCode == 253
                && Convert.ToByte(r.parameters[244]) == OpCode.Raise_GetInformation && Convert.ToByte(((Hashtable)r.parameters[245])[OpParam.Information_Type]) == (byte)InformationType.DayReward); };
            int asked = signIns();
            // The count is set with btn_Max before OK. With 0 gems this ends on the pay offer and
            // sends no request.
            shown = town.Run("click ID_DAILY_REGISTER_FRAME/btn_Renew", "frames 5", "click ID_SET_ACCOUNT_FRAME/btn_Max", "click ID_SET_ACCOUNT_FRAME/btn_OK", "frames 10", "screen");
            Assert.Contains("MessageBox/loc_Text: NotEnoughGemtoRenewGotoPayFrame", shown);
            Assert.Equal(asked, signIns());
            // Answer also takes clicks: the cancel runs first, then the event brings 30 gems, then
            // the frames draw both.
            Answer(town, "click MessageBox/btn_Cancel", "event 199 254=0 245={213=3b,214=30,215=30}");
            town.Run("click ID_DAILY_REGISTER_FRAME/btn_Renew", "frames 5", "click ID_SET_ACCOUNT_FRAME/btn_Max", "click ID_SET_ACCOUNT_FRAME/btn_OK", "frames 10");
            // asked + 3: one DayReward request for each of the three missed days, now that 30 gems
            // are there.
            Assert.Equal(asked + 3, signIns());
        }
    }

    /// <summary>
    /// Event 55 turns on the gem gift's activity, so the town shows btn_GetGem. Its tap raises the
    /// reward request for activity 1000, value 0, and event 56 leaves the gift state at Gift_None.
    /// A time event at 13 h and an event 38 then offer stamina, which btn_ObtainPhyisc takes.
    /// </summary>
    [Fact]
    public void TheHourlyGemGiftAndTheStaminaGiftAreTakenFromTheTown()
    {
        using (var town = Town.Enter())
        {
            // The gem gift's activity (1000) is on, its first window (0-12 h) open: the town's gem button shows.
            Answer(town, "event 55 254=0 245={0={1={0=1000,1=0,2=[1,0]}},1=0L}");
            string shown = town.Run("click ID_ACTIVITY_CENTER_FRAME/btn_close", "frames 3", "screen");
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/btn_GetGem []", shown);
            town.Run("click btn_GetGem", "frames 5");
            Assert.True(Raised(OpCode.Raise_GetDynamixActionReward, d => Int(d, OpParam.DynamixActionReward_Type) == 1000 && Int(d, OpParam.DynamixActionReward_Value) == 0));
            Answer(town, "event 56 254=0 245={1=1000,2=0,3=2,5=0}");
            town.Run("frames 5");
            Assert.Equal(GiftStatus.Gift_None, GiftManager.MyGiftManager.nGemGiftGet);

            // At 13 h the server offers the noon stamina: the town's stamina button takes it.
            Answer(town, "event 66 254=0 245={0=23b,1=0001-01-01T13:00:00,2=1b}");
            town.Run("frames 5");
            Answer(town, "event 38 254=0 245={0=true,1=0,2=50}");
            // The stamina offer arrives with a message box, and its OK is tapped before the bar is
            // read.
            shown = town.Run("click MessageBox/btn_Ok", "frames 3", "screen");
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/sd2MP/text: 50/200", shown);
            town.Run("click btn_ObtainPhyisc", "frames 5");
            Assert.True(Raised(OpCode.Raise_GetDayGameReward));
            Answer(town, "event 38 254=0 245={0=false,1=1,2=110}");
            shown = town.Run("screen");
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/sd2MP/text: 110/200", shown);
            // The button's name is absent from the whole screen print, so it is gone from the town
            // and not only hidden under a parent.
            Assert.DoesNotContain("btn_ObtainPhyisc", shown);
        }
    }

    /// <summary>
    /// Event 55 names activities 2501 and 1040, and the centre lists 2501 with a count of 1 on its
    /// first tab. Entering 2501 opens the single pack frame. Its Get tap is refused for bag room
    /// until an event 199 changes the bag, after which the reward request goes out and event 56
    /// marks the pack Obtained.
    /// </summary>
    [Fact]
    public void TheActivityCentreListsTheActivitiesAndAGiftPackIsTakenOnceTheBagHasRoom()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_Activity", "frames 5");
            Assert.True(Raised(OpCode.Raise_RequestDynamicActive));
            Answer(town, "event 55 254=0 245={0={1={0=2501,1=0,2=[1]},2={0=1040,1=0,2=[0,0,1]}},1=0L}");
            string shown = town.Run("screen");
            Assert.Contains("ID_ACTIVITY_CENTER_FRAME/m_offset/elem(Clone)/lb_ActivityName: ActName2501", shown);
            Assert.Contains("ID_ACTIVITY_CENTER_FRAME/lb_actnum1: 1", shown);

            // The new role's bag has one open slot: too few for the pack's two items.
            shown = town.Run("click ID_ACTIVITY_CENTER_FRAME/m_offset/elem(Clone)/btn_Enter", "frames 10", "click ID_SINGLE_PACKS_FRAME/btn_Get", "frames 20", "screen");
            Assert.Contains("ID_SINGLE_PACKS_FRAME/slot0/icon [StaminaPotion]", shown);
            Assert.Contains("FontEffect(Clone): NotEnoughEmptySlot", shown);
            // Zero requests: the bag-room check happens on the client before any request.
            Assert.Equal(0, Count(OpCode.Raise_GetDynamixActionReward));

            Answer(town, "event 199 254=0 245={213=22b,214=47,215=47}");
            town.Run("click ID_SINGLE_PACKS_FRAME/btn_Get", "frames 10");
            Assert.True(Raised(OpCode.Raise_GetDynamixActionReward, d => Int(d, OpParam.DynamixActionReward_Type) == 2501));
            Answer(town, "event 56 254=0 245={1=2501,2=0,3=2,5=0}");
            shown = town.Run("screen");
            Assert.Contains("ID_SINGLE_PACKS_FRAME/btn_Get/loc_btn: Obtained", shown);
        }
    }

    /// <summary>
    /// Enters the wishing tree through the centre's second tab. The ten-draw is refused with 0
    /// gems. With 100 gems it asks WishingTreeActive for 1040, and the answer's prizes fill the bag
    /// content frame after 120 frames.
    /// </summary>
    [Fact]
    public void TheWishingTreesTenDrawShowsTheServersPrizesInTheBagContent()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_Activity", "frames 5");
            Answer(town, "event 55 254=0 245={0={1={0=2501,1=0,2=[1]},2={0=1040,1=0,2=[0,0,1]}},1=0L}");
            string shown = town.Run("click ID_ACTIVITY_CENTER_FRAME/btn_act02", "frames 3", "click ID_ACTIVITY_CENTER_FRAME/m_offset/elem(Clone)/btn_Enter", "frames 10",
                "click ID_WISHING_TREE_FRAME/btn_GemTen", "frames 20", "screen");
            Assert.Contains("ID_WISHING_TREE_FRAME/item0/lb_num: x2", shown);
            Assert.Contains("FontEffect(Clone): NotEnoughGem", shown);

            Answer(town, "event 199 254=0 245={213=3b,214=100,215=100}");
            town.Run("click ID_WISHING_TREE_FRAME/btn_GemTen", "frames 5");
            Assert.True(Raised(OpCode.Raise_GetInformation, d => Convert.ToByte(d[OpParam.Information_Type]) == (byte)InformationType.WishingTreeActive && Int(d, OpParam.Information_Param2) == 1040));
            // The answer lists three prizes, 2501 to 2503. The frame titled for the ten-draw shows
            // them.
            Answer(town, "event 66 254=0 245={0=34b,1=true,2=1b,3=0,4=[2501,2502,2503],5=15}");
            shown = town.Run("frames 120", "screen");
            Assert.Contains("ID_BAG_CONTENT_FRAME/loc_Title: btn_Ten_Lot", shown);
            Assert.Contains("ID_BAG_CONTENT_FRAME/slot1/icon [GoldBag]", shown);
            Assert.Contains("ID_BAG_CONTENT_FRAME/slot2/label: 2", shown);

            // A second draw after closing the frame and another 100 gems returns two prizes. slot2
            // then has no icon, so the slots are rebuilt from each answer rather than kept from
            // the first.
            town.Run("click ID_BAG_CONTENT_FRAME/btn_Close", "frames 5", "event 199 254=0 245={213=3b,214=100,215=100}", "click ID_WISHING_TREE_FRAME/btn_GemTen", "frames 5");
            Answer(town, "event 66 254=0 245={0=34b,1=true,2=1b,3=0,4=[2503,2501],5=15}");
            shown = town.Run("frames 120", "screen");
            Assert.Contains("ID_BAG_CONTENT_FRAME/slot1/icon [StaminaPotion]", shown);
            Assert.DoesNotContain("ID_BAG_CONTENT_FRAME/slot2/icon", shown);
        }
    }

    [Fact]
    public void TheWishingTreeShowsTheCountdownToItsEnd()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_Activity", "frames 5");
            Answer(town, "event 55 254=0 245={0={1={0=2501,1=0,2=[1]},2={0=1040,1=0,2=[0,0,1]}},1=0L}");
            string shown = town.Run("click ID_ACTIVITY_CENTER_FRAME/btn_act02", "frames 3", "click ID_ACTIVITY_CENTER_FRAME/m_offset/elem(Clone)/btn_Enter", "frames 10", "screen");
            // Hours of any number of digits, then two-digit minutes and seconds, so the check
            // holds whatever time is left.
            Assert.Matches(@"ID_WISHING_TREE_FRAME/lb_time: \d+:\d\d:\d\d", shown);
        }
    }

    /// <summary>
    /// Changes activity 2501's config to type 20, subtype 1, so the centre opens the rice dumpling
    /// frame for it. ActivityConfig.dic is shared by later tests, so the finally block restores the
    /// saved type and sets subtype back to 0.
    /// </summary>
    [Fact]
    public void ARiceDumplingActivityOpensItsOwnFrameFromTheCentre()
    {
        using (var town = Town.Enter())
        {
            ActivityConfig config = ActivityConfig.dic[2501];
            int type = config.nType;
            config.nType = 20;
            config.nSubType = 1;
            try
            {
                town.Run("click btn_Activity", "frames 5");
                Answer(town, "event 55 254=0 245={0={1={0=2501,1=0,2=[1]}},1=0L}");
                string shown = town.Run("click ID_ACTIVITY_CENTER_FRAME/m_offset/elem(Clone)/btn_Enter", "frames 5", "screen");
                Assert.Contains("UIRoot(Clone)/ID_MAKE_RICE_DUMPLING_FRAME" + Environment.NewLine, shown);
            }
            finally
            {
                config.nType = type;
                config.nSubType = 0;
            }
        }
    }

    /// <summary>
    /// The first tab asks for top list type 1. An answer with two rows fills elem0 and elem1 and no
    /// elem2. A later answer with no rows shows NoListPlayer and leaves the earlier rows on screen.
    /// </summary>
    [Fact]
    public void ARankTabAsksForItsListAndTheServersRowsShowOrItsEmptyPageIsTold()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_Rank", "frames 5", "click ID_TOTAL_RANK_FRAME/gridMenu/template(Clone)", "frames 5");
            Assert.True(Raised(OpCode.Raise_TopList, d => Convert.ToByte(d[OpParam.TopList_type]) == 1));
            Answer(town, "event 63 254=0 245={0=12b,1={0=0b,1=0b,2={0=5L,1=1b,2=30,3=Arthur,4=1},3={0=7L,1=2b,2=25,3=Robin,4=2}}}");
            string shown = town.Run("screen");
            Assert.Contains("ID_TOTAL_RANK_FRAME/elem0/lb_Name: Arthur", shown);
            Assert.Contains("ID_TOTAL_RANK_FRAME/elem1/lb_Param: 25", shown);
            Assert.Contains("ID_TOTAL_RANK_FRAME/col2: LevelCol", shown);
            Assert.DoesNotContain("ID_TOTAL_RANK_FRAME/elem2/", shown);

            Answer(town, "event 63 254=0 245={0=12b,1={0=0b,1=0b}}");
            shown = town.Run("frames 20", "screen");
            Assert.Contains("FontEffect(Clone): NoListPlayer", shown);
            Assert.Contains("ID_TOTAL_RANK_FRAME/elem0/lb_Name: Arthur", shown);
        }
    }
}

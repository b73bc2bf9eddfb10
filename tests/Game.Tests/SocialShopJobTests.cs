/*
 * Drives the game client through scripted town sessions and checks both what it sends to the
 * server and what its screen shows in reply. Each test enters the town with Town.Enter and passes
 * Town.Run a list of commands: clicks, typed text, frame advances, and incoming server events or
 * replies in a text form. Town.Run returns a dump of the screen, one line per object with its
 * label. Town.Raised, Town.RaisedCount and Town.Sent check the outgoing side with predicates over
 * the parameter Hashtable. A few tests also set hero data or store rows directly between runs, so
 * the order of steps inside a test matters. Tests in the xUnit collection named Engine do not run
 * in parallel with each other.
 */
using System;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The social and shop jobs (#40–#48) run from the town as the README's rows give them: the town's
/// buttons open the frames, the actions reach the server stand-in, and the console's answers change
/// what the screen shows. Then the rules those jobs rest on: the chat's checks, the stores' cost
/// checks, the mail kept on this machine.
/// </summary>
[Collection("Engine")]
public class SocialShopJobTests
{
    // The server's word on the hero: level 20, and gems and gold (EV_UPDATE_SELFDATA).
    const string Level20 = "event 199 254=3 245={213=5b,214=0,215=20}";
    /// <summary>
    /// Gems and Gold build the same self-data event with a different byte in key 213 and the amount
    /// in key 215. For example, Gold(500) gives "event 199 254=3 245={213=4b,214=0,215=500}".
    /// </summary>
    static string Gems(int n) { return "event 199 254=3 245={213=3b,214=0,215=" + n + "}"; }
    /// <summary>
    /// The amount is a new total, not an increase: the store test shows 400 gold after Gold(400)
    /// follows a 100-gold purchase from 500.
    /// </summary>
    static string Gold(int n) { return "event 199 254=3 245={213=4b,214=0,215=" + n + "}"; }

    // Activities 1001 (the lottery) and 999 (the treasure god) open (EV_DYNAMIC_ACTIVE_STATUS).
    const string Activities = "event 55 254=3 245={0={1={0=1001,1=0,2=[0]},2={0=999,1=0,2=[0]}},1=638501547000000000L}";

    /// <summary>Whether the client raised event code to the server, with the data the match wants.</summary>
    static bool Spent(byte type, int param, int? param2 = null)
    {
        // Matches a Raise_Use_Item whose type byte and first int param match. The type goes
        // through Convert.ToByte, so any numeric boxing of it matches. param2 is checked only when
        // it is given, and then the key must be present. For example, Spent(17, 0) accepts a
        // request whatever its param2 is, while Spent(19, 10, 1001) needs param2 to be 1001.
        return Town.Raised(OpCode.Raise_Use_Item, h => Convert.ToByte(h[OpParam.UseItem_type]) == type && (int)h[OpParam.UseItem_param] == param
            && (param2 == null || (h.ContainsKey(OpParam.UseItem_param2) && (int)h[OpParam.UseItem_param2] == param2)));
    }

    /// <summary>
    /// Sending from the town's chat box, the server's echo shown in two places, and an item link
    /// that goes out as text and comes back as a tooltip.
    /// </summary>
    [Fact]
    public void ChatSendsOnTheWorldChannelAndTheServersLineShowsInTheSocialFrameAndTheTown()
    {
        using (var town = Town.Enter())
        {
            // Typing into c_lb_Chat and clicking btn_Send is what raises Raise_Talk. The frames
            // let the send and the screen update happen.
            town.Run("click chatScript", "frames 5", "type c_lb_Chat hello all", "click btn_Send", "frames 30");
            // Channel byte 1 is the world channel, and the content must arrive exactly as typed.
            Assert.True(Town.Raised(OpCode.Raise_Talk, h => (byte)h[OpParam.Talk_ChannelType] == 1 && (string)h[OpParam.Talk_Content] == "hello all"));
            // Event 105 is the server's line: channel 1b in key 1, the text in key 3, and the
            // speaker in key 6. The text is quoted because it contains a space.
            string screen = town.Run("event 105 254=3 245={1=1b,3=\"hello all\",6=knight}", "frames 30", "screen");
            // The expected line holds the text twice, once in the row's path and once as its
            // label.
            Assert.Contains("ID_SOCIAL_FRAME/chatPannel/root/0/WorldChannel_fknight:hello all: WorldChannel_fknight:hello all", screen);
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/chatScript/lb_Chat: WorldChannel_fknight:hello all", screen);
            // Shown once: the announcement chat is its own, not a second subscription to the game's chat.
            Assert.Single(screen.Split('\n').Where(l => l.Contains("chatPannel/root/") && l.Contains("hello all")));

            // An item of the bag, double-clicked, goes as a link; the link shown asks for the item and shows it.
            town.Run("click btn_bag", "frames 30", "reply 238 1={1={2=9001,4=1,5=24005,6={},7={},8={},10=0b}} 2={} 3={} 4={}", "frames 30",
                "frames 320", "click go_Bag/bagPannel/root/0_template(Clone)", "click go_Bag/bagPannel/root/0_template(Clone)", "frames 30");
            // The double-click on the bag slot sends a link whose prefix carries the item uid
            // 9001, taken from the bag reply's key 2.
            Assert.True(Town.Raised(OpCode.Raise_Talk, h => ((string)h[OpParam.Talk_Content]).StartsWith("#2<2,1,9001>")));
            // The server echoes the link with the item's colored name. The command "click
            // 2,1,9001" clicks that link inside the shown chat line.
            town.Run("event 105 254=3 245={1=1b,3=\"#2<2,1,9001>[5a9ae8]【Item24005】[-]#\",6=knight}", "frames 30", "click 2,1,9001", "frames 30");
            // Clicking the link asks the server for the item by the same uid 9001.
            Assert.True(Town.Raised(OpCode.Raise_LinkItem, h => (int)h[OpParam.Raise_LinkItem_itemuid] == 9001));
            // Event 11 answers with template 24005 in key 5, and the tooltip names it Item24005.
            screen = town.Run("event 11 254=3 245={5=24005,6={},7={},8={}}", "frames 10", "screen");
            Assert.Contains("ToolTipManager/Tooltip0/t_Equip/lb_Name: Item24005", screen);
        }
    }

    /// <summary>
    /// Two refusals made before anything is sent: the level gate on the nearby channel, and the
    /// repeat-text gate.
    /// </summary>
    [Fact]
    public void ChatRefusesTheNearbyChannelBelowLevel20AndTheSameTextWithinAMinute()
    {
        using (var town = Town.Enter())
        {
            // At the starting level the nearby channel is refused with a message box, and no
            // Raise_Talk is made.
            string screen = town.Run("click chatScript", "frames 5", "type channelSelectionPop NearChannel", "type c_lb_Chat hello", "click btn_Send", "frames 30", "screen");
            Assert.Contains("MessageBox/loc_Text: levelChatTip", screen);
            Assert.False(Town.Raised(OpCode.Raise_Talk));

            // Level 20 may talk nearby.
            town.Run("click MessageBox/btn_Ok", Level20, "frames 320", "type c_lb_Chat hello", "click btn_Send", "frames 30");
            // Channel byte 2 is the nearby channel. It is allowed once Level20 has set the hero to
            // level 20.
            Assert.True(Town.Raised(OpCode.Raise_Talk, h => (byte)h[OpParam.Talk_ChannelType] == 2));

            // The same text again after the frame's 10 s wait, but within the minute: refused.
            screen = town.Run("type channelSelectionPop WorldChannel", "type c_lb_Chat hello", "frames 320", "click btn_Send", "frames 30", "screen");
            // The 320 frames clear the frame's own wait but not the one-minute repeat rule, so the
            // same "hello" is refused.
            Assert.Contains("MessageBox/loc_Text: sameChatTip", screen);
            // Still one Raise_Talk: only the earlier nearby message went out.
            Assert.Equal(1, Town.RaisedCount(OpCode.Raise_Talk));

            // Other text goes.
            town.Run("click MessageBox/btn_Ok", "frames 320", "type c_lb_Chat hi there", "click btn_Send", "frames 30");
            // Different text passes the repeat rule, and the count rises to two.
            Assert.Equal(2, Town.RaisedCount(OpCode.Raise_Talk));
        }
    }

    /// <summary>
    /// The friend list from reply 199, then add and blacklist requests. Rows move only when the
    /// server's events arrive.
    /// </summary>
    [Fact]
    public void FriendsListAddAndBlacklistGoToTheServerAndItsAnswersMoveTheRows()
    {
        using (var town = Town.Enter())
        {
            // Reply 199 carries two friend records. Key 0 is the long id and key 1 is the name
            // shown in each row.
            string screen = town.Run("click chatScript", "frames 60",
                "reply 199 1={1={0=11L,1=Arthur,2=30,3=1,5=0,6=1},2={0=12L,1=Morgan,2=25,3=0,5=1,6=3}}", "frames 30", "screen");
            Assert.Contains("ID_SOCIAL_FRAME/friendRoot/friendTemplate(Clone)/up: Arthur", screen);
            Assert.Contains("ID_SOCIAL_FRAME/friendRoot/friendTemplate(Clone)/up: Morgan", screen);
            // With these two rows the count label reads MyFriends(1/2).
            Assert.Contains("ID_SOCIAL_FRAME/lb_friendnum: MyFriends(1/2)", screen);

            // The frame's add button shows the box; an empty name sends nothing and the box stays.
            Assert.DoesNotContain("ID_SOCIAL_FRAME/addFriendBox/btn_Ok", screen);
            screen = town.Run("click btn_AddFriend", "frames 2", "click addFriendBox/btn_Ok", "frames 30", "screen");
            // Raised with a bare code and no predicate means no request of code 162 was raised at
            // all.
            Assert.False(Town.Raised(162));
            Assert.Contains("ID_SOCIAL_FRAME/addFriendBox/btn_Ok", screen);

            town.Run("type addFriendBox/input Percival", "click addFriendBox/btn_Ok", "frames 30");
            // Code 162 with operation 1 and the typed name is the add request.
            Assert.True(Town.Raised(162, h => (byte)h[OpParam.FriendOpertae] == 1 && (string)h[OpParam.FriendName] == "Percival"));
            // Event 14 adds Percival's row. The add box closes only on this answer, not on the
            // click.
            screen = town.Run("event 14 254=3 245={7=1b,8=0b,0=13L,1=Percival,2=22,3=1,5=0,6=2}", "frames 30", "screen");
            Assert.Contains("ID_SOCIAL_FRAME/friendRoot/friendTemplate(Clone)/up: Percival", screen);
            Assert.DoesNotContain("ID_SOCIAL_FRAME/addFriendBox/btn_Ok", screen);

            // After its OK the box is shown again for another friend.
            town.Run("click btn_AddFriend", "frames 2", "type addFriendBox/input Gawain", "click addFriendBox/btn_Ok", "frames 30");
            Assert.True(Town.Raised(162, h => (byte)h[OpParam.FriendOpertae] == 1 && (string)h[OpParam.FriendName] == "Gawain"));

            // The first row's menu: to the blacklist.
            town.Run("click friendRoot/friendTemplate(Clone)", "click btn_TopBlack", "frames 30");
            // Code 163 with operation 1 is the blacklist request, naming the first row's player.
            Assert.True(Town.Raised(163, h => (byte)h[OpParam.FriendOpertae] == 1 && (string)h[OpParam.FriendName] == "Arthur"));
            // Event 15 moves Arthur: his row leaves friendRoot and appears in badguyRoot, and the
            // black count becomes 1/1.
            screen = town.Run("event 15 254=3 245={7=1b,8=1b,0=11L,1=Arthur,2=30,3=1,5=0,6=1}", "frames 30", "screen");
            Assert.Contains("ID_SOCIAL_FRAME/badguyRoot/friendTemplate(Clone)/up: Arthur", screen);
            Assert.Contains("ID_SOCIAL_FRAME/lb_blacknum: BlackPlayer(1/1)", screen);
            Assert.DoesNotContain("ID_SOCIAL_FRAME/friendRoot/friendTemplate(Clone)/up: Arthur", screen);
        }
    }

    /// <summary>
    /// Reply 198 fills the blacklist tab. Each later reply replaces the list instead of adding to
    /// it, so an empty list clears it.
    /// </summary>
    [Fact]
    public void TheBlacklistTabShowsTheServersBlockedPlayersAndItsNextAnswerReplacesThem()
    {
        using (var town = Town.Enter())
        {
            string screen = town.Run("click chatScript", "frames 60", "click btn_BadGuy", "frames 10",
                "reply 198 1={1={0=11L,1=Arthur,2=30,3=1,5=0,6=1}}", "frames 30", "screen");
            Assert.Contains("ID_SOCIAL_FRAME/badguyRoot/friendTemplate(Clone)/up: Arthur", screen);
            // The next answer replaces the list.
            screen = town.Run("reply 198 1={}", "frames 30", "screen");
            Assert.DoesNotContain("ID_SOCIAL_FRAME/badguyRoot/friendTemplate(Clone)/up: Arthur", screen);
        }
    }

    /// <summary>
    /// The row menu's info button asks for the player by name. Event 16 fills the target frame and
    /// OtherRoleInfo, and the pet tab makes its own request.
    /// </summary>
    [Fact]
    public void InspectingAFriendAsksTheServerAndItsAnswerOpensTheTargetFrame()
    {
        using (var town = Town.Enter())
        {
            town.Run("click chatScript", "frames 60", "reply 199 1={1={0=11L,1=Arthur,2=30,3=1,5=0,6=1}}", "frames 30",
                "click friendRoot/friendTemplate(Clone)", "click btn_TopInfo", "frames 30");
            Assert.True(Town.Raised(OpCode.Raise_AskOtherPeopleInfo, h => (string)h[OpParam.FriendName] == "Arthur"));
            // Key 5 (1200) shows as lb_fp, and key 9 becomes OtherRoleInfo's guildname.
            string screen = town.Run("event 16 254=3 245={0=11L,1=Arthur,2=1,3=0,4=30,5=1200,6=2,7=5,8=0,9=Knights,10={0=0,1=0,2=0,3=0,4=0,5=0},36={}}", "frames 30", "screen");
            Assert.Contains("ID_TARGET_FRAME/lb_name: Arthur", screen);
            Assert.Contains("ID_TARGET_FRAME/lb_fp: 1200", screen);
            Assert.Equal("Knights", OtherRoleInfo.Instance.guildname);

            // The pet tab asks for the player's pet; its answer fills the tab.
            town.Run("click ID_TARGET_FRAME/btn_Pet", "frames 30");
            // The pet request goes out through Town.Sent rather than Raised, with the player's
            // long id 11 as its first parameter.
            Assert.True(Town.Sent((byte)E_OP_TYPE.GET_OTHERPETINFO, p => (long)p[0] == 11L));
            screen = town.Run("reply 171 1={0=Fluffy,1=10b,2=30,3=1b,4=2b,5=[100,100,100,100,100,100],6=1,7=0,8=24001,20=800} 2={} 3=500 4=0b", "frames 30", "screen");
            Assert.Contains("ID_TARGET_FRAME/go_PetOffset/lb_MidPetName: Fluffy", screen);
            Assert.Contains("ID_TARGET_FRAME/go_PetOffset/lb_FightPower: 1300", screen);
        }
    }

    /// <summary>
    /// The mail count, the mail list, taking an attachment, and the mail file kept under
    /// persistentDataPath.
    /// </summary>
    [Fact]
    public void MailOpensFromTheTownTheServersMailShowsAndItsAttachmentIsTaken()
    {
        using (var town = Town.Enter())
        {
            // Event 53's key 224 sets the town's unread count.
            string screen = town.Run("event 53 254=3 245={224=2}", "frames 30", "screen");
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/lb_MessageNum: 2", screen);
            // Opening the mail frame asks for the mail with the GET type.
            town.Run("click btn_Message", "frames 30");
            Assert.True(Town.Raised(OpCode.Raise_GetMsg, h => (byte)h[OpParam.GetMsg_Type] == (byte)MsgEventViction.GET));
            // Event 50 brings two mails: a system mail 2401 and a mail 2402 from Arthur. Their
            // texts are in key 10.
            screen = town.Run("event 50 254=3 245={2=1b,6={0={0=2401,1=1b,2=System,3=0b,4=0b,5=0,6=0b,7=1,8=638501547000000000L,9=0L,10=\"Arena reward: 500 gold\"},"
                + "1={0=2402,1=2b,2=Arthur,3=0b,4=0b,5=120,6=0b,7=0,8=638501547000000000L,9=11L,10=\"{0} won against you and took {1} gold\"}}}", "frames 30", "screen");
            // The fight mail's template is filled from its sender (Arthur) for {0} and its key 5
            // (120) for {1}.
            Assert.Contains("ID_MESSAGE_FRAME/ms/ms0/lb_Des: Arthur won against you and took 120 gold", screen);

            // btn_Gift switches to the tab holding the system mail, whose button offers Obtain.
            screen = town.Run("click btn_Gift", "frames 5", "screen");
            Assert.Contains("ID_MESSAGE_FRAME/ms/ms0/lb_Des: Arena reward: 500 gold", screen);
            Assert.Contains("ID_MESSAGE_FRAME/ms/ms0/btn/loc_btn_text: Obtain", screen);

            town.Run("click ms/ms0/btn", "frames 30");
            // Taking the attachment sends GetReward with mail id 2401.
            Assert.True(Town.Raised(OpCode.Raise_GetMsg, h => (byte)h[OpParam.GetMsg_Type] == (byte)MsgEventViction.GetReward && (int)h[OpParam.GetMsg_MsgId] == 2401));
            // Event 50 with key 2 set to 3b and id 2401 removes that mail, and Gold(500) sets the
            // town's gold label.
            screen = town.Run("event 50 254=3 245={2=3b,3=true,4=2401}", Gold(500), "frames 30", "screen");
            Assert.DoesNotContain("Arena reward", screen);
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/lb_God: 500", screen);

            // The role's mail is kept on this machine: the fight mail is left.
            string kept = File.ReadAllText(Application.persistentDataPath + "//1Mail");
            // The file keeps the mail still held (2402) and no longer has the taken one (2401).
            Assert.Contains("2402", kept);
            Assert.DoesNotContain("2401", kept);
        }
    }

    /// <summary>
    /// Invite codes, the phone number and the rating gift. btn_day12 followed by event 66 with 17b
    /// opens the award screens.
    /// </summary>
    [Fact]
    public void InviteKeysAndTheRatingGoToTheServerAndItsAnswersShow()
    {
        using (var town = Town.Enter())
        {
            town.Run("click btn_day12", "frames 30", "event 66 254=3 245={0=17b,1=true}", "frames 30", "click btn_FriendsAward", "frames 10");
            string screen = town.Run("click btn_Comfirm", "frames 30", "screen");
            // An empty code raises only a floating tip, read from the FontEffect line.
            Assert.Contains("FontEffect(Clone): InvoteCodeIsNull", screen);

            town.Run("type ip_TypeTip abc123", "click btn_Comfirm", "frames 30");
            // The key is sent as typed, lowercase included, under UseAskKey.
            Assert.True(Town.Raised(OpCode.Raise_GetInformation, h => (byte)h[OpParam.Information_Type] == (byte)InformationType.UseAskKey && (string)h[OpParam.Information_Param] == "abc123"));
            // The server's answer (15b) shows the code label and hides the confirm button.
            screen = town.Run("event 66 254=3 245={0=15b,1=0,2=1b,3=ABC123}", "frames 30", "screen");
            Assert.Contains("ID_FRIENDS_AWARD_FRAME/m_inivtecode: inivteCode", screen);
            Assert.DoesNotContain("ID_FRIENDS_AWARD_FRAME/btn_Comfirm", screen);

            // A phone number shorter than 11 digits is refused.
            screen = town.Run("click btn_Phone", "frames 5", "type ip_Input 12345", "click btn_comfirm", "frames 30", "screen");
            // Five digits fail the 11-digit rule before anything is sent.
            Assert.Contains("FontEffect(Clone): PhoneNumLength", screen);

            // Rating the game: the request, then the server's word that the gift is taken.
            town.Run("click btn_day12", "frames 30", "event 66 254=3 245={0=17b,1=true}", "frames 30", "click commentGift", "frames 5", "click etl_CommentNow", "frames 30");
            // Clicking CommentNow sets the praise gift to Gift_CanGet on the client.
            Assert.Equal(GiftStatus.Gift_CanGet, ExchangeManager.MyExchangeManager.m_PraiseGift);
            // Event 66 with 11b turns the button's label to Obtained.
            screen = town.Run("event 66 254=3 245={0=11b,1=0b,2=2b}", "frames 30", "screen");
            Assert.Contains("ID_COMMENT_FRAME/etl_ObtainGift/loc_ObtainGift: Obtained", screen);
        }
    }

    /// <summary>
    /// A gold purchase of two items. The total follows the count, and the server's gold total and
    /// new item decide what is shown.
    /// </summary>
    [Fact]
    public void TheStoreSellsTwoItemsForGoldAndTheServersAnswerSpendsTheGoldAndAddsThem()
    {
        using (var town = Town.Enter())
        {
            string screen = town.Run(Gold(500), "frames 30", "click btn_Store", "frames 10", "screen");
            // Row 0 costs 50 gold and row 1 costs diamonds, as shown by its CostType sprite.
            Assert.Contains("ID_STORE_FRAME/dyPannel/root/0_template(Clone)/Money: 50", screen);
            Assert.Contains("ID_STORE_FRAME/dyPannel/root/1_template(Clone)/CostType [Diamond]", screen);
            screen = town.Run("click dyPannel/root/0_template(Clone)/btn_buy", "frames 5", "click btn_Plus", "frames 2", "screen");
            // btn_Plus raises the count from 1 to 2, so the total is 2 × 50 = 100.
            Assert.Contains("ID_BUY_ITEM_FRAME/lb_TotalNum: 100", screen);
            town.Run("click btn_OK", "frames 30");
            // The request carries store row 24001 and count 2 in param2.
            Assert.True(Spent((byte)CostMoneyAndGetItemType.COST_COUNT, 24001, 2));
            // Gold(400) is 500 − 100. Event 3 puts two of item 24001 into bag slot uid 9001.
            screen = town.Run(Gold(400), "event 3 254=3 245={1=2b,2=9001,3=2,4=2,5=24001,6={},7={},8={},9=-1,10=0b,20=0b}", "frames 30", "screen");
            Assert.Contains("ID_STORE_FRAME/lb_Gold: 400", screen);
            Assert.Contains("FontEffect(Clone): GetItem", screen);
            Assert.Equal(2, Hero.MyHero.HeroBackpack.CountItemNum(24001));
        }
    }

    /// <summary>
    /// Each currency is checked against the hero's own count before any Raise_Use_Item. Then a
    /// level-6 VIP value lowers the diamond store's prices.
    /// </summary>
    [Fact]
    public void StoresCheckEachCurrencyBeforeBuyingAndTheDiamondStoreGivesVip6ItsRebate()
    {
        using (var town = Town.Enter())
        {
            // 40 gold is less than row 0's 50.
            town.Run(Level20, Gold(40), "frames 30");
            // Gold short: a floating tip, nothing sent.
            string screen = town.Run("click btn_Store", "frames 10", "click dyPannel/root/0_template(Clone)/btn_buy", "frames 5", "click btn_OK", "frames 30", "screen");
            Assert.Contains("FontEffect(Clone): NotEnoughMoney", screen);
            // Gems short: the box that offers a payment.
            screen = town.Run("click dyPannel/root/1_template(Clone)/btn_buy", "frames 5", "click btn_OK", "frames 30", "screen");
            // A diamond shortage shows the payment box, not the floating tip used for gold.
            Assert.Contains("MessageBox/loc_Text: GemLackTip", screen);
            Assert.False(Town.Raised(OpCode.Raise_Use_Item));

            // The other currencies are checked the same way, from the hero's own counts.
            InvGameItem item = InvGameItem.createNewItem(24001, 1);
            // Each zeroed currency is paired with a row of cost 5 in that currency, so all three
            // calls are refused.
            Hero.MyHero.myRoleData.Energy = 0;
            UIStore.BuyItem(1, item, AddStoreRow(24090, CostMoneyType.COST_ENERGY));
            Hero.MyHero.myRoleData.CourageMedal = 0;
            UIStore.BuyItem(1, item, AddStoreRow(24091, CostMoneyType.COST_COURAGEMEDAL));
            Hero.MyHero.myRoleData.ArenaPoint = 0;
            UIStore.BuyItem(1, item, AddStoreRow(24092, CostMoneyType.COST_ARENAPOINT));
            Assert.False(Town.Raised(OpCode.Raise_Use_Item));
            // Energy 10 covers the cost of 5. Row 24090 is still in NpcStore.dic, so its id alone
            // is enough here.
            Hero.MyHero.myRoleData.Energy = 10;
            UIStore.BuyItem(1, item, 24090);
            town.Run("frames 30");
            Assert.True(Spent((byte)CostMoneyAndGetItemType.COST_COUNT, 24090, 1));

            // Closing the box first lets the diamond store open. Its first row costs 100 at this
            // point.
            screen = town.Run("click MessageBox/btn_Ok", "click btn_DimandStore", "frames 10", "screen");
            Assert.Contains("ID_DIMAND_STORE_FRAME/dyPannel/root/0_template(Clone)/Money: 100", screen);
            // After the self-data update the store is closed and reopened. The second opening
            // shows 100 as 85 and the second row at 17.
            screen = town.Run("event 199 254=3 245={213=27b,214=6,215=6}", "frames 30", "click btn_Return", "click btn_DimandStore", "frames 10", "screen");
            Assert.Contains("ID_DIMAND_STORE_FRAME/dyPannel/root/0_template(Clone)/Money: 85", screen);
            Assert.Contains("ID_DIMAND_STORE_FRAME/dyPannel/root/1_template(Clone)/Money: 17", screen);
        }
    }

    /// <summary>
    /// Writes a store row into the static NpcStore.dic under id, replacing any row already there.
    /// It sells item 24001 for 5 of the given currency, and returns id so the call can be used
    /// inline.
    /// </summary>
    static int AddStoreRow(int id, CostMoneyType type)
    {
        NpcStore.dic[id] = new NpcStore { id = id, NPCID = 24099, ItemId = 24001, CostType = (int)type, CostNum = new[] { 5 }, MaxBuyNum = 99 };
        return id;
    }

    /// <summary>
    /// The mall's rows, its tooltips and outfit preview, a purchase through the buy frame, and the
    /// diamond check.
    /// </summary>
    [Fact]
    public void TheMallListsItsItemsPreviewsTheOutfitAndBuysThroughTheBuyFrame()
    {
        using (var town = Town.Enter())
        {
            // A pet egg in the bag (of 48 open slots, room left to buy): its tooltip.
            string screen = town.Run("event 199 254=3 245={213=22b,214=0,215=47}", "event 3 254=3 245={1=2b,2=2401,3=1,4=1,5=24006,6={},7={},8={},9=-1,10=0b,20=0b}", "frames 10", "click btn_Role", "frames 10", "click slot0", "frames 10", "screen");
            // The pet egg 24006 in the bag shows the pet tooltip, not the equipment tooltip.
            Assert.Contains("ToolTipManager/Tooltip0/petItem/loc_Name: Item24006", screen);

            // btn_Menu0 selects the mall's first tab. Row 0 costs 30 there.
            screen = town.Run("click btn_Close", Level20, Gems(100), "frames 30", "click btn_Mall", "frames 5", "click btn_Menu0", "frames 10", "screen");
            Assert.Contains("ID_MALL_FRAME/dyContentPanel/root/0_template(Clone)/lb_cost: 30", screen);
            Assert.Contains("ID_MALL_FRAME/dyContentPanel/root/1_template(Clone)/icon [chongwudan]", screen);

            screen = town.Run("click dyContentPanel/root/1_template(Clone)", "frames 30", "screen");
            Assert.Contains("ID_MALL_FRAME/tooltip/petItem/loc_Name: Item24006", screen);
            // The egg's tooltip shows a value range taken from the item data.
            Assert.Contains("ID_MALL_FRAME/tooltip/petItem/lb_InteligNum: 1000~2000", screen);
            screen = town.Run("click dyContentPanel/root/0_template(Clone)", "frames 30", "screen");
            Assert.Contains("ID_MALL_FRAME/tooltip/t_Equip/lb_Name: Item24005", screen);
            town.Run("click btn_Preview", "frames 10");
            InGameDummy dummy = UnityPlayer.Player.Find("UIRoot(Clone)/ID_MALL_FRAME/dumyPreview").GetComponent<InGameDummy>();
            Assert.True(dummy.gameObject.activeInHierarchy);
            // The preview shows a model named Dummy1001 under mDummyPosition.
            Assert.Equal("Dummy1001(Clone)", dummy.mDummyPosition.GetChild(0).name);

            // With the preview open, the pet egg previews its pet.
            town.Run("click dyContentPanel/root/1_template(Clone)", "frames 30");
            // The pet model is added as the last child, after the outfit's model.
            Assert.Equal("pet24001(Clone)", dummy.mDummyPosition.GetChild(dummy.mDummyPosition.childCount - 1).name);

            town.Run("click dyContentPanel/root/1_template(Clone)/btn_Buy", "frames 5", "click btn_OK", "frames 30");
            // The buy frame's OK sends row 24007 with count 1 as param2.
            Assert.True(Spent((byte)CostMoneyAndGetItemType.COST_COUNT, 24007, 1));
            screen = town.Run(Gems(50), "frames 30", "screen");
            Assert.Contains("ID_MALL_FRAME/lb_Dimand: 50", screen);

            // Dearer than the gems held: the gem box, no buy frame.
            screen = town.Run(Gems(10), "frames 30", "click btn_Menu1", "frames 10", "click dyContentPanel/root/0_template(Clone)/btn_Buy", "frames 5", "screen");
            Assert.Contains("ID_MALL_FRAME/dyContentPanel/root/0_template(Clone)/lb_cost: 40", screen);
            Assert.Contains("MessageBox/loc_Text: GemLackTip", screen);
        }
    }

    /// <summary>
    /// Three spends that go through Raise_Use_Item with their own type bytes (17, 38, 15). Each
    /// label changes only on the server's self-data answer.
    /// </summary>
    [Fact]
    public void GoldExchangeWorldTreeAndStaminaSpendThroughTheServer()
    {
        using (var town = Town.Enter())
        {
            string screen = town.Run(Level20, Gems(100), "frames 30", "click btn_Exchange", "frames 5", "screen");
            Assert.Contains("ID_EXCHAGE_FRAME/btn_exchange/loc: GoFree", screen);
            Assert.Contains("ID_EXCHAGE_FRAME/lb_gold: 3000", screen);
            town.Run("click btn_exchange", "frames 30");
            // The first exchange is free, as the GoFree label says. It is type 17 with param 0.
            Assert.True(Spent(17, 0));
            screen = town.Run(Gold(3000), "event 199 254=3 245={213=19b,214=0,215=1}", "frames 30", "screen");
            // After the server's update the button reads GoMelt and the gem cost shows 10.
            Assert.Contains("ID_EXCHAGE_FRAME/btn_exchange/loc: GoMelt", screen);
            Assert.Contains("ID_EXCHAGE_FRAME/lb_dimand: 10", screen);

            town.Run("click btn_WorldTree", "frames 5", "click btn_Shake", "frames 30");
            Assert.True(Spent(38, 0));
            screen = town.Run(Gold(2000), "event 199 254=3 245={213=34b,214=0,215=1}", "frames 30", "screen");
            // The answer starts the tree's cool-down, shown as a time beginning with 09:.
            Assert.Contains("ID_WORLD_TREE_FRAME/go_Clear/lb_Clear: ToolTipSKillCoolTime: 09:", screen);
            // During the cool-down a shake only shortens it.
            town.Run("click btn_Shake", "frames 30");
            // Two Raise_Use_Item in all, the exchange and the first shake, so the shake during the
            // cool-down raised none.
            Assert.Equal(2, Town.RaisedCount(OpCode.Raise_Use_Item));

            screen = town.Run("click btn_BuyPhysics", "frames 5", "screen");
            Assert.Contains("MessageBox/loc_Text: BuyGPTip", screen);
            town.Run("click MessageBox/btn_Ok", "frames 30");
            // The box's OK sends type 15 with param2 1.
            Assert.True(Spent(15, 0, 1));
            screen = town.Run(Gems(50), "event 199 254=3 245={213=21b,214=0,215=60}", "frames 30", "screen");
            // The new stamina value 60 shows against 200.
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/sd2MP/text: 60/200", screen);
        }
    }

    /// <summary>
    /// Lottery draws raised to the server. The server's result decides where the wheel stops and
    /// which reward is asked for, and the gem check applies before any request.
    /// </summary>
    [Fact]
    public void TheLotteryDrawsThroughTheServerAndItsResultStopsTheWheelAndTakesTheReward()
    {
        using (var town = Town.Enter())
        {
            string screen = town.Run(Activities, Level20, Gems(1000), "frames 30", "screen");
            // The award button appears once the Activities event has opened activity 1001.
            Assert.Contains("ID_REALLY_CITY_MAIN_FRAME/btn_Award", screen);
            screen = town.Run("click btn_Award", "frames 10", "screen");
            Assert.Contains("ID_LOTTERY_FRAME/Slots/slot11/icon [shuijing]", screen);
            Assert.Contains("ID_LOTTERY_FRAME/lb_Once: 20", screen);

            // A single draw costs 20, per lb_Once, and raises Gamble_Request.
            town.Run("click btn_once", "frames 30");
            Assert.True(Town.Raised(OpCode.Raise_Gamble_Request));
            town.Run("event 35 254=3 245={1={0=245b}}", "frames 420");
            // The wheel stopped on the server's slot and asks for its reward.
            Assert.True(Spent(19, 1));
            // After 420 frames the wheel has stopped on slot4, and the reward request (type 19,
            // param 1) has gone out.
            Assert.True(UnityPlayer.Player.Find("UIRoot(Clone)/ID_LOTTERY_FRAME/Slots/slot4/sp_h").GetComponent<UISprite>().enabled);

            // Ten draws: the ten rewards show in the bag.
            town.Run("click btn_ten", "frames 30");
            // Ten draws ask with param 10 and the lottery's activity id 1001 as param2.
            Assert.True(Spent(19, 10, 1001));
            screen = town.Run("event 35 254=3 245={1={0=241b,1=242b,2=243b,3=244b,4=245b,5=246b,6=247b,7=248b,8=249b,9=250b}}", "frames 150", "screen");
            // The ten results fill the result bag's ten slots, up to slot9.
            Assert.Contains("ID_LOTTERY_FRAME/go_Bag/bagSlots/slot9/icon [juanzhou]", screen);

            // The lottery's recasting button opens the orange store, which sells for inherit crystals.
            screen = town.Run("click btn_closeBag", "event 199 254=3 245={213=32b,214=0,215=100}", "frames 30", "click btn_Recasting", "frames 10", "screen");
            Assert.Contains("ID_ORANGLE_STORE_FRAME/dyPannel/root/0_template(Clone)/CostType [shuijing]", screen);
            town.Run("click ID_ORANGLE_STORE_FRAME/dyPannel/root/0_template(Clone)/btn_buy", "frames 5", "click btn_OK", "frames 30");
            // The orange store buys row 24005 with count 1.
            Assert.True(Spent((byte)CostMoneyAndGetItemType.COST_COUNT, 24005, 1));

            // Not enough gems: refused before the server.
            screen = town.Run(Gems(5), "frames 30", "click btn_once", "frames 30", "screen");
            // once: the button has one handler
            Assert.Single(screen.Split('\n'), l => l.EndsWith("FontEffect(Clone): NotEnoughGem"));
            // Only the first draw raised Gamble_Request; the ten-draw went out as a
            // Raise_Use_Item.
            Assert.Equal(1, Town.RaisedCount(OpCode.Raise_Gamble_Request));
        }
    }

    /// <summary>
    /// The treasure god asks for its data, spins to the server's number, a chest item opens the
    /// treasure frame, and btn_day12 opens the daily award frame.
    /// </summary>
    [Fact]
    public void TheTreasureGodRollsTheServersResultAndTheRewardsFrameOpensFromTheDayButton()
    {
        using (var town = Town.Enter())
        {
            town.Run(Activities, Level20, Gems(100), "frames 30", "click btn_DimandMachine", "frames 30");
            // Opening the machine asks for action data of type 2.
            Assert.True(Town.Raised(OpCode.Raise_GetActionData, h => (byte)h[OpParam.GetExtraData_Type] == 2));
            string screen = town.Run("event 62 254=3 245={0=8b,1={}}", "frames 30", "screen");
            Assert.Contains("ID_DIMAND_MACHINE_FRAME/go_Info/lb_Need: 10", screen);
            town.Run("click btn_Start", "frames 30");
            Assert.True(Town.Raised(OpCode.Raise_GetTreasureReward));
            // Event 56 carries activity 999 and the number 12345 in key 3. The 250 frames let the
            // reels stop.
            screen = town.Run("event 56 254=3 245={1=999,2=1,3=12345,5=0}", "frames 250", "screen");
            Assert.Contains("ID_DIMAND_MACHINE_FRAME/reels/reel0/lb0: 1", screen);
            // The reels show the number's digits in order: reel0 shows 1 and reel4 shows 5.
            Assert.Contains("ID_DIMAND_MACHINE_FRAME/reels/reel4/lb0: 5", screen);

            // A chest used from the bag opens the treasure frame, which asks for the chest's items.
            town.Run("reply 238 1={1={2=9005,4=1,5=24007,6={},7={},8={},10=0b}} 2={} 3={} 4={}", "frames 30");
            // Uses the chest directly through the hero, with the bag item found by its guid 9005.
            Hero.MyHero.UseItem(Hero.MyHero.HeroBackpack.GetBackPackItemByGuid(9005));
            screen = town.Run("frames 30", "screen");
            // The NewLine suffix matches the frame's own line rather than one of its children.
            Assert.Contains("UIRoot(Clone)/ID_TREASURE_FRAME" + Environment.NewLine, screen);
            Assert.Contains("ID_TREASURE_FRAME/loc_Tile: Item24007", screen);

            town.Run("click btn_day12", "frames 30");
            // btn_day12 raises OpenWardUI. The frame opens only on event 66 with 17b.
            Assert.True(Town.Raised(OpCode.Raise_GetInformation, h => (byte)h[OpParam.Information_Type] == (byte)InformationType.OpenWardUI));
            screen = town.Run("event 66 254=3 245={0=17b,1=true}", "frames 30", "screen");
            Assert.Contains("UIRoot(Clone)/ID_DAILY_AWARD_FRAME" + Environment.NewLine, screen);
        }
    }
}

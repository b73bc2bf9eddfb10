/*
 * Gives the game one static entry point into the native SelvaNex platform layer. Each public
 * method forwards its arguments to SelvaNexManager. Where a reply is expected, it also stores the
 * caller's delegate in a static slot on SelvaNexCallbackManager. Replies come back later through
 * SelvaNexAndroidCallback, which reads that slot and invokes it. KNInit is meant to run first with
 * a nonempty AppId and AppKey, and KNLogin fills the login, logout, invite-data, invite-gift and
 * game-exit slots in one call. Methods that only show or hide native views, or return a bool,
 * store nothing and pass straight through.
 */
using UnityEngine;

public class SelvaNex
{
    private SelvaNexUserInfo userInfo;
    private SelvaNexFacebookGetFriendListInfo getFriendListInfo;
    private KNInitConfigure initConfigure;

    //init
    public SelvaNex()
    {
    }

    //init
    public  static int KNInit(KNInitConfigure configure)
    {
        // Returns 0 after handing the settings to the native layer. Returns -1 without any native
        // call when AppId or AppKey is empty; the && stops at an empty AppId, so AppKey is then
        // not read. A null configure, or a null AppId or AppKey reached by the check, throws a
        // NullReferenceException instead of returning -1.
        if (configure.AppId.Length > 0 && configure.AppKey.Length > 0)
        {
            // Region and ServerType cross as their underlying int values, so the enum members'
            // numbers are what the native side receives.
            SelvaNexManager.KNInit((int)configure.Region, (int)configure.ServerType, configure.AppId, configure.AppKey);
            return 0;
        }
        else
        {
            return -1;
        }

    }

    /// <summary>
    /// Each delegate goes into a single static slot on SelvaNexCallbackManager. A later call that
    /// sets the same slot replaces it, so only the latest handler gets the reply.
    /// </summary>
    public static void KNLogin(int nFlag, onLoginComplete del, onLogoutComplete logoutDel, onFacebookFriendInviteData onFacebookFriendInviteDataCpl, onFacebookFriendInviteGift onFacebookFriendInviteGiftCpl)
    {
        // The native login starts before the handlers are stored. The reply handlers in
        // SelvaNexAndroidCallback invoke these slots without a null check, so they must be set
        // before any reply is delivered.
        SelvaNexManager.KNLogin(nFlag);

        SelvaNexCallbackManager.onLoginCpl = del;
        SelvaNexCallbackManager.onLogoutCpl = logoutDel;

        SelvaNexCallbackManager.onFacebookFriendInviteDataCpl = onFacebookFriendInviteDataCpl;
        SelvaNexCallbackManager.onFacebookFriendInviteGiftCpl = onFacebookFriendInviteGiftCpl;

        // Routes the native game-exit reply to KNGameQuit, so that reply ends the application
        // instead of reaching game code; this is the only place the slot is set.
        SelvaNexCallbackManager.onGameCpl = KNGameQuit;
    }

    private static void KNGameQuit()
    {
        // Application.Quit has no effect inside the Unity editor, only in a built player.
        Application.Quit();
    }


    public static void KNLogout(onLogoutComplete del)
    {
        SelvaNexManager.KNLogout();
        // Replaces the logout handler that KNLogin stored; logouts started here and from the
        // native side use the same slot, so the latest delegate receives both.
        SelvaNexCallbackManager.onLogoutCpl = del;
    }


    public static void KNEnterUserProfile()
    {
        // Shortcut that opens the platform center on its profile page.
        KNEnterPlatformCenter(SelvaNexCenterType.SelvaNexCenterProfile);
    }

    public static void KNEnterPlatformCenter(SelvaNexCenterType type)
    {
        // The center type is sent as its int value.
        SelvaNexManager.KNEnterPlatformCenter((int)type);
    }

    //balance
    public static void KNGetBalance(onGetBalanceComplete del)
    {
        SelvaNexManager.KNGetBalance();
        // Only one balance handler is held, so a second KNGetBalance before the first reply sends
        // both replies to the second delegate.
        SelvaNexCallbackManager.onGetBalanceCpl = del;
    }


    //transaction
    public static void KNPurchaseItem(SelvaNexBillingItem billingItem, onPurchaseItemComplete del)
    {
        // Arguments are positional, so the billing item's fields go in this order to match
        // SelvaNexManager.KNPurchaseItem. The reply carries either a transaction id or an error; a
        // cancelled purchase is only logged by the receiver and never reaches this delegate.
        SelvaNexManager.KNPurchaseItem(billingItem.OrderSerial, billingItem.ProductId, billingItem.ProductName, billingItem.UnitPrice, billingItem.ProductQuantity, billingItem.PayDescription);
        SelvaNexCallbackManager.onPurchaseItemCpl = del;
    }
    //submit 
    public static void KNSubmitGameInfo(SelvaNexGameInfoItem gameInfoItem)
    {
        SelvaNexManager.KNSubmitGameInfo(gameInfoItem.GameRoleId, gameInfoItem.GameRoleName, gameInfoItem.GameRoleLevel, gameInfoItem.GameServerId, gameInfoItem.GameServerName);
    }

    //get user
    public static void KNGetUser(string userId, onGetUserComplete del)
    {
        SelvaNexManager.KNGetUser(userId);
        // KNGetUser and KNGetCurrentUser share onGetUserCpl, so with both in flight each reply
        // reaches whichever delegate was set last.
        SelvaNexCallbackManager.onGetUserCpl = del;
    }

    public static void KNGetCurrentUser(onGetUserComplete del)
    {
        SelvaNexManager.KNGetCurrentUser();
        SelvaNexCallbackManager.onGetUserCpl = del;
    }

    //direct recharge
    public static void KNDirectRecharge(SelvaNexRechargeItem rechargeItem, onDirectRechargeComplete del)
    {
        // Only OrderSerial and IabProductId are forwarded; the success reply hands the delegate
        // the third-party order id as a string.
        SelvaNexManager.KNDirectRecharge(rechargeItem.OrderSerial, rechargeItem.IabProductId);
        SelvaNexCallbackManager.onDirectRechargeCpl = del;
    }


    //facebook
    public static void KNBindFacebook(onBindFacebookComplete del)
    {
        SelvaNexManager.KNBindFacebook();
        SelvaNexCallbackManager.onBindFacebookCpl = del;
    }

    //facebook share video
    public static void KNFacebookShareVideo(KNFacebookShareVideoItem item, onFacebookShareVideoComplete del)
    {
        // The share item goes to the native layer as a whole, and the reply gives the delegate
        // null on success or a SelvaNexError on failure.
        SelvaNexManager.KNFacebookShareVideo(item);
        SelvaNexCallbackManager.onFacebookShareVideoCpl = del;
    }

    //facebook share photo
    public static void KNFacebookSharePhotos(KNFacebookSharePhotoItem item, onFacebookSharePhotoComplete del)
    {
        SelvaNexManager.KNFacebookSharePhoto(item);
        SelvaNexCallbackManager.onFacebookSharePhotoCpl = del;
    }

    //facebook share link
    public static void KNFacebookShareLink(KNFacebookShareLinkItem item, onFacebookShareLinkComplete del)
    {
        SelvaNexManager.KNFacebookShareLink(item);
        SelvaNexCallbackManager.onFacebookShareLinkCpl = del;
    }

    /// <summary>
    /// Each bind and bind-callback pair (Facebook, Google Plus, Twitter) uses two separate slots. A
    /// delegate set here does not receive KNBindFacebook's reply, and the reverse also holds.
    /// </summary>
    public static void KNBindFacebookCallback(onBindFacebookCallbackComplete del)
    {
        SelvaNexManager.KNBindFacebookCallback();
        SelvaNexCallbackManager.onBindFacebookCallbackCpl = del;
    }

    public static void KNBindGooglePlus(onBindGooglePlusComplete del)
    {
        SelvaNexManager.KNBindGooglePlus();
        SelvaNexCallbackManager.onBindGooglePlusCpl = del;
    }

    public static void KNBindGooglePlusCallback(onBindGooglePlusCallbackComplete del)
    {
        SelvaNexManager.KNBindGooglePlusCallback();
        SelvaNexCallbackManager.onBindGooglePlusCallbackCpl = del;
    }
    public static void KNBindTwitter(onBindTwitterComplete del)
    {
        SelvaNexManager.KNBindTwitter();
        SelvaNexCallbackManager.onBindTwitterCpl = del;
    }

    public static void KNBindTwitterCallback(onBindTwitterCallbackComplete del)
    {
        SelvaNexManager.KNBindTwitterCallback();
        SelvaNexCallbackManager.onBindTwitterCallbackCpl = del;
    }

    public static void KNFacebookGetRequestList(onFacebookGetRequestListComplete del)
    {
        SelvaNexManager.KNFacebookGetRequestList();
        // The reply hands over the raw parsed JSON rather than a typed object, so the delegate
        // reads the request fields itself.
        SelvaNexCallbackManager.onFacebookGetRequestListCpl = del;
    }

    public static void KNFacebookGetRequestDetail(string requestId, onFacebookGetRequestDetailComplete del)
    {
        SelvaNexManager.KNFacebookGetRequestDetail(requestId);
        SelvaNexCallbackManager.onFacebookGetRequestDetailCpl = del;
    }

    public static void KNFacebookDeleteRequest(string requestId, onFacebookDeleteRequestComplete del)
    {
        SelvaNexManager.KNFacebookDeleteRequest(requestId);
        SelvaNexCallbackManager.onFacebookDeleteRequestCpl = del;
    }

    /// <summary>
    /// Places a native like button at the given rectangle; nothing is stored, no reply is expected,
    /// and KNFacebookHideLikeButton hides it.
    /// </summary>
    public static void KNFacebookCreateLikeButton(int left, int top, int width, int height, string url)
    {
        SelvaNexManager.KNFacebookCreateLikeButton(left, top, width, height, url);
    }

    public static void KNFacebookHideLikeButton()
    {
        SelvaNexManager.KNFacebookHideLikeButton();
    }

    public static void KNFindKick9IdsFromFacebookIds(KNKick9IDsFromFacebookIDsItem item, onGetKickIdsFromFacebookIdsComplete del)
    {
        // Here and in the invite, friend-list, share and sign-in methods below, the delegate is
        // stored before the native call, so a reply delivered during that call already finds it.
        // The reply passes only the literal success or failure, not the ids found.
        SelvaNexCallbackManager.onGetK9idsFromfbCpl = del;
        SelvaNexManager.KNFindKick9IdsFromFacebookIds(item);
    }


    //local notification
    public static void KNSetLocalNotification(SelvaNexLocalNotificationItem item, onLocalNotificationNotify notify)
    {
        SelvaNexManager.KNSetLocalNotification(item);
    }

    public static void KNCancelAllLocalNotification()
    {
        SelvaNexManager.KNCancelAllLocalNotification();
    }


    //customer service view
    public static void KNShowCustomerServiceView()
    {
        SelvaNexManager.KNShowCustomerServiceView();
    }

    public static void KNShowFeedbackView()
    {
        SelvaNexManager.KNShowFeedbackView();
    }

    public static void KNShowSystemMessageView()
    {
        SelvaNexManager.KNShowSystemMessageView();
    }

    public static void KNShowMenuButton()
    {
        SelvaNexManager.KNShowMenuButton();
    }

    public static void KNHideMenuButton()
    {
        SelvaNexManager.KNHideMenuButton();
    }

    //x promotion
    public static void KNShowXPromotion(SelvaNexXPromotionPosition position)
    {
        SelvaNexManager.KNShowXPromotion(position);
    }

    public static void KNHideXPromotion()
    {
        SelvaNexManager.KNHideXPromotion();
    }

    #region  capture message

    /// <summary>
    /// Only stores the handler, with no native call. Unread system-message counts arrive from the
    /// native side through SelvaNexAndroidCallback and reach the delegate set here, the only place
    /// this slot is set.
    /// </summary>
    public static void KNSetSystemMessageDel(onReceiveSystemMessageComplete del)
    {
        SelvaNexCallbackManager.onReceiveSystemMessageCpl = del;
    }

    public static void KNSetCustomerServiceMessageDel(onReceiveCustomerServiceMessageComplete del)
    {
        // Same as the system-message setter, but for customer-service message counts.
        SelvaNexCallbackManager.onReceiveCSMessageCpl = del;
    }

    #endregion
    #region facebook friend invite

    public static void KNFacebookFriendInvite(KNFacebookFriendInviteItem fbFriendInviteItem, onFacebookFriendInviteComplete del)
    {
        SelvaNexCallbackManager.onFBFriendInviteCpl = del;
        SelvaNexManager.KNFacebookFriendInvite(fbFriendInviteItem);
    }

    public static void KNFacebookGetFriendList(KNFacebookGetFriendListItem item, onFacebookGetFriendListComplete del)
    {
        SelvaNexCallbackManager.onFacebookGetFriendListCpl = del;
        SelvaNexManager.KNFacebookGetFriendList(item);
    }

    #endregion

    #region facebook app invite

    public static void KNFacebookAppInvite(KNFacebookAppInviteItem fbAppInviteItem, onFacebookAppInviteComplete del)
    {
        SelvaNexCallbackManager.onFacebookAppInviteCpl = del;
        SelvaNexManager.KNFacebookAppInvite(fbAppInviteItem);
    }

    public static void KNFacebookShare(KNFacebookShareItem fbShareItem, onFacebookShareComplete del)
    {
        SelvaNexCallbackManager.onFBShareCpl = del;
        SelvaNexManager.KNFacebookShare(fbShareItem);
    }


    #endregion

    #region Google Game Service

    public static void KNGoogleGameServiceSignIn(onGoogleGameServiceSignInComplete del)
    {
        SelvaNexCallbackManager.onGoogleGameServiceSignInCpl = del;
        SelvaNexManager.KNGoogleGameServiceSignIn();
    }

    /// <summary>
    /// No delegate is kept for sign-out, so no completion is reported back to the game.
    /// </summary>
    public static void KNGoogleGameServiceSignOut()
    {
        SelvaNexManager.KNGoogleGameServiceSignOut();
    }

    public static void KNGoogleGameServiceAchievementUnlock(string achievemen_id)
    {
        SelvaNexManager.KNGoogleGameServiceAchievementUnlock(achievemen_id);
    }

    /// <summary>
    /// step is passed through as given; no range is checked on this side.
    /// </summary>
    public static void KNGoogleGameServiceAchievementIncrement(string increment_id, int step)
    {
        SelvaNexManager.KNGoogleGameServiceAchievementIncrement(increment_id, step);
    }

    public static void KNGoogleGameServiceAchievementDisplay()
    {
        SelvaNexManager.KNGoogleGameServiceAchievementDisplay();
    }
    #endregion
    public static bool KNIsAmazonMarket()
    {
        // These market and session queries return the native layer's answer directly, with no
        // delegate involved.
        return SelvaNexManager.KNIsAmazonMarket();
    }

    public static bool KNIsGooglePlayMarket()
    {
        return SelvaNexManager.KNIsGooglePlayMarket();
    }

    public static bool IsGooglePlusLogined()
    {
        return SelvaNexManager.KNIsGooglePlusLogined();
    }

    public static void KNBindOtherPlatform()
    {
        SelvaNexManager.KNBindOtherPlatform();
    }

    /// <summary>
    /// KNBindOtherPlatform starts the bind with no handler; this variant makes its own native call
    /// and also stores onBindOtherPlatformCpl.
    /// </summary>
    public static void KNBindOtherPlatformDel(onBindOtherPlatformComplete del)
    {
        SelvaNexManager.KNBindOtherPlatformDel();
        SelvaNexCallbackManager.onBindOtherPlatformCpl = del;
    }

    public static bool KNIsSessionValid()
    {
        return SelvaNexManager.KNIsSessionValid();
    }

    public static bool KNIsFacebookLogined()
    {
        return SelvaNexManager.KNIsFacebookLogined();
    }
}

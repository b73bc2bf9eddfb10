/*
 * Exposes a static C# API that forwards each game request to a Java manager class through Unity's
 * Android bridge. Most methods pack their arguments into a LitJson object, look up the current
 * Unity activity, and post a runnable to the Android UI thread that calls one static Java method
 * with the JSON text. Those calls return at once with no result, so any outcome has to come back
 * to Unity by some other path. The bool-returning queries differ: they call into Java directly on
 * the calling thread and return its answer. No state is kept between calls, and every call
 * resolves the activity and Java class again.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

/// <summary>
/// Every member is static, so callers use the class name directly and need no instance or scene
/// object, even though it derives from MonoBehaviour.
/// </summary>
public class SelvaNexManager : MonoBehaviour
{
	/// <summary>
	/// Builds one JSON object from the region, server type and app credentials, then hands its text
	/// to the Java init method on the UI thread. Region and server type are ints compared against
	/// the SelvaNexRegion and SelvaNexServerType enums, so callers pass the enum cast to int.
	/// </summary>
	public static void KNInit(int region, int serverType, string appId, string appKey)
	{
		// Turns on Unity's JNI debug logging for the rest of the session, so every later bridge
		// call in this class is logged too.
		AndroidJNIHelper.debug = true;
		JsonData initJson = new JsonData();
		// The region codes sent are not always the enum names. For example, SelvaNexRegion.TW
		// sends "tc" and SelvaNexRegion.KO sends "kr", while US, CN and JP send "us", "cn" and
		// "jp".
		switch (region)
		{
		case (int)SelvaNexRegion.US:
			initJson ["region"] = "us";
			break;
		case (int)SelvaNexRegion.CN:
			initJson ["region"] = "cn";
			break;
		case (int)SelvaNexRegion.TW:
			initJson ["region"] = "tc";
			break;
		case (int)SelvaNexRegion.JP:
			initJson ["region"] = "jp";
			break;
		case (int)SelvaNexRegion.KO:
			initJson ["region"] = "kr";
			break;
		// An int that matches no listed region adds no "region" key at all, so the Java side
		// receives a payload without one.
		default:
			break;
		}
		switch (serverType)
		{
		// SandBox maps to "sandbox", Production to "production" and Development to "development".
		// Any other value leaves "servertype" out of the payload.
		case (int)SelvaNexServerType.SandBox:
			initJson ["servertype"] = "sandbox";
			break;
		case (int)SelvaNexServerType.Production:
			initJson ["servertype"] = "production";
			break;
		case (int)SelvaNexServerType.Development:
			initJson ["servertype"] = "development";
			break;
		default:
			break;
		}
		// The app id and key are written on every call, whatever the region and server type
		// resolved to.
		initJson ["appid"] = appId;
		initJson ["appkey"] = appKey;
		
		// Unity's UnityPlayer class holds the running Android activity in its static
		// currentActivity field. This pattern recurs in every method below, because runOnUiThread,
		// and a few direct calls, need that activity.
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		// The lambda captures initJson and runs later on the Android UI thread. The JSON is fully
		// built before this line, so the Java side sees the finished payload. Changing initJson
		// after this point would race with that serialization.
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass ("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			// ToJson runs inside the runnable, so the string is produced on the UI thread just
			// before the static Java call receives it.
			unityClassFunction.CallStatic ("kick9_unity3d_init_method", initJson.ToJson ());
		}));
	}
	
	/// <summary>
	/// Starts login on the Java side. Nothing is serialized or sent with the call, and no login
	/// result comes back through this void method.
	/// </summary>
	public static void KNLogin(int nFlag)
	{
		Debug.Log ("wakaka KNLogin()");
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_login_method");
		}));
	}
	
	public static void KNLogout ()
	{
	}
	
	/// <summary>
	/// Maps a SelvaNexPage value, passed as an int, to a "page" string and opens that view through
	/// the shared dashboard Java method. For example, PublicProfile is sent as "userprofile" rather
	/// than its enum name.
	/// </summary>
	public static void KNEnterPlatformCenter (int type)
	{
		JsonData json = new JsonData ();
		// There is no default branch. A type matching none of the three cases sends a JSON object
		// that has no "page" key.
		switch (type) {
		case (int)SelvaNexPage.PublicProfile:
			json ["page"] = "userprofile";
			break;
		case (int)SelvaNexPage.ForumCenter:
			json ["page"] = "forumcenter";
			break;
		case (int)SelvaNexPage.GameCenter:
			json ["page"] = "gamecenter";
			break;
		}
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_dashboard_method", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Uses the same dashboard Java method as KNEnterPlatformCenter. Only the fixed "page" value
	/// "cschat" selects the view.
	/// </summary>
	public static void KNShowCustomerServiceView ()
	{
		JsonData json = new JsonData ();
		json ["page"] = "cschat";
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_dashboard_method", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Opens another dashboard page through the same Java method, selected by "page" = "feedback".
	/// </summary>
	public static void KNShowFeedbackView ()
	{
		JsonData json = new JsonData ();
		json ["page"] = "feedback";
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_dashboard_method", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Opens another dashboard page through the same Java method, selected by "page" =
	/// "systemmessage".
	/// </summary>
	public static void KNShowSystemMessageView ()
	{
		JsonData json = new JsonData ();
		json ["page"] = "systemmessage";
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_dashboard_method", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Shows the dashboard button through its own dedicated Java method, with no arguments.
	/// KNHideMenuButton is its counterpart.
	/// </summary>
	public static void KNShowMenuButton ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_show_dashboard_button_method");
		}));
	}
	
	/// <summary>
	/// Hides the dashboard button that KNShowMenuButton shows, using a separate Java method.
	/// </summary>
	public static void KNHideMenuButton ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_hide_dashboard_button_method");
		}));
	}
	
	/// <summary>
	/// Asks the Java side for the balance. The method is void and the call is posted
	/// asynchronously, so the balance cannot be returned here.
	/// </summary>
	public static void KNGetBalance ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_get_balance_method");
		}));
	}
	
	/// <summary>
	/// Sends one purchase request. The caller's orderSerial is sent under the key "thirdbillingid",
	/// so the Java side must read it by that name.
	/// </summary>
	public static void KNPurchaseItem (string orderSerial, string productId, string productName, double unitPrice, int productQuantity, string payDescription)
	{
		JsonData json = new JsonData ();
		json ["thirdbillingid"] = orderSerial;
		json ["productid"] = productId;
		json ["productname"] = productName;
		// LitJson stores the double and int as JSON numbers, not strings. For example, a price of
		// 0.99 and a quantity of 3 serialize as 0.99 and 3.
		json ["unitprice"] = unitPrice;
		json ["quantity"] = productQuantity;
		json ["description"] = payDescription;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_transaction_purchase_item_method", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Requests one user's data by id. The id is sent under the key "userid".
	/// </summary>
	public static void KNGetUser (string userId)
	{
		JsonData json = new JsonData ();
		json ["userid"] = userId;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_get_user_method", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Sends a list of ids for lookup. Unlike most methods here, it calls a method on the activity
	/// object itself and does not post to the UI thread.
	/// </summary>
	public static void KNFindKick9IdsFromFacebookIds (KNKick9IDsFromFacebookIDsItem item)
	{
		JsonData json = new JsonData ();
		
		// When Ids is null the "ids" key is omitted and the object is serialized with no entries.
		if (item.Ids != null)
		{
			json ["ids"] = item.Ids;
		}
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		// This runs synchronously on the calling thread as an instance call on the activity, so
		// the activity class itself must define this method name.
		unityActivity.Call ("kick9_unity3d_find_kick9Ids_from_facebookIds_method", json.ToJson ());
	}
	
	/// <summary>
	/// Also queries the activity instance directly and synchronously, and returns the Java bool
	/// unchanged.
	/// </summary>
	public static bool KNIsGooglePlusLogined ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		return unityActivity.Call<bool> ("kick9_unity3d_is_googleplus_logined");
	}
	
	/// <summary>
	/// Reports role and server details in one JSON object. Every field is sent as a string,
	/// including the level, so a level of 12 arrives as "12".
	/// </summary>
	public static void KNSubmitGameInfo (string gameRoleId, string gameRoleName, string gameRoleLevel, string gameServerId, string gameServerName)
	{
		Debug.Log ("wakaka SelvaNexManager.KNSubmitGameInfo()");
		
		JsonData json = new JsonData ();
		json ["gameRoleId"] = gameRoleId;
		json ["gameRoleName"] = gameRoleName;
		json ["gameRoleLevel"] = gameRoleLevel;
		json ["gameServerId"] = gameServerId;
		json ["gameServerName"] = gameServerName;
		
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_get_game_info", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Asks the Java side for the current user. It takes no payload, and any result must come back
	/// by another route.
	/// </summary>
	public static void KNGetCurrentUser ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_get_current_user_method");
		}));
	}
	
	/// <summary>
	/// Starts a store recharge. The order serial goes under "orderid" here, not "thirdbillingid" as
	/// in KNPurchaseItem, because each key must match what its own Java method reads.
	/// </summary>
	public static void KNDirectRecharge (String orderSerial, String iabProductId)
	{
		JsonData json = new JsonData ();
		json ["orderid"] = orderSerial;
		json ["productid"] = iabProductId;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_direct_charge_method", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Starts binding a Facebook account. KNBindFacebookCallback calls a separate Java method of
	/// its own.
	/// </summary>
	public static void KNBindFacebook ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_facebook_bind_method");
		}));
	}
	
	/// <summary>
	/// Calls the separate Facebook bind callback Java method, with no arguments.
	/// </summary>
	public static void KNBindFacebookCallback ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_facebook_bind_callback_method");
		}));
	}
	
	/// <summary>
	/// Starts binding a Twitter account. It is paired with KNBindTwitterCallback, which calls a
	/// separate Java method.
	/// </summary>
	public static void  KNBindTwitter ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_twitter_bind_method");
		}));
	}
	
	/// <summary>
	/// Calls the separate Twitter bind callback Java method, with no arguments.
	/// </summary>
	public static void KNBindTwitterCallback ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_twitter_bind_callback_method");
		}));
	}
	
	/// <summary>
	/// Starts binding a Google+ account. It is paired with KNBindGooglePlusCallback, which calls a
	/// separate Java method.
	/// </summary>
	public static void  KNBindGooglePlus ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_googleplus_bind_method");
		}));
	}
	
	/// <summary>
	/// Calls the separate Google+ bind callback Java method, with no arguments.
	/// </summary>
	public static void KNBindGooglePlusCallback ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_googleplus_bind_callback_method");
		}));
	}
	
	/// <summary>
	/// Copies the item's fields into JSON at call time, so changing the item afterwards does not
	/// change the notification already sent. Interval and NotifyId are assigned as whatever types
	/// the item exposes, and LitJson serializes them to match.
	/// </summary>
	public static void KNSetLocalNotification (SelvaNexLocalNotificationItem item)
	{
		JsonData json = new JsonData ();
		json ["title"] = item.Title;
		json ["message"] = item.Message;
		json ["barmessage"] = item.BarMessage;
		json ["notifyid"] = item.NotifyId;
		json ["interval"] = item.Interval;
		json ["callbackparams"] = item.CallbackParams;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_local_notification_method", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Cancels local notifications through a separate Java method. It passes an empty string
	/// instead of a JSON payload.
	/// </summary>
	public static void KNCancelAllLocalNotification ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_local_notification_cancel_method", string.Empty);
		}));
	}
	
	/// <summary>
	/// Converts the position enum to a string for the ad view Java method. Top sends "top", Center
	/// sends "center" and Bottom sends "bottom".
	/// </summary>
	public static void KNShowXPromotion (SelvaNexXPromotionPosition position)
	{
		int index = (int)position;
		JsonData json = new JsonData ();
		
		// The chain compares int values, and nothing handles the remaining case. A position
		// outside the three listed values sends JSON with no "position" key.
		if (index == (int)SelvaNexXPromotionPosition.SelvaNexXPromotionPositionTop) {
			json ["position"] = "top";
		} else if (index == (int)SelvaNexXPromotionPosition.SelvaNexXPromotionPositionCenter) {
			json ["position"] = "center";
		} else if (index == (int)SelvaNexXPromotionPosition.SelvaNexXPromotionPositionBottom) {
			json ["position"] = "bottom";
		}
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_show_adview_method", json.ToJson ());
		}));
	}
	
	public static void KNHideXPromotion()
	{
	}
	
	
	/// <summary>
	/// Sends an invite request. The item's Objectid is sent under the key "object_id" and the
	/// recipient under "to".
	/// </summary>
	public static void KNFacebookFriendInvite (KNFacebookFriendInviteItem fbFriendInviteItem)
	{
		JsonData json = new JsonData ();
		json ["title"] = fbFriendInviteItem.Title;
		json ["message"] = fbFriendInviteItem.Message;
		json ["to"] = fbFriendInviteItem.To;
		json ["object_id"] = fbFriendInviteItem.Objectid;
		json ["data"] = fbFriendInviteItem.Data;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_share_facebook_invite_friends", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Requests a page of the friend list. For example, Limit 20 and Offset 40 ask for the third
	/// page of twenty.
	/// </summary>
	public static void KNFacebookGetFriendList (KNFacebookGetFriendListItem item)
	{
		JsonData json = new JsonData ();
		json ["limit"] = item.Limit;
		json ["offset"] = item.Offset;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_facebook_get_friend_list_method", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Fetches the pending request list. It takes no arguments and posts to the UI thread like the
	/// others.
	/// </summary>
	public static void KNFacebookGetRequestList ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_get_facebook_request_method");
		}));
	}
	
	/// <summary>
	/// Sends one request id under the key "requestId", which uses different casing from the
	/// "userid" key in KNGetUser.
	/// </summary>
	public static void KNFacebookGetRequestDetail (string requestId)
	{
		JsonData data = new JsonData ();
		data ["requestId"] = requestId;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_facebook_get_request_detail_method", data.ToJson ());
		}));
	}
	
	/// <summary>
	/// Sends photo paths to the shared public-feed Java method, with the "type" field marking the
	/// payload as photos.
	/// </summary>
	public static void KNFacebookSharePhoto (KNFacebookSharePhotoItem item)
	{
		JsonData paths = new JsonData ();
		// Photos must not be null, because the loop reads items.Count before anything else.
		ArrayList items = item.Photos;
		for (int i = 0; i < items.Count; i++)
		{
			// Calling Add makes paths a JSON array. Each element must be a value LitJson can wrap,
			// such as a string, or Add throws.
			paths.Add (items [i]);
		}
		
		JsonData json = new JsonData ();
		json ["photos"] = paths;
		// The type is sent as the string "2", not as a number, so the Java side must compare it as
		// text.
		json ["type"] = "2"; // 0 - 文本 1 - 链接 2 - 图片 3 - 视频
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_share_facebook_public_feed", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Uses the same public-feed Java method as the photo, video and generic shares. The "type"
	/// value "1" tells the Java side to read the link fields.
	/// </summary>
	public static void KNFacebookShareLink (KNFacebookShareLinkItem item)
	{
		JsonData json = new JsonData ();
		json ["imageUrl"] = item.ImageUrl;
		json ["contentUrl"] = item.ContentUrl;
		json ["contentDescription"] = item.ContentDescription;
		json ["contentTitle"] = item.ContentTitle;
		json ["type"] = "1"; // 0 - 文本 1 - 链接 2 - 图片 3 - 视频
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_share_facebook_public_feed", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Video variant of the shared public-feed call, selected by type "3".
	/// </summary>
	public static void KNFacebookShareVideo (KNFacebookShareVideoItem item)
	{
		JsonData json = new JsonData ();
		json ["contentTitle"] = item.ContentTitle;
		json ["contentDescription"] = item.ContentDescription;
		// The key is spelled "priviewPhoto" and must match the Java side exactly as written.
		json ["priviewPhoto"] = item.PriviewPhoto;
		json ["videoUrl"] = item.VideoUrl;
		json ["type"] = "3"; // 0 - 文本 1 - 链接 2 - 图片 3 - 视频
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_share_facebook_public_feed", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Unlike the JSON methods, this passes five positional arguments. Their order and types, four
	/// ints then a string, must match the Java method's signature for JNI to resolve it.
	/// </summary>
	public static void KNFacebookCreateLikeButton (int left, int top, int width, int height, String url)
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			// The lambda captures the parameter values, so the button uses the values passed in
			// this call even though it is created later on the UI thread.
			unityClassFunction.CallStatic ("kick9_unity3d_facebook_create_like_button_method", left, top, width, height, url);
		}));
	}
	
	/// <summary>
	/// Hides the like button through a separate Java method.
	/// </summary>
	public static void KNFacebookHideLikeButton ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_facebook_hide_like_button_method");
		}));
	}
	
	/// <summary>
	/// Deletes one request. A null or empty id returns before any Java call, so nothing is posted.
	/// </summary>
	public static void KNFacebookDeleteRequest (string requestId)
	{
		if (string.IsNullOrEmpty (requestId)) {
			return;
		}
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			// The id is passed as a raw string argument, not wrapped in JSON.
			unityClassFunction.CallStatic ("kick9_unity3d_facebook_delete_request_method", requestId);
		}));
	}
	
	/// <summary>
	/// Sends an app invite with only the app link and preview image URLs. It targets a different
	/// Java method from the friend invite above.
	/// </summary>
	public static void KNFacebookAppInvite (KNFacebookAppInviteItem fbAppInviteItem) {
		JsonData json = new JsonData ();
		json ["appLinkUrl"] = fbAppInviteItem.AppLinkUrl;
		json ["previewImageUrl"] = fbAppInviteItem.PreviewImageUrl;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_share_facebook_app_invite_friends", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Builds the generic share payload for the shared public-feed Java method. It sets no "type"
	/// key, unlike the photo, link and video variants.
	/// </summary>
	public static void KNFacebookShare (KNFacebookShareItem fbShareItem)
	{
		JsonData json = new JsonData ();
		json ["applicationname"] = fbShareItem.ApplicationName;
		json ["name"] = fbShareItem.Name;
		json ["caption"] = fbShareItem.Caption;
		json ["link"] = fbShareItem.Link;
		json ["picture"] = fbShareItem.Picture;
		json ["source"] = fbShareItem.Source;
		json ["description"] = fbShareItem.Description;
		json ["place"] = fbShareItem.Place;
		// The bool is sent as the string "1" or "0", not as a JSON boolean.
		json ["isforceweb"] = fbShareItem.IsForceWeb ? "1" : "0";
		
		// Paths and Friends are optional. A null value omits its key, rather than sending a JSON
		// null.
		if (fbShareItem.Paths != null)
		{
			json ["paths"] = fbShareItem.Paths;
		}
		if (fbShareItem.Friends != null)
		{
			json ["friends"] = fbShareItem.Friends;
		}
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_share_facebook_public_feed", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Starts the Google game-service sign-in. KNGoogleGameServiceSignOut calls a separate Java
	/// method.
	/// </summary>
	public static void KNGoogleGameServiceSignIn ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_google_game_service_signin");
		}));
	}
	
	/// <summary>
	/// Signs out of the Google game service with no arguments.
	/// </summary>
	public static void KNGoogleGameServiceSignOut ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_google_game_service_signout");
		}));
	}
	
	/// <summary>
	/// Unlocks one achievement, whose id is sent under "achievementid".
	/// </summary>
	public static void KNGoogleGameServiceAchievementUnlock (string id)
	{
		JsonData GoogleGameServiceData = new JsonData ();
		GoogleGameServiceData ["achievementid"] = id;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_unlock_achievement", GoogleGameServiceData.ToJson ());
		}));
	}
	
	/// <summary>
	/// Advances an incremental achievement by step. It uses the key "achievementincrementid", not
	/// the "achievementid" key used for unlocking.
	/// </summary>
	public static void KNGoogleGameServiceAchievementIncrement (string id, int step)
	{
		JsonData json = new JsonData ();
		json ["achievementincrementid"] = id;
		json ["step"] = step;
		
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_increment_achievement", json.ToJson ());
		}));
	}
	
	/// <summary>
	/// Opens the achievement display and passes nothing.
	/// </summary>
	public static void KNGoogleGameServiceAchievementDisplay ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_display_achievement");
		}));
	}
	
	/// <summary>
	/// Synchronous query. It calls the Java static method on the calling thread and returns its
	/// bool directly, without going through runOnUiThread.
	/// </summary>
	public static bool KNIsAmazonMarket ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
		return unityClassFunction.CallStatic<bool> ("kick9_unity3d_is_amazonmarket");
	}
	
	/// <summary>
	/// Same synchronous pattern as KNIsAmazonMarket, calling the Google Play market check.
	/// </summary>
	public static bool KNIsGooglePlayMarket ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
		return unityClassFunction.CallStatic<bool> ("kick9_unity3d_is_googleplaymarket");
	}
	
	/// <summary>
	/// Calls the Java SNS bind-callback method. KNBindOtherPlatform calls a different method that
	/// starts the binding.
	/// </summary>
	public static void KNBindOtherPlatformDel ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_set_sns_bind_callback_method");
		}));
	}
	
	/// <summary>
	/// Starts binding another platform through its own Java method, with no arguments.
	/// </summary>
	public static void KNBindOtherPlatform ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		unityActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
			unityClassFunction.CallStatic ("kick9_unity3d_set_sns_go_bind_method");
		}));
	}
	
	/// <summary>
	/// Synchronously returns the Java side's answer about the session, on the calling thread.
	/// </summary>
	public static bool KNIsSessionValid ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass unityClassFunction = new AndroidJavaClass("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
		return unityClassFunction.CallStatic<bool> ("kick9_unity3d_session_is_valid_method");
	}
	
	/// <summary>
	/// Synchronously returns whether Facebook is logged in. Unlike KNIsGooglePlusLogined, it asks
	/// the static manager class, not the activity instance.
	/// </summary>
	public static bool KNIsFacebookLogined ()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass unityClassFunction = new AndroidJavaClass ("com.BraleRio.NorthernAmerica.NorthernAmericaManager");
		return unityClassFunction.CallStatic<bool> ("kick9_unity3d_facebook_is_logined_method");
	}
}

/*
 * Lets a Unity scene drive the SelvaNex SDK through static methods. Each wrapper method fills a
 * request item and passes it to a SelvaNex call along with one of this class's static callbacks.
 * Most callbacks log the outcome and store a line of text in the shared resultMessage, which OnGUI
 * draws in a box near the bottom of the screen. Some callbacks also reach into game state: a
 * Facebook bind can trigger a reward request, and friend and request lists are handed to
 * NorthernAmericaFacebookManager parsers. A successful login chains straight into Google game
 * service sign-in, and any logout callback quits the application.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Text;

public class SelvaNexSample : MonoBehaviour {
	/// <summary>
	/// Holds only the latest status text: every showResult call overwrites it, so only the most
	/// recent outcome is ever visible on screen.
	/// </summary>
	public static string resultMessage;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//逻辑回调处理
	public static void LoginComplete(SelvaNexError error, SelvaNexUserInfo userInfo) {
		// A null error means success in every callback here; on failure only error.Description is
		// shown and the user info is not read.
		if (error == null) {
			string userId = userInfo.UserId;
			Debug.Log ("unity login callback success " + userId);
			showResult("unity login callback success " + userId);
			// Sign-in runs after every successful login, and its outcome arrives in
			// GoogleGameServiceSignInComplete, which overwrites the login text in resultMessage.
			SelvaNex.KNGoogleGameServiceSignIn(GoogleGameServiceSignInComplete);
		} else {
			showResult("unity logine callback error " + error.Description);
		}
	}
	
	/// <summary>
	/// Completion for rechargeIab; the order id is logged and shown but not stored anywhere.
	/// </summary>
	public static void RechargeComplete (SelvaNexError error, string thirdOrderId)
	{
		if (error == null) {
			Debug.Log ("unity RechargeComplete callback success " + thirdOrderId);			
			showResult("unity RechargeComplete callback success " + thirdOrderId);			
		} else {
			showResult("unity RechargeComplete callback error " + error.Description);
		}
	}

	public static void BindFacebookComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity BindFacebookComplete  success ");
            // The refresh delegate may have no subscribers, and invoking a null delegate would
            // throw NullReferenceException, so it is checked first.
            if (NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFrameUI != null)
            {
                NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFrameUI();
            }

            // The reward request goes out only while _hasbindfacebook is 0; this method does not
            // change that flag, so whatever sets it decides whether a later successful bind asks
            // again.
            if (Game.Instance._hasbindfacebook == 0)
            {
                Debug.Log("Facebook binded and get reward================");
                NetLogic.Instance.GetRewardAfterBindFaceBbookCpl();
            }
		} else {
			// On failure neither the UI refresh nor the reward request happens.
			Debug.Log ("unity BindFacebookComplete  fail " + error.Description );
			showResult("unity BindFacebookComplete callback error " + error.Description); 
		}
	}
	
	/// <summary>
	/// Completion for BindTwitter; success is only logged, and only failure reaches the on-screen
	/// text.
	/// </summary>
	public static void BindTwitterComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity BindTwitterComplete  success ");			
		} else {
			Debug.Log ("unity BindTwitterComplete  fail " + error.Description );
			showResult("unity BindTwitterComplete callback error " + error.Description); 
		}
	}

	/// <summary>
	/// Completion for BindGooglePlus; success is only logged, and only failure reaches the
	/// on-screen text.
	/// </summary>
	public static void BindGooglePlusComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity BindGooglePlusComplete  success ");			
		} else {
			Debug.Log ("unity BindGooglePlusComplete  fail " + error.Description );
			showResult("unity BindGooglePlusComplete callback error " + error.Description); 
		}
	}

	/// <summary>
	/// Completion for BindFacebookCallback; unlike BindFacebookComplete it triggers no UI refresh
	/// or reward.
	/// </summary>
	public static void BindFacebookCallbackComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity BindFacebookCallbackComplete  success ");			
		} else {
			Debug.Log ("unity BindFacebookCallbackComplete  fail " + error.Description );
			showResult("unity BindFacebookCallbackComplete callback error " + error.Description); 
		}
	}
	
	/// <summary>
	/// Completion for BindTwitterCallback; success is only logged.
	/// </summary>
	public static void BindTwitterCallbackComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity BindTwitterCallbackComplete  success ");			
		} else {
			Debug.Log ("unity BindTwitterCallbackComplete  fail " + error.Description );
			showResult("unity BindTwitterCallbackComplete callback error " + error.Description); 
		}
	}
	
	/// <summary>
	/// Completion for BindGooglePlusCallback; success is only logged.
	/// </summary>
	public static void BindGooglePlusCallbackComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity BindGooglePlusCallbackComplete  success ");			
		} else {
			Debug.Log ("unity BindGooglePlusCallbackComplete  fail " + error.Description );
			showResult("unity BindGooglePlusCallbackComplete callback error " + error.Description); 
		}
	}
	


	/// <summary>
	/// Completion for FacebookDeleteRequestByRequestId; the deleted id is not passed back, so the
	/// log cannot say which request was removed.
	/// </summary>
	public static void FacebookDeleteRequestComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity FacebookDeleteRequestComplete  success ");			
		} else {
			Debug.Log ("unity FacebookDeleteRequestComplete  fail " + error.Description );
			showResult("unity FacebookDeleteRequestComplete callback error " + error.Description); 
		}
	}
	
		/// <summary>
		/// Completion for purchaseItem; the transaction id appears only in the on-screen text, not
		/// in the log.
		/// </summary>
		public static void PuechaseItemComplete (SelvaNexError error, string transactionId)
	{
		if (error == null) {
			showResult("unity PuechaseItemComplete callback success " + transactionId);			
		} else {
			showResult("unity PuechaseItemComplete callback error " + error.Description);
		}
	}


	/// <summary>
	/// Passed both to KNLogin as its logout handler and to KNLogout, so a logout from either path
	/// ends the app; Unity ignores Application.Quit inside the editor.
	/// </summary>
	public static void LogoutComplete() {
		Application.Quit ();
	}


	/// <summary>
	/// Completion for getUser; the Facebook-bound flag goes only to the log, and the screen shows
	/// just the user id.
	/// </summary>
	public static void GetUserComplete (SelvaNexError error, SelvaNexUserInfo userInfo)
	{
		if (error == null) {
			Debug.Log ("user id is" + userInfo.UserId);
			Debug.Log ("user isFaceBook" + userInfo.IsFacebookBound);
			showResult("unity GetUserComplete callback success " + userInfo.UserId);			
		} else {
			showResult("unity GetUserComplete callback error " + error.Description);			
		}
	}

	/// <summary>
	/// Completion for getBalance; the balance arrives as a string and is shown unparsed.
	/// </summary>
	public static void GetBalanceComplete (SelvaNexError error, string balance)
	{
		if (error == null) {
			Debug.Log ("user balance is " + balance);
			showResult("unity GetBalanceComplete callback success " + balance);			
		} else {
			showResult("unity GetBalanceComplete callback error " + error.Description);			
		}
	}

	public static void LocalNotificationNotify (JsonData data)
	{
		// LitJson's string indexer throws if the key is absent, and the explicit string cast
		// throws if the value is not a JSON string.
		string callbackParams = (string)data["callbackparams"];
		showResult("unity LocalNotificationNotifye callback success " + callbackParams);
	}

	/// <summary>
	/// Reached only through the sign-in that LoginComplete starts after a successful login.
	/// </summary>
	public static void GoogleGameServiceSignInComplete(SelvaNexError error){
		if (error == null) {
			Debug.Log("google game service sign in success");
			showResult ("unity GoogleGameServiceSignInComplete callback success");
		} else {
			showResult("unity GoogleGameServiceSignInComplete callback error " + error.Description);			
		}
	}

	//方法
	public static void login() {
		// Registers four handlers at once: login result, logout, incoming Facebook invite data and
		// incoming invite gifts; the two setter calls that follow add handlers for customer
		// service and system message counts.
		SelvaNex.KNLogin (0, LoginComplete, LogoutComplete, ReceiveFacebookFriendInviteData, ReceiveFacebookFriendInviteGift);
		SelvaNex.KNSetCustomerServiceMessageDel (ReceiveCustomerServiceMessageComplete);
		SelvaNex.KNSetSystemMessageDel (ReceiveSystemMessageComplete);
	}

	public static void init(){
		// Builds the SDK configuration with app credentials, the US region and the production
		// server, then passes it to KNInit.
		KNInitConfigure configure = new KNInitConfigure ();
		configure.AppId = "YOUR_APP_ID";
		configure.AppKey = "YOUR_APP_KEY";
		configure.Region = SelvaNex_REGION.SelvaNex_REGION_US;
		configure.ServerType = SelvaNex_SERVER_TYPE.SelvaNex_PRODUCTION;
		SelvaNex.KNInit (configure);
	}

	public static void rechargeIab() {
		// Sends a direct recharge with a fixed order serial and product id; the outcome comes back
		// in RechargeComplete.
		SelvaNexRechargeItem rechargeItem = new SelvaNexRechargeItem();
		rechargeItem.OrderSerial = "3493204809342";
		rechargeItem.IabProductId = "android.test.purchased";
		SelvaNex.KNDirectRecharge (rechargeItem, RechargeComplete);
	}

	public static void BindFacebook () {
		// The outcome arrives in BindFacebookComplete, which may also refresh the Facebook UI and
		// request the bind reward.
		SelvaNex.KNBindFacebook (BindFacebookComplete);
	}
	
	public static void BindGooglePlus () {
		SelvaNex.KNBindGooglePlus (BindGooglePlusComplete);
	}

	public static void BindTwitter () {
		SelvaNex.KNBindTwitter (BindTwitterComplete);
	}

	//facebook分享图片
	public static void FacebookSharePhoto () {
		// Shares two image files from fixed device storage paths in one request; the outcome
		// arrives in FacebookSharePhotoComplete.
		ArrayList photos = new ArrayList();
		photos.Add ("/storage/emulated/0/DCIM/b.jpg");
		photos.Add ("/storage/emulated/0/DCIM/a.jpg");
		KNFacebookSharePhotoItem item = new KNFacebookSharePhotoItem ();
		item.Photos = photos;
		SelvaNex.KNFacebookSharePhotos (item, FacebookSharePhotoComplete);
	}
	
//facebook分享链接
	public static void FacebookShareLink () {
		// Builds a link share with title, description, target URL and preview image; the result
		// goes to FacebookShareLinkComplete.
		KNFacebookShareLinkItem item = new KNFacebookShareLinkItem ();
		item.ContentDescription = "balabala";
		item.ContentTitle = "title...";
		item.ContentUrl = "http://www.baidu.com";
		item.ImageUrl = "http://pic.miercn.com/uploads/allimg/150429/40-15042ZU215.jpg";
		SelvaNex.KNFacebookShareLink (item, FacebookShareLinkComplete);
	}	

	//facebook分享视频
	public static void FacebookShareVideo() {
		// Shares a local video with a local preview image; the result goes to
		// FacebookShareVideoComplete.
		KNFacebookShareVideoItem item = new KNFacebookShareVideoItem ();
		item.ContentDescription = "balabala";
		item.ContentTitle = "title...";
		item.PriviewPhoto = "/storage/emulated/0/DCIM/a.jpg";
		item.VideoUrl = "/storage/emulated/0/DCIM/c.mp4";
		SelvaNex.KNFacebookShareVideo (item, FacebookShareVideoComplete);
	}
	//获取facebook请求列表
	public static void FacebookGetRequests() {
		// The list arrives in FacebookGetRequestListComplete, which hands it to
		// NorthernAmericaFacebookManager.ParseFaceBookRequests.
		SelvaNex.KNFacebookGetRequestList (FacebookGetRequestListComplete);
	}

	//拉起facebook绑定后操作
	public static void BindFacebookCallback () {
		// Unlike BindFacebook, completion goes to BindFacebookCallbackComplete, which does no UI
		// refresh or reward.
		SelvaNex.KNBindFacebookCallback (BindFacebookCallbackComplete);
	}
	
	public static void BindTwitterCallback () {
		SelvaNex.KNBindTwitterCallback (BindTwitterCallbackComplete);
	}
	
	public static void BindGooglePlusCallback () {
		SelvaNex.KNBindGooglePlusCallback (BindGooglePlusCallbackComplete);
	}

	public static void submitGameInfo () {
		// Reads the current hero and server, so Hero.MyHero, Game.Instance and
		// Localization.instance must all be set up first or this throws NullReferenceException.
		SelvaNexGameInfoItem item = new SelvaNexGameInfoItem ();
		item.GameRoleId = Hero.MyHero.RoleId.ToString ();
		item.GameRoleName = Hero.MyHero.Name;
		// Numeric role id, level and server id are sent as their ToString text, for example level
		// 35 becomes "35".
		item.GameRoleLevel = Hero.MyHero.Level.ToString();
		item.GameServerId = Game.Instance.GameServerID.ToString ();
		// The server name is the localized text stored under the UIServer.ChooseServer key, not
		// the server id.
		item.GameServerName = Localization.instance.Get (UIServer.ChooseServer);
        Debug.Log("wakaka SelvaNexSample.submitGameInfo()");
        SelvaNex.KNSubmitGameInfo (item);
	}

	public static void purchaseItem() {
		// Builds a billing request with fixed order, product, quantity 10 and unit price 10; the
		// result goes to PuechaseItemComplete.
		SelvaNexBillingItem item = new SelvaNexBillingItem ();
		item.OrderSerial = "09832904234";
		item.ProductId = "2903380"; //产品ID
		item.ProductName = "xuantiejian";
		item.ProductQuantity = 10;
		item.UnitPrice = 10; //单价
		item.PayDescription = "yibaxuantiejian";
		SelvaNex.KNPurchaseItem (item, PuechaseItemComplete);
	}

	public static void getUser() {
		SelvaNex.KNGetCurrentUser (GetUserComplete);
	}

	public static void getBalance() {
		SelvaNex.KNGetBalance (GetBalanceComplete);
	}

	public static void enterUserProfile() {
		SelvaNex.KNEnterUserProfile ();
	}

	public static void enterForum() {
		SelvaNex.KNEnterPlatformCenter (SelvaNexCenterType.SelvaNexCenterForum);
	}

	public static void enterRecharge() {
	}

	public static void Logout() {
		SelvaNex.KNLogout (LogoutComplete);
	}

	//打印消息
	public static void showResult(string message) {
		// Only stores the text; it appears on screen at the next OnGUI call.
		resultMessage = message;
	}

	public static void SetLocalNotification ()
	{
		// NotifyId and Interval are passed through unchanged; LocalNotificationNotify later reads
		// a callbackparams key from the data it receives.
		SelvaNexLocalNotificationItem item = new SelvaNexLocalNotificationItem ();
		item.Title = "title";
		item.Message = "message";
		item.BarMessage = "barMessage";
		item.NotifyId = 999;
		item.Interval = 10;
		item.CallbackParams ="It is a callback";
		SelvaNex.KNSetLocalNotification (item, LocalNotificationNotify);
	}

	public static void CancelAllLocalNotification ()
	{
		SelvaNex.KNCancelAllLocalNotification ();
	}

	public static void ShowCustomerServiceView ()
	{
        SelvaNex.KNShowCustomerServiceView();
	}

	public static void ShowFeedbackView ()
	{
		SelvaNex.KNShowFeedbackView ();
	}

	public static void ShowSystemMessageView ()
	{
		SelvaNex.KNShowSystemMessageView ();
	}

	public static void ShowMenuButton ()
	{
		SelvaNex.KNShowMenuButton ();
	}
	
	public static void HideMenuButton ()
	{
		SelvaNex.KNHideMenuButton ();
	}
	
	public static void ShowXPromotion ()
	{
		SelvaNex.KNShowXPromotion (SelvaNexXPromotionPosition.SelvaNexXPromotionPositionCenter);
	}
	
	public static void HideXPromotion ()
	{
		SelvaNex.KNHideXPromotion ();
	}

	public static void PublicFacebookFeed ()
	{
		// Builds a feed post with no Paths set; PublicFacebookPhotoFeed sends the same item type
		// with Paths filled in.
		KNFacebookShareItem item = new KNFacebookShareItem ();
		item.ApplicationName = "Kick9UnitySample";
		item.Name = "title";
		item.Caption = "subtitle";
		item.Description = "description";
		item.Link = "http://www.baidu.com";
		item.Picture = "http://kick9.com//res/en/img/games/pop_up/nba1.jpg";
		item.Place = "Columbus, OH, United States";
		item.Source = "https://www.youtube.com/watch?v=hklpgPm78gs";
		SelvaNex.KNFacebookShare (item, PublicFacebookFeedComplete);
	}

	public static void InviteFacebookFriends ()
	{
        // Data carries a tag with the invite; incoming invite data is handled by
        // ReceiveFacebookFriendInviteData, registered in login.
        KNFacebookFriendInviteItem item = new KNFacebookFriendInviteItem();
        item.Title = "Invite";
        item.Message = "Come to play Eden";
        item.Data = "FriendsInviteOfHc";
        SelvaNex.KNFacebookFriendInvite(item, InviteFacebookFriendListComplete);
	}

    public static void FacebookAppInviteFriends()
    {
        // App invite with an app link and preview image; the result goes to
        // InviteFacebookAppInviteComplete.
        KNFacebookAppInviteItem item = new KNFacebookAppInviteItem();
        item.AppLinkUrl="https://fb.me/YOUR_APP_LINK_ID";
        item.PreviewImageUrl="https://raw.githubusercontent.com/fbsamples/ios-3.x-howtos/master/Images/iossdk_logo.png";
        SelvaNex.KNFacebookAppInvite(item, InviteFacebookAppInviteComplete);
    }

    public static void SendFacebookGift(string facebookID)
    {
        Debug.Log("Sent facebookID ==========" + facebookID);
        // Reuses the friend-invite call to send a gift: To targets the single given Facebook id,
        // and Objectid plus Data describe the gift.
        KNFacebookFriendInviteItem item = new KNFacebookFriendInviteItem();
        item.Message = "Come to play Eden and get gift";
        item.Objectid = "YOUR_FACEBOOK_OBJECT_ID";
        item.Data = "GiftOfStamina";
        item.To = facebookID;
        item.Title = "Stamina";
        
        // Shares InviteFacebookFriendListComplete with InviteFacebookFriends, so the on-screen
        // text cannot tell a gift from an invite.
        SelvaNex.KNFacebookFriendInvite(item, InviteFacebookFriendListComplete);
    }



    public static void FacebookGetFriends ()
    {
        // Limit and Offset are strings; "20" and "0" ask for the first page of twenty friends.
        KNFacebookGetFriendListItem item = new KNFacebookGetFriendListItem();
        item.Limit = "20";
        item.Offset = "0";
        SelvaNex.KNFacebookGetFriendList(item, FacebookGetFriendListComplete);
	}

    public static void PublicFacebookPhotoFeed()
    {   
        //大括号里面应当是一个数组，因为facebook是通过这个json里面是否存在数组来确认是图片消息还是文本消息的
        KNFacebookShareItem photoFeed = new KNFacebookShareItem();
        photoFeed.ApplicationName = "Kick9UnitySample";
        photoFeed.Name = "title";
        photoFeed.Caption = "subtitle";
        photoFeed.Description = "description";
        photoFeed.Link = "http://www.baidu.com";
        photoFeed.Picture = "http://kick9.com//res/en/img/games/pop_up/nba1.jpg";
        photoFeed.Place = "Columbus, OH, United States";
        photoFeed.IsForceWeb = false;
        
        // Builds {"paths":[{"path":"/sdcard/unity.png"},{"path":"/sdcard/unity1.png"}]} as text,
        // then parses it, because Paths takes a JsonData value.
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        // Each start call must be matched by its end call in reverse order; otherwise LitJson's
        // JsonWriter throws a JsonException.
        writer.WriteObjectStart();
        writer.WritePropertyName("paths");
        writer.WriteArrayStart();

        writer.WriteObjectStart();
        writer.WritePropertyName("path");
        writer.Write("/sdcard/unity.png");
        writer.WriteObjectEnd();

        writer.WriteObjectStart();
        writer.WritePropertyName("path");
        writer.Write("/sdcard/unity1.png");
        writer.WriteObjectEnd();

        writer.WriteArrayEnd();
        writer.WriteObjectEnd();

        // Parsing turns the written text into a JsonData tree whose "paths" entry is an array of
        // two objects.
        JsonData jd = JsonMapper.ToObject(sb.ToString());



        photoFeed.Paths = jd;
       
        SelvaNex.KNFacebookShare (photoFeed, PublicFacebookFeedComplete);
    }

    public static void UnlockGoogleGameServiceAchievement()
    {
        SelvaNex.KNGoogleGameServiceAchievementUnlock("YOUR_ACHIEVEMENT_ID");
    }

    public static void DisplayGoogleGameServiceAchievement()
    {
        SelvaNex.KNGoogleGameServiceAchievementDisplay();
    }

    public static void findKick9IdsFromFacebookIds()  
    {
        // Follows the same write-then-parse steps as PublicFacebookFeed, producing
        // {"ids":[{"id":...},{"id":...}]} for the Ids field.
        KNKick9IDsFromFacebookIDsItem item = new KNKick9IDsFromFacebookIDsItem();

        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("ids");
        writer.WriteArrayStart();

        writer.WriteObjectStart();
        writer.WritePropertyName("id");
        writer.Write("12344376435");
        writer.WriteObjectEnd();

        writer.WriteObjectStart();
        writer.WritePropertyName("id");
        writer.Write("3243453535");
        writer.WriteObjectEnd();

        writer.WriteArrayEnd();
        writer.WriteObjectEnd();

        // The resulting JsonData holds an "ids" array of two objects, each with a string id.
        JsonData jd = JsonMapper.ToObject(sb.ToString());


        item.Ids = jd;

        SelvaNex.KNFindKick9IdsFromFacebookIds(item, GetKick9IdsFromFacebookIds);
    }

    /// <summary>
    /// Receives the lookup result as a raw string and shows it unparsed.
    /// </summary>
    public static void GetKick9IdsFromFacebookIds(string data)
    {
        Debug.Log( "unity FindKickIdsFromFacebookIds callback success " + data);
        showResult("unity FindKickIdsFromFacebookIds callback success " + data);
    }

	void OnGUI() {
		// The box spans the full width less 2 pixels on each side and is 80 high, starting 100
		// pixels above the bottom; on a 1080-pixel screen it covers y 980 to 1060.
		GUI.Box(new Rect(2, Screen.height - 100, Screen.width - 4, 80), resultMessage);
	}
	
	/// <summary>
	/// Receives the system message count registered in login; the count is only displayed.
	/// </summary>
	public static void ReceiveSystemMessageComplete(int count){
		Debug.Log ("unity ReceiveSystemMessageComplete callback success " + count);		
        showResult("unity ReceiveSystemMessageComplete callback success " + count); 
    }
	
	/// <summary>
	/// Receives the customer service message count registered in login.
	/// </summary>
	public static void ReceiveCustomerServiceMessageComplete(int count){
		Debug.Log ("unity ReceiveCustomerServiceMessageComplete callback success " + count);		
		showResult("unity ReceiveCustomerServiceMessageComplete callback success " + count); 
	}

	/// <summary>
	/// Handler registered in login for incoming invite data; the raw string is only logged and
	/// shown.
	/// </summary>
	public static void ReceiveFacebookFriendInviteData(string data){
		Debug.Log ("unity ReceiveFacebookFriendInviteData callback success " + data);		
		showResult("unity ReceiveFacebookFriendInviteData callback success " + data); 
	}

	/// <summary>
	/// Handler registered in login for incoming invite gifts; it receives the gift's object id.
	/// </summary>
	public static void ReceiveFacebookFriendInviteGift(string objectid){
		Debug.Log ("unity ReceiveFacebookFriendInviteGift callback success " + objectid);		
		showResult("unity ReceiveFacebookFriendInviteGift callback success " + objectid); 
	}


	
	/// <summary>
	/// Shared completion for both PublicFacebookFeed and PublicFacebookPhotoFeed.
	/// </summary>
	public static void PublicFacebookFeedComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity PublicFacebookFeedComplete callback success ");			
			showResult("unity PublicFacebookFeedComplete callback success ");
		} else {
			showResult("unity PublicFacebookFeedComplete callback error " + error.Description);
		}
	}

	public static void InviteFacebookFriendListComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity InviteFacebookFriendsComplete callback success ");			
			showResult("unity InviteFacebookFriendsComplete callback success ");
		} else {
			showResult("unity InviteFacebookFriendsComplete callback error " + error.Description);
		}
	}

	public static void FacebookGetFriendListComplete (SelvaNexError error, SelvaNexFacebookGetFriendListInfo friendsInfo)
	{
		if (error == null) {
            Debug.Log ("unity FacebookGetFriendsComplete  success ==" + friendsInfo.Friends);
            // Wraps the returned text under a "friends" key, so a value such as [{...}] becomes
            // {"friends":[{...}]} before parsing.
            friendsInfo.Friends = "{\"friends\":" + friendsInfo.Friends + "}";
            Debug.Log("friendsInfo.Friends ==== " + friendsInfo.Friends);
            // Parsing runs before the UI refresh, so the refresh callback sees the new list.
            NorthernAmericaFacebookManager.ParseFaceBookFriendsListJson(friendsInfo.Friends);
            if (NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFriendsListUI != null)
            {
                NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFriendsListUI();
            }
		} else {
			showResult("unity FacebookGetFriendsComplete  error " + error.Description);			
		}
	}

	/// <summary>
	/// A failure here is only logged and never reaches the on-screen text.
	/// </summary>
	public static void FacebookGetRequestListComplete (SelvaNexError error, JsonData data)
	{
		if (error == null) {
			Debug.Log ("unity FacebookGetRequestListComplete callback success " + data);
            NorthernAmericaFacebookManager.ParseFaceBookRequests(data);

        } else {
			Debug.Log ("unity FacebookGetRequestListComplete  error " + error.Description);	

		}
	}
	
	/// <summary>
	/// Completion for FacebookGetDetailedRequest; the request id goes only to the log.
	/// </summary>
	public static void FacebookGetRequestDetailComplete (SelvaNexError error, SelvaNexFacebookRequestItem item)
	{
		if (error == null) {
			Debug.Log ("unity FacebookGetRequestDetailComplete callback success . item.Id:" + item.Id);				
			showResult("unity FacebookGetRequestDetailComplete  success ");			
		} else {
			showResult("unity FacebookGetRequestDetailComplete  error " + error.Description);			
		}
	}

	/// <summary>
	/// Completion for FacebookAppInviteFriends.
	/// </summary>
	public static void InviteFacebookAppInviteComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity InviteFacebookAppInviteComplete callback success ");			
			showResult("unity InviteFacebookAppInviteComplete callback success ");
		} else {
			Debug.Log ("unity InviteFacebookAppInviteComplete callback error " + error.Description);
			showResult("unity InviteFacebookAppInviteComplete callback error " + error.Description);
		}
	}


	/// <summary>
	/// Completion for FacebookSharePhoto; failure is both logged and shown.
	/// </summary>
	public static void FacebookSharePhotoComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity FacebookSharePhotoComplete callback success ");			
			showResult("unity FacebookSharePhotoComplete callback success ");
		} else {
			Debug.Log ("unity FacebookSharePhotoComplete callback error " + error.Description);
			showResult("unity FacebookSharePhotoComplete callback error " + error.Description);
		}
	}

	/// <summary>
	/// Completion for FacebookShareVideo; failure is both logged and shown.
	/// </summary>
	public static void FacebookShareVideoComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity FacebookShareVideoComplete callback success ");			
			showResult("unity FacebookShareVideoComplete callback success ");
		} else {
			Debug.Log ("unity FacebookShareVideoComplete callback error " + error.Description);
			showResult("unity FacebookShareVideoComplete callback error " + error.Description);
		}
	}

	/// <summary>
	/// Completion for FacebookShareLink; failure is both logged and shown.
	/// </summary>
	public static void FacebookShareLinkComplete (SelvaNexError error)
	{
		if (error == null) {
			Debug.Log ("unity FacebookShareLinkComplete callback success ");			
			showResult("unity FacebookShareLinkComplete callback success ");
		} else {
			Debug.Log ("unity FacebookShareLinkComplete callback error " + error.Description);
			showResult("unity FacebookShareLinkComplete callback error " + error.Description);
		}
	}	

	public static void isAmazonMarket() {
		// Concatenating string.Empty turns the returned value into its text form for the log.
		Debug.Log (SelvaNex.KNIsAmazonMarket () + string.Empty);		
	}

	public static void IsGooglePlusLogined () {
		// Writes the Google Plus login state to the log only; nothing reaches the on-screen text.
		Debug.Log (SelvaNex.IsGooglePlusLogined () + string.Empty);		
	}

	public static void isGooglePlayMarket() {
		// Writes the Google Play market check to the log only.
		Debug.Log (SelvaNex.KNIsGooglePlayMarket () + string.Empty);		
	}
	
	public static void Bind () {
		SelvaNex.KNBindOtherPlatform ();
	}
	
	//绑定回调
	public static void BindDel () {
		// Registers onBind as the handler for binds started through Bind, so it should be called
		// before Bind for the result to be reported.
		SelvaNex.KNBindOtherPlatformDel (onBind);
	}
	
	//绑定回调
	public static void onBind(SelvaNexError error, SelvaNex_BIND_PLATFORM sns){
		// A failure logs both the error code and the description; a success logs the platform
		// enum's name.
		if (error != null) {
			Debug.Log("onBindCallback " + error.Code + "---" + error.Description);
		} else {
			Debug.Log("bind success" + sns.ToString());
		}
	}

	public static void FacebookIsLogined () {
		// Writes the Facebook login state to the log only.
		Debug.Log ("facebookIsLogined:" + SelvaNex.KNIsFacebookLogined());
	}

	public static void SessionIsValid() {
		// Writes whether the SDK session is valid to the log only.
		Debug.Log ("sessionValid:" + SelvaNex.KNIsSessionValid());
	}

	//facebook获取请求详情
	public static void FacebookGetDetailedRequest () {
		string requestId = "YOUR_FACEBOOK_REQUEST_ID";
		// The detail result goes to FacebookGetRequestDetailComplete.
		SelvaNex.KNFacebookGetRequestDetail (requestId, FacebookGetRequestDetailComplete);
	}

	//facebook删除某个请求
	public static void FacebookDeleteRequestByRequestId(string requestIdToDel) {
		// Passes the caller's id straight to the SDK; the result goes to
		// FacebookDeleteRequestComplete.
		string requestId = requestIdToDel;
		SelvaNex.KNFacebookDeleteRequest (requestId, FacebookDeleteRequestComplete);
	}
	
	public static void FacebookCreateLikeButton()
	{
		int x = 100;
		int y = 100;
		int width = 100;
		int height = 100;
		string objUrl = "http://www.baidu.com";
		// Places a like button at position 100,100 with size 100 by 100; FacebookHideLikeButton
		// hides it.
		SelvaNex.KNFacebookCreateLikeButton (x, y, width, height, objUrl);
	}
	
	public static void FacebookHideLikeButton()
	{
		SelvaNex.KNFacebookHideLikeButton ();
	}
}

/*
 * Receives JSON strings from the native SDK layer, parses each with LitJson into an error object
 * or a result, and forwards it to the matching SelvaNexCallbackManager entry. Success handlers
 * pass null as the error and error handlers pass null as the result, so a listener can tell the
 * outcome from the first argument. Game.Instance holds the account and password that the login,
 * password and logout paths fill or clear before SKBonjour.ApplyLogin or Game.Instance.GoLogin
 * runs. PlatAccountPeer events are subscribed in Start, removed in OnDestroy and pumped from
 * Update. On a ReturnSeri event the handler looks up PayConfig and starts a direct recharge with
 * the returned order number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Every error handler reads the same two keys, an integer "code" and a string "message", into
/// SelvaNexError; a missing key or a value of another JSON type makes the LitJson indexer or
/// explicit cast throw before the callback manager is reached.
/// </summary>
public class SKCameraController : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all instances and survives scene loads; set to the hero's role id
    /// as a string when a Payfor event reports code 0 for cmd 40 or 51.
    /// </summary>
    static string s_RolId;
    #region 新SDK回调
    /// <summary>
    /// "userid" and "sessionid" must both be JSON strings. They are stored on Game.Instance first
    /// and ApplyLogin is called last, the same order that OnAcount followed by OnPassword produces.
    /// </summary>
    public void kick9_unity_finish_login_method(string message)
    {
        Debug.Log("onSelvaNexLoginComplete unity android call message"+message);
        JsonData Args = JsonMapper.ToObject(message);
        Game.Instance.Account = (string)Args["userid"];
        Game.Instance.Passwod = (string)Args["sessionid"];
        SKBonjour.ApplyLogin();
    }

    public void kick9_unity_finish_logout_method(string message)
    {
        Debug.Log("onSelvaNexLogoutComplete unity android call message" + message);
        // Only forwards the notice; the stored account and password are not cleared here, unlike
        // in OnLoginOut.
        SelvaNexCallbackManager.onLogoutCpl();
    }

    public void kick9_unity_finish_game_method(string message)
    {
        Debug.Log("onSelvaNexGameComplete unity android call message" + message);
		SelvaNexCallbackManager.onGameCpl();
    }

    public void kick9_unity_get_user_complete_method(string message)
    {
        Debug.Log("onSelvaNexGetUserComplete unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        // All eight keys must be present. The three binding flags must be JSON booleans and the
        // other five must be strings, or the cast throws and onGetUserCpl is never called.
        SelvaNexUserInfo userInfo = new SelvaNexUserInfo();
        userInfo.UserId = (string)Args["uid"];
        userInfo.Nickname = (string)Args["nickname"];
        userInfo.Gender = (string)Args["sex"];
        userInfo.BirthDay = (string)Args["birthday"];
        userInfo.Thumb = (string)Args["thumb"];
        userInfo.IsFacebookBound = (bool)Args["isFacebookBound"];
        userInfo.IsGooglePlusBound = (bool)Args["isGooglePlusBound"];
        userInfo.IsTwitteBound = (bool)Args["isTwitterBound"];
        SelvaNexCallbackManager.onGetUserCpl(null, userInfo);
    }

    public void kick9_unity_get_user_error_method(string message)
    {
        Debug.Log("onSelvaNexGetUserError unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onGetUserCpl(error, null);
    }

    public void kick9_unity_get_balance_complete_method(string message)
    {
        Debug.Log("onSelvaNexGetBalanceComplete unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        
        // ToString is used instead of a string cast, so a number or a string both work:
        // {"balance":120} and {"balance":"120"} each yield "120".
        string balanceValue = Args["balance"].ToString();
        SelvaNexCallbackManager.onGetBalanceCpl(null, balanceValue);
    }
    
    public void kick9_unity_get_balance_error_method(string message)
    {
        Debug.Log("onSelvaNexGetBalanceError unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onGetBalanceCpl(error, null);
    }
        
    public void kick9_unity_direct_charge_complete_method(string message)
    {
        // Success is only logged, so onDirectRechargeCpl is called from this class only with an
        // error.
        Debug.Log("onSelvaNexRechargeComplete unity android call message" + message);
    }
    
    public void kick9_unity_direct_charge_error_method(string message)
    {
        Debug.Log("onSelvaNexRechargeError unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onDirectRechargeCpl(error, null);

    }

	public void kick9_unity_facebook_share_link_complete_method(string message)
	{
		// The success payload is ignored; only the null error is passed on.
		SelvaNexCallbackManager.onFacebookShareLinkCpl(null);
	}
	
	public void kick9_unity_facebook_share_link_error_method(string message)
	{
		Debug.Log("kick9_unity_facebook_share_link_error_method unity android call message" + message);
		JsonData Args = JsonMapper.ToObject(message);
		SelvaNexError error = new SelvaNexError();
		error.Code = (int)Args["code"];
		error.Description = (string)Args["message"];
		SelvaNexCallbackManager.onFacebookShareLinkCpl(error);
	}
	
	public void kick9_unity_facebook_share_video_complete_method(string message)
	{
		SelvaNexCallbackManager.onFacebookShareVideoCpl(null);
	}
	
	public void kick9_unity_facebook_share_video_error_method(string message)
	{
		Debug.Log("kick9_unity_facebook_share_video_error_method unity android call message" + message);
		JsonData Args = JsonMapper.ToObject(message);
		SelvaNexError error = new SelvaNexError();
		error.Code = (int)Args["code"];
		error.Description = (string)Args["message"];
		SelvaNexCallbackManager.onFacebookShareVideoCpl(error);
	}
	
	public void kick9_unity_facebook_share_photo_complete_method(string message)
	{
		SelvaNexCallbackManager.onFacebookSharePhotoCpl(null);
	}
	
	public void kick9_unity_facebook_share_photo_error_method(string message)
	{
		Debug.Log("kick9_unity_facebook_share_photo_error_method unity android call message" + message);
		JsonData Args = JsonMapper.ToObject(message);
		SelvaNexError error = new SelvaNexError();
		error.Code = (int)Args["code"];
		error.Description = (string)Args["message"];
		SelvaNexCallbackManager.onFacebookSharePhotoCpl(error);
	}

	public void kick9_unity_facebook_bind_complete_method(string message)
	{
		Debug.Log("facebook bind success");
		// The message argument is not read on success.
		SelvaNexCallbackManager.onBindFacebookCpl(null);
	}
	
	public void kick9_unity_facebook_bind_error_method(string message)
	{
		Debug.Log("facebook bind fail");
		JsonData Args = JsonMapper.ToObject(message);
		SelvaNexError error = new SelvaNexError();
		error.Code = (int)Args["code"];
		error.Description = (string)Args["message"];
		SelvaNexCallbackManager.onBindFacebookCpl(error);
	}

	public void kick9_unity_facebook_get_friend_list_complete_method(string message)
	{
		Debug.Log("faceboook get friends successs");
		JsonData Args = JsonMapper.ToObject(message);
		SelvaNexFacebookGetFriendListInfo info = new SelvaNexFacebookGetFriendListInfo();
		// offset, total and friends are all read as strings, so a numeric total in the JSON
		// throws. friends stays a raw string rather than a parsed list.
		info.Offset = (string)Args["offset"];
		info.Total = (string)Args["total"];
		info.Friends = (string)Args["friends"];
		Debug.Log("friends:" + info.Friends);
		SelvaNexCallbackManager.onFacebookGetFriendListCpl(null, info);
	}

	public void kick9_unity_facebook_get_friend_list_error_method(string message)
	{
		Debug.Log("facebook get friends fail");
		JsonData Args = JsonMapper.ToObject(message);
		SelvaNexError error = new SelvaNexError();
		error.Code = (int)Args["code"];
		error.Description = (string)Args["message"];
		SelvaNexCallbackManager.onFacebookGetFriendListCpl(error, null);
	}

	public void kick9_unity_get_facebook_request_complete_method(string message)
	{
		Debug.Log("faceboook get requests successs");
		JsonData Args = JsonMapper.ToObject(message);
		// The whole parsed JsonData is handed on, so the listener must read the request list
		// fields itself.
		SelvaNexCallbackManager.onFacebookGetRequestListCpl(null, Args);
	}

	public void kick9_unity_get_facebook_request_error_method(string message)
	{
		Debug.Log("facebook get requests fail");
		JsonData Args = JsonMapper.ToObject(message);
		SelvaNexError error = new SelvaNexError();
		error.Code = (int)Args["code"];
		error.Description = (string)Args["message"];
		SelvaNexCallbackManager.onFacebookGetRequestListCpl(error, null);
	}

	public void kick9_unity_facebook_get_request_detail_complete_method(string message)
	{
		Debug.Log("faceboook get requests successs");
		JsonData Args = JsonMapper.ToObject(message);
		// All eleven fields must be JSON strings. "message" here is a field of the request item,
		// not an error description.
		SelvaNexFacebookRequestItem item = new SelvaNexFacebookRequestItem();
		item.ApplicationId = (string)Args["applicationId"];
		item.ApplicationName = (string)Args["applicationName"];
		item.ApplicationNameSpace = (string)Args["applicationNameSpace"];
		item.CreatedTime = (string)Args["createdTime"];
		item.Data = (string)Args["data"];
		item.FromId = (string)Args["fromId"];
		item.FromName = (string)Args["fromName"];
		item.Id = (string)Args["id"];
		item.Message = (string)Args["message"];
		item.ToId = (string)Args["toId"];
		item.ToName = (string)Args["toName"];
		SelvaNexCallbackManager.onFacebookGetRequestDetailCpl(null, item);
	}

	public void kick9_unity_facebook_get_request_detail_error_method(string message)
	{
		Debug.Log("facebook get requests fail");
		JsonData Args = JsonMapper.ToObject(message);
		SelvaNexError error = new SelvaNexError();
		error.Code = (int)Args["code"];
		error.Description = (string)Args["message"];
		SelvaNexCallbackManager.onFacebookGetRequestDetailCpl(error, null);
	}

	public void kick9_unity_facebook_delete_request_complete_method(string message)
	{
		// The payload is not read; only the null error is forwarded.
		SelvaNexCallbackManager.onFacebookDeleteRequestCpl(null);
	}

	public static void kick9_unity_facebook_delete_request_error_method(string message)
	{
		Debug.Log("facebook delete requests fail");
		JsonData Args = JsonMapper.ToObject(message);
		SelvaNexError error = new SelvaNexError();
		error.Code = (int)Args["code"];
		error.Description = (string)Args["message"];
		SelvaNexCallbackManager.onFacebookDeleteRequestCpl(error);
	}



    /// <summary>
    /// Takes no argument, unlike its error counterpart, and always reports success with a null
    /// error.
    /// </summary>
    public void kick9_unity_googleplus_bind_complete_method()
    {
        Debug.Log("googleplus bind success");
        SelvaNexCallbackManager.onBindGooglePlusCpl(null);
    }

    public void kick9_unity_googleplus_bind_error_method(string message)
    {
        Debug.Log("googleplus bind fail");
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onBindGooglePlusCpl(error);
    }

    public void kick9_unity_twitter_bind_complete_method()
    {
        Debug.Log("twitter bind success");
        SelvaNexCallbackManager.onBindTwitterCpl(null);
    }

    public void kick9_unity_twitter_bind_error_method(string message)
    {
        Debug.Log("twitter bind fail");
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onBindTwitterCpl(error);
    }

    public void kick9_unity_facebook_bind_callback_complete_method()
    {
        Debug.Log("facebook bind callback success");
        // The bind-callback handlers below report through their own *CallbackCpl entries, separate
        // from the bind handlers above.
        SelvaNexCallbackManager.onBindFacebookCallbackCpl(null);
    }

    public void kick9_unity_facebook_bind_callback_error_method(string message)
    {
        Debug.Log("facebook bind callback fail");
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onBindFacebookCallbackCpl(error);
    }

    public void kick9_unity_googleplus_bind_callback_complete_method()
    {
        Debug.Log("googleplus bind success");
        SelvaNexCallbackManager.onBindGooglePlusCallbackCpl(null);
    }

    public void kick9_unity_googleplus_bind_callback_error_method(string message)
    {
        Debug.Log("googleplus bind callback fail");
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onBindGooglePlusCallbackCpl(error);
    }

    public void kick9_unity_twitter_bind_callback_complete_method()
    {
        Debug.Log("twitter bind callback success");
        SelvaNexCallbackManager.onBindTwitterCallbackCpl(null);
    }

    public void kick9_unity_twitter_bind_callback_error_method(string message)
    {
        Debug.Log("twitter bind callback fail");
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onBindTwitterCallbackCpl(error);
    }

    public void kick9_unity_local_notification_complete_method(string message)
	{
        Debug.Log("onSelvaNexLocalNotification unity android call message" + message);
		JsonData Args = JsonMapper.ToObject(message);
        // The full parsed notification object is passed on without being read here.
        SelvaNexCallbackManager.onLocalNotificationNotifyCpl(Args);
    }

    public void kick9_unity_transaction_purchase_item_complete_method(string message)
    {
        Debug.Log("onSelvaNexTransactionPurchaseItem unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        // Only "transactionid" is taken from the payload, and it must be a JSON string.
        string result = (string)Args["transactionid"];
        SelvaNexCallbackManager.onPurchaseItemCpl(null, result);
    }

    public void kick9_unity_transaction_purchase_item_cancel_method(string message)
    {
        // A cancel is only logged, so no onPurchaseItemCpl call is made for it.
        Debug.Log("onSelvaNexTransactionPurchaseItemCancel unity android call message" + message);
    }

    public void kick9_unity_transaction_purchase_item_error_method(string message)
    {
        Debug.Log("onSelvaNexTransactionPurchaseItemError unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onPurchaseItemCpl(error, null);
    }

    public void kick9_unity_on_custom_service_message_method(string message)
    {
        Debug.Log("onSelvaNexCustomServiceMessageCallback unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        // messageCount must be a JSON integer; a fractional value fails the int cast.
        int messageCount = (int)Args["messageCount"];
        SelvaNexCallbackManager.onReceiveCSMessageCpl(messageCount);
    }

    public void kick9_unity_on_system_message_method(string message)
    {
        Debug.Log("onSelvaNexSystemMessageCallback unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        int messageCount = (int)Args["messageCount"];
        SelvaNexCallbackManager.onReceiveSystemMessageCpl(messageCount);
    }

    public void kick9_unity_facebook_friend_invite_complete_method(string message)
    {
        Debug.Log("onFacebookFriendInviteComplete unity android call message");
        SelvaNexCallbackManager.onFBFriendInviteCpl(null);
    }

    public void kick9_unity_facebook_friend_invite_error_method(string message)
    {
        Debug.Log("onFacebookFriendInviteComplete unity android call message " + message);
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onFBFriendInviteCpl(error);
    }

    public void kick9_unity_facebook_app_invite_complete_method(string message)
    {
        Debug.Log("onFacebookAppInviteComplete unity android call message");
        SelvaNexCallbackManager.onFacebookAppInviteCpl(null);
    }

    public void kick9_unity_facebook_app_invite_error_method(string message)
    {
        Debug.Log("onFacebookAppInviteComplete unity android call message " + message);
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onFacebookAppInviteCpl(error);
    }

    public void kick9_unity_facebook_share_complete_method(string message)
    {
        Debug.Log("onFacebookShareComplete unity android call message");
        SelvaNexCallbackManager.onFBShareCpl(null);
    }

    public void kick9_unity_facebook_share_error_method(string message)
    {
        Debug.Log("onFacebookShareComplete unity android call message " + message);
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onFBShareCpl(error);
    }
    public void kick9_unity_facebook_friend_invite_data_method(string message)
    {
        Debug.Log("onFacebookFriendInviteDataComplete unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        // The "data" value must be a JSON string and is passed on unparsed.
        string requestData = (string)Args["data"];
        SelvaNexCallbackManager.onFacebookFriendInviteDataCpl(requestData);
    }

    public void kick9_unity_facebook_friend_invite_gift_method(string message)
    {
        Debug.Log("onFacebookFriendInviteGiftComplete unity android call message" + message);
        JsonData Args = JsonMapper.ToObject(message);
        string objectID = (string)Args["objectid"];
        SelvaNexCallbackManager.onFacebookFriendInviteGiftCpl(objectID);
    }
    
    public void kick9_unity_google_game_service_signin_success_method(string message)
    {
        Debug.Log("onGoogleGameServiceSignin success unity android call");
        SelvaNexCallbackManager.onGoogleGameServiceSignInCpl(null);
    }

    public void kick9_unity_google_game_service_signin_error_method(string message)
    {
        Debug.Log("onGoogleGameServiceSigninComplete error unity android call");
        // The incoming text is discarded and replaced with a fixed literal. LitJson accepts its
        // single quotes, so the error always carries code -1 and "sign in error", whatever the
        // native side sent.
        message = "{'code' : -1, 'message' : 'sign in error'}";
        JsonData Args = JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)Args["code"];
        error.Description = (string)Args["message"];
        SelvaNexCallbackManager.onGoogleGameServiceSignInCpl(error);
    }

	public void kick9_unity_find_kick9id_from_facebookid_complete_method(string message)
	{
		Debug.Log("onGetKickIdsFromFacebookIdsComplete unity android call message " + message);
		// The payload is only logged; listeners receive just the literal "success" here and
		// "failure" in the error handler.
		SelvaNexCallbackManager.onGetK9idsFromfbCpl("success");
	}
	
	public void kick9_unity_find_kick9id_from_facebookid_error_method(string message)
	{
		Debug.Log("onGetKickIdsFromFacebookIdsComplete unity android call message " + message);
		SelvaNexCallbackManager.onGetK9idsFromfbCpl("failure");
	}

    #endregion

	// Use this for initialization
	void Start ()
    {
        // The handler is held by the event on the PlatAccountPeer instance. Without the removal in
        // OnDestroy, that event would keep a reference to this component after it is destroyed.
        PlatAccountPeer.Instance.onAccountPeereEvent += OnAccountPeerEventHandler;
	}
	
    void OnDestroy()
    {
        PlatAccountPeer.Instance.onAccountPeereEvent -= OnAccountPeerEventHandler;
    }

	// Update is called once per frame
	void Update () 
    {
        // Runs every frame while the component is enabled. This is the only place in the class
        // that calls the peer's per-frame update, so it pauses when the component is disabled.
        PlatAccountPeer.Instance.UpdatePlatAccountPeer_Event();
	}
    //Account:
    void OnAcount(string uid)
    {
        // Sets only the account. A later OnPassword call sets the password and calls ApplyLogin,
        // so this must run first or ApplyLogin sees whatever Account held before.
        Game.Instance.Account = uid;
    }

    void OnPassword(string password)
    {
        Game.Instance.Passwod = password;
        // Account is not touched here, so the value set by OnAcount or the login callback is the
        // one in place when ApplyLogin runs.
        SKBonjour.ApplyLogin();
    }
    void OnPayResultOrder(string order)
    {
        szOrder = order;
    }
    void OnPayResultProduct(string productId)
    {
        foreach (KeyValuePair<int, PayConfig> kvp in PayConfig.dic)
        {
            if (productId == kvp.Value.APPID)
            {
            }
        }
    }

	string szOrder;//b9订单
	void OnLoginOut(string param)
	{
		// Both credentials are cleared. GoLogin is skipped when the loaded level is already
		// RealLogin, so the login scene is not entered a second time.
		Game.Instance.Passwod = string.Empty;
        Game.Instance.Account = string.Empty;
        if (Application.loadedLevelName != LevelState.RealLogin)
        {
            Game.Instance.GoLogin(false);
        }
	}

    /// <summary>
    /// Invoked by its name string from the ReturnSeri branch, so renaming it silently stops that
    /// delayed call. The null check covers the case where no delegate is assigned.
    /// </summary>
    void OnShaLou()
    {
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
    }

    public void OnAccountPeerEventHandler(AccountPeer_EventArgs args)
    {
        // Only the Payfor and ReturnSeri types are handled; any other type falls through with no
        // effect.
        switch (args.Type)
        {
            case AccountPeer_TYPES.AccontPeer_TYPE_Payfor:
                // IsPay is reset before args is inspected, so it is false even when args is null.
                PaymentManager.IsPay = false;
                if (args.args != null)
                {
                    // The args array holds boxed values, and unboxing needs exact types: slot 0 a
                    // short and slot 1 a byte. A boxed int in either slot throws
                    // InvalidCastException.
                    short ncode = (short)args.args[0];
                    byte cmd = (byte)args.args[1];
                    // cmd 40 and 51 are handled the same way. Code 0 records the role id. Any
                    // other code queues UI_ONFONTEFFECT with "buyApperror", null and true. Other
                    // cmd values only reach the disconnect.
                    if (cmd == 40)
                    {
                        if (ncode == 0)
                        {
                            s_RolId = Hero.MyHero.RoleId.ToString();
                        }
						else
						{
							object[] param = new object[3];
							param[0] = "buyApperror";
							param[1] = null;
							param[2] = true;
							Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
						}
                    }
                    else if (cmd == 51)
                    {
                        if (ncode == 0)
                        {
                            s_RolId = Hero.MyHero.RoleId.ToString();
                        }
                        else
                        {
                            object[] param = new object[3];
                            param[0] = "buyApperror";
                            param[1] = null;
                            param[2] = true;
                            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, param);
                        }
                    }
                }
                // Runs whether or not args was null, after the reply has been handled.
                PlatAccountPeer.Instance.DisconnectAll();
                break;
            case AccountPeer_TYPES.AccoutPeer_TYPE_ReturnSeri:
                PaymentManager.IsPay = false;
                // Scheduled before any of the early returns below, so OnShaLou still fires one
                // second later when the handler exits early.
                Invoke("OnShaLou", 1.0f);
                if (args.args != null)
                {
                    // The expected layout is slot 0 a short result, slot 1 a byte cmd, slot 2 an
                    // int PayConfig id and slot 3 the order-number string. Each unbox must match
                    // exactly.
                    short nret = (short)args.args[0];
                    byte cmd = (byte)args.args[1];
                    int payid = (int)args.args[2];
                    string strNo = (string)args.args[3];
                    Debug.Log("%%%%%%%%%%%  nret :" + nret + "    %%%%%%%%%%%%%%    strNo :" + strNo);
                    // An empty order number stops here unless nret is 9. For example, nret 3 with
                    // "" shows the tip and returns, while nret 9 with "" passes this check and is
                    // stopped later by the nret != 0 test. Both returns skip the DisconnectAll at
                    // the end of the case.
                    if (string.IsNullOrEmpty(strNo) && nret != 9)
                    {
                        MessageBox.Show("tip", "GetStrNoFail", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP);

                        return;
                    }

                    string info = string.Format("###### {0} ###### {1} ###### {2} ###### {3}", nret, cmd, payid, strNo);
                    UTools.__LogInfo(info);
                    PayConfig pi = null;
                    // payid is the key into PayConfig.dic. MoneyCost is divided by 100 as a float,
                    // so a MoneyCost of 500 gives a CouponNum of 5.
                    PayConfig.dic.TryGetValue(payid, out pi);
                    float CouponNum = pi.MoneyCost / 100F;
                    string szDemandTitle = Localization.instance.Get("BuyDimandTitle");
                    string szDemand = Localization.instance.Get("BuyDimandDes");
                    // GemGet and ChannelName are passed to both localized templates as format
                    // arguments 0 and 1.
                    szDemandTitle = string.Format(szDemandTitle, pi.GemGet.ToString(), Game.Instance.ChannelName);
                    szDemand = string.Format(szDemand, pi.GemGet.ToString(), Game.Instance.ChannelName);
                    string szId = pi.APPID;
                    // Only nret 0 goes on to the recharge. With the earlier check, that also
                    // requires a non-empty strNo.
                    if (nret != 0)
                    {
                        return;
                    }
                    // This string, dPayId, eCost and fCostString all go into the log line below.
                    // For example, a CouponNum of 5 gives "50Diamonds".
                    string bCostString = CouponNum * 10 + "Diamonds";
                    string dPayId = pi.NorthernAmericaProductID;
                    int eCost = (int)CouponNum * 10;
                    string fCostString = CouponNum * 10 + "Diamonds";
                    UTools.__LogInfo("NORTHERN_AMERICA_ANDROID PAY ==" + bCostString + "##" + dPayId + "##" + eCost + "##" + fCostString + "##");
                    // The recharge is keyed by the returned order number and the config's
                    // NorthernAmericaProductID, not its APPID.
                    SelvaNexManager.KNDirectRecharge(strNo, dPayId);//strNo 订单
                }

                // Reached only when args was null or after the recharge call has been issued.
                PlatAccountPeer.Instance.DisconnectAll();
                break;
        }
    }
}

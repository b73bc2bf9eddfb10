/*
 * Receives the native platform's replies as method calls that carry a JSON string. Each payload
 * becomes a typed object or a SelvaNexError, and the matching static delegate that SelvaNex stored
 * on SelvaNexCallbackManager is invoked. Success handlers pass null as the error, and error
 * handlers pass null in place of the result, so a delegate checks the error first to tell the
 * outcomes apart. Nothing in this code calls these public methods; the native side reaches them by
 * name, so renaming one stops that reply from arriving. Each handler reads every field before
 * invoking anything, so a malformed or mismatched payload throws and the game's delegate is never
 * called.
 */
using UnityEngine;

/// <summary>
/// SelvaNexAndroidCallback
/// </summary>
public class SelvaNexAndroidCallback : MonoBehaviour
{
    public SelvaNexAndroidCallback()
    {
    }

    #region unity_android
    ///login
    ///json info
    ///result:
    ///  userid
    ///  nickname
    /// sessionid
    public void dranevan_unity_finish_login_method(string message)
    {
        Debug.Log("onSelvaNexLoginComplete unity android call message" + message);
        // LitJson parses the payload, and the explicit casts below need the exact JSON type. A
        // userid sent as a number, or a key that is absent, throws before onLoginCpl runs.
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexUserInfo userInfo = new SelvaNexUserInfo();

        userInfo.UserId = (string)jsonData["userid"];
        userInfo.Nickname = (string)jsonData["nickname"];
        userInfo.SessionId = (string)jsonData["sessionid"];
        // A null first argument marks success; the user info carries only id, nickname and session
        // id, and its other fields stay at their defaults.
        SelvaNexCallbackManager.onLoginCpl(null, userInfo);
    }

    ///logout
    ///json info
    ///result:
    ///  none
    public void dranevan_unity_finish_logout_method(string message)
    {
        Debug.Log("onSelvaNexLogoutComplete unity android call message" + message);
        // The payload is logged but not read, since logout hands the delegate no data.
        SelvaNexCallbackManager.onLogoutCpl();
    }

    ///game
    ///json info
    ///result:
    ///  none
    public void dranevan_unity_finish_game_method(string message)
    {
        Debug.Log("onSelvaNexGameComplete unity android call message" + message);
        // When KNLogin has set this slot, the call lands in KNGameQuit and quits the application.
        SelvaNexCallbackManager.onGameCpl();
    }

    /// get user win
    /// json info
    /// info:
    ///  uid
    ///  nickname
    ///  sex
    ///  birthday
    ///  thumb
    ///  facebook binded
    public void dranevan_unity_get_user_complete_method(string message)
    {
        Debug.Log("onSelvaNexGetUserComplete unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexUserInfo userInfo = new SelvaNexUserInfo();
        // Unlike the login reply, the id comes from the uid key. The three bound flags are cast to
        // bool, so they must arrive as JSON true or false; a quoted "true" or the number 1 throws.
        userInfo.UserId = (string)jsonData["uid"];
        userInfo.Nickname = (string)jsonData["nickname"];
        userInfo.Gender = (string)jsonData["sex"];
        userInfo.BirthDay = (string)jsonData["birthday"];
        userInfo.Thumb = (string)jsonData["thumb"];
        userInfo.IsFacebookBound = (bool)jsonData["isFacebookBound"];
        userInfo.IsGooglePlusBound = (bool)jsonData["isGooglePlusBound"];
        userInfo.IsTwitteBound = (bool)jsonData["isTwitterBound"];
        // Answers whichever of KNGetUser or KNGetCurrentUser set the shared slot last.
        SelvaNexCallbackManager.onGetUserCpl(null, userInfo);
    }

    /// get user fail
    /// json info
    /// info:
    ///  code
    ///  message
    public void dranevan_unity_get_user_error_method(string message)
    {
        Debug.Log("onSelvaNexGetUserError unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        // Every error handler here reads the same shape: an int code and a string message, copied
        // into Code and Description. A code sent as a quoted string such as "404" throws instead
        // of producing an error object.
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onGetUserCpl(error, null);
    }

    /// get balance win
    /// json info
    /// balanc : int
    public void dranevan_unity_get_balance_complete_method(string message)
    {
        Debug.Log("onSelvaNexGetBalanceComplete unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        // ToString accepts any JSON type, so a balance of 120 sent as a number arrives as the
        // string "120"; the delegate gets text, not a number.
        string balance = jsonData["balance"].ToString();
        SelvaNexCallbackManager.onGetBalanceCpl(null, balance);
    }

    /// get balance fail
    /// json info
    /// info:
    /// code:
    public void dranevan_unity_get_balance_error_method(string message)
    {
        Debug.Log("onSelvaNexGetBalanceError unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        // Balance failures pass the error with null for the balance string.
        SelvaNexCallbackManager.onGetBalanceCpl(error, null);
    }

    /// direct charge win
    /// json info
    /// info:
    ///   code
    ///   3rdorderid

    public void dranevan_unity_direct_charge_complete_method(string message)
    {
        Debug.Log("onSelvaNexRechargeComplete unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        // The third-party order id is read with ToString like the balance, so a numeric id such as
        // 98765 is passed on as "98765" in the second argument.
        string balance = jsonData["3rdorderid"].ToString();
        SelvaNexCallbackManager.onDirectRechargeCpl(null, balance);
    }

    /// direct charge fail
    /// json info
    /// info:
    ///    code
    public void dranevan_unity_direct_charge_error_method(string message)
    {
        Debug.Log("onSelvaNexRechargeError unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        // Recharge errors use the same code and message keys; the delegate gets the error and null
        // for the order id.
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onDirectRechargeCpl(error, null);
    }

    /// get users info sucess 
    /// json info
    /// info:
    /// code
    public void dranevan_unity_find_kick9id_from_facebookid_complete_method(string message)
    {
        Debug.Log("onGetKickIdsFromFacebookIdsComplete unity android call message " + message);
        // The payload is not parsed; the delegate only gets the literal "success", with none of
        // the ids the reply may hold.
        SelvaNexCallbackManager.onGetK9idsFromfbCpl("success");
    }

    /// get users info fail
    /// json info
    /// info:
    /// code
    public void dranevan_unity_find_kick9id_from_facebookid_error_method(string message)
    {
        Debug.Log("onGetKickIdsFromFacebookIdsComplete unity android call message " + message);
        // Failure passes the literal "failure", and any code in the payload is dropped.
        SelvaNexCallbackManager.onGetK9idsFromfbCpl("failure");
    }

    /// on share link complete
    /// json info
    public void dranevan_unity_facebook_share_link_complete_method(string message)
    {
        // Success carries no data: the message is neither logged nor read, and null means no
        // error.
        SelvaNexCallbackManager.onFacebookShareLinkCpl(null);
    }

    /// on share link error
    /// json info
    /// info:
    /// code
    /// message
    public void dranevan_unity_facebook_share_link_error_method(string message)
    {
        Debug.Log("dranevan_unity_facebook_share_link_error_method unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        // One delegate receives both outcomes, null for success and an error for failure, so it
        // must treat null as a completed share.
        SelvaNexCallbackManager.onFacebookShareLinkCpl(error);
    }

    /// on share video complete
    /// json info
    public void dranevan_unity_facebook_share_video_complete_method(string message)
    {
        // Mirrors the link share: the payload is ignored and null signals success.
        SelvaNexCallbackManager.onFacebookShareVideoCpl(null);
    }

    /// on share video error
    /// json info
    /// info:
    /// code
    /// message
    public void dranevan_unity_facebook_share_video_error_method(string message)
    {
        Debug.Log("dranevan_unity_facebook_share_video_error_method unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onFacebookShareVideoCpl(error);
    }

    /// on share photo complete
    /// json info
    public void dranevan_unity_facebook_share_photo_complete_method(string message)
    {
        // Same pattern for photos: payload ignored, null error on success.
        SelvaNexCallbackManager.onFacebookSharePhotoCpl(null);
    }

    /// on share photo error
    /// json info
    /// info:
    /// code
    /// message
    public void dranevan_unity_facebook_share_photo_error_method(string message)
    {
        Debug.Log("dranevan_unity_facebook_share_photo_error_method unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onFacebookSharePhotoCpl(error);
    }

    public void dranevan_unity_facebook_bind_complete_method(string message)
    {
        Debug.Log("facebook bind success");
        // Bind success ignores the payload and passes null.
        SelvaNexCallbackManager.onBindFacebookCpl(null);
    }

    public void dranevan_unity_facebook_bind_error_method(string message)
    {
        Debug.Log("facebook bind fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        // Bind failures go to the same slot as bind success, carrying the parsed code and message.
        SelvaNexCallbackManager.onBindFacebookCpl(error);
    }

    public void dranevan_unity_facebook_get_friend_list_complete_method(string message)
    {
        Debug.Log("faceboook get friends successs");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexFacebookGetFriendListInfo friendlistInfo = new SelvaNexFacebookGetFriendListInfo();
        // offset, total and friends are all cast to string, so numeric JSON values throw; a total
        // of 25 has to arrive as "25". The friends value stays one unparsed string for the game to
        // decode.
        friendlistInfo.Offset = (string)jsonData["offset"];
        friendlistInfo.Total = (string)jsonData["total"];
        friendlistInfo.Friends = (string)jsonData["friends"];
        Debug.Log("friends:" + friendlistInfo.Friends);
        SelvaNexCallbackManager.onFacebookGetFriendListCpl(null, friendlistInfo);
    }

    public void dranevan_unity_facebook_get_friend_list_error_method(string message)
    {
        Debug.Log("facebook get friends fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onFacebookGetFriendListCpl(error, null);
    }

    public void dranevan_unity_get_facebook_request_complete_method(string message)
    {
        Debug.Log("faceboook get requests successs");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        // The parsed JsonData is handed over untouched, so callers index it themselves; no field
        // is checked here.
        SelvaNexCallbackManager.onFacebookGetRequestListCpl(null, jsonData);
    }

    public void dranevan_unity_get_facebook_request_error_method(string message)
    {
        Debug.Log("facebook get requests fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onFacebookGetRequestListCpl(error, null);
    }

    public void dranevan_unity_facebook_get_request_detail_complete_method(string message)
    {
        Debug.Log("faceboook get requests successs");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexFacebookRequestItem item = new SelvaNexFacebookRequestItem();
        // All eleven fields are cast to string, so each key must be present and string-typed; a
        // numeric createdTime, for example, throws before the delegate is called.
        item.ApplicationId = (string)jsonData["applicationId"];
        item.ApplicationName = (string)jsonData["applicationName"];
        item.ApplicationNameSpace = (string)jsonData["applicationNameSpace"];
        item.CreatedTime = (string)jsonData["createdTime"];
        item.Data = (string)jsonData["data"];
        item.FromId = (string)jsonData["fromId"];
        item.FromName = (string)jsonData["fromName"];
        item.Id = (string)jsonData["id"];
        item.Message = (string)jsonData["message"];
        item.ToId = (string)jsonData["toId"];
        item.ToName = (string)jsonData["toName"];
        SelvaNexCallbackManager.onFacebookGetRequestDetailCpl(null, item);
    }


    public void dranevan_unity_facebook_get_request_detail_error_method(string message)
    {
        Debug.Log("facebook get requests fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onFacebookGetRequestDetailCpl(error, null);
    }

    public void dranevan_unity_facebook_delete_request_complete_method(string message)
    {
        // Deletion success is signalled by a null error alone, with no payload read.
        SelvaNexCallbackManager.onFacebookDeleteRequestCpl(null);
    }

    public void dranevan_unity_facebook_delete_request_error_method(string message)
    {
        Debug.Log("facebook delete requests fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onFacebookDeleteRequestCpl(error);
    }

    /// <summary>
    /// The Google Plus and Twitter success methods take no argument, so there is no payload to
    /// read; each passes null.
    /// </summary>
    public void dranevan_unity_googleplus_bind_complete_method()
    {
        Debug.Log("googleplus bind success");
        SelvaNexCallbackManager.onBindGooglePlusCpl(null);
    }

    public void dranevan_unity_googleplus_bind_error_method(string message)
    {
        Debug.Log("googleplus bind fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onBindGooglePlusCpl(error);
    }

    public void dranevan_unity_twitter_bind_complete_method()
    {
        Debug.Log("twitter bind success");
        SelvaNexCallbackManager.onBindTwitterCpl(null);
    }

    public void dranevan_unity_twitter_bind_error_method(string message)
    {
        Debug.Log("twitter bind fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onBindTwitterCpl(error);
    }

    public void dranevan_unity_facebook_bind_callback_complete_method()
    {
        Debug.Log("facebook bind callback success");
        // Bind-callback replies go to their own slots, kept apart from the plain bind replies
        // above.
        SelvaNexCallbackManager.onBindFacebookCallbackCpl(null);
    }

    public void dranevan_unity_facebook_bind_callback_error_method(string message)
    {
        Debug.Log("facebook bind callback fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onBindFacebookCallbackCpl(error);
    }

    public void dranevan_unity_googleplus_bind_callback_complete_method()
    {
        Debug.Log("googleplus bind success");
        SelvaNexCallbackManager.onBindGooglePlusCallbackCpl(null);
    }

    public void dranevan_unity_googleplus_bind_callback_error_method(string message)
    {
        Debug.Log("googleplus bind callback fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        // Google Plus bind-callback failures reuse the common code and message parsing.
        SelvaNexCallbackManager.onBindGooglePlusCallbackCpl(error);
    }

    public void dranevan_unity_twitter_bind_callback_complete_method()
    {
        Debug.Log("twitter bind callback success");
        SelvaNexCallbackManager.onBindTwitterCallbackCpl(null);
    }

    public void dranevan_unity_twitter_bind_callback_error_method(string message)
    {
        Debug.Log("twitter bind callback fail");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError error = new SelvaNexError();
        error.Code = (int)jsonData["code"];
        error.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onBindTwitterCallbackCpl(error);
    }

    /// <summary>
    ///local notification complete
    /// </summary>
    /// <param name="message">Message.</param>
    public void dranevan_unity_local_notification_complete_method(string message)
    {
        Debug.Log("onSelvaNexLocalNotification unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        // The notification payload is passed on as raw JsonData for the game to read.
        SelvaNexCallbackManager.onLocalNotificationNotifyCpl(jsonData);
    }

    /// <summary>
    /// transaction purchase item complete.
    /// </summary>
    /// <param name="message">Message.</param>
    public void dranevan_unity_transaction_purchase_item_complete_method(string message)
    {
        Debug.Log("onSelvaNexTransactionPurchaseItem unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        string transactionId = (string)jsonData["transactionid"];
        // transactionid must be a JSON string; it goes to the purchase delegate as the second
        // argument with a null error.
        SelvaNexCallbackManager.onPurchaseItemCpl(null, transactionId);
    }

    public void dranevan_unity_transaction_purchase_item_cancel_method(string message)
    {
        // A cancel is only logged: onPurchaseItemCpl is not called, so the purchase delegate gets
        // no reply for a cancelled purchase.
        Debug.Log("onSelvaNexTransactionPurchaseItemCancel unity android call message" + message);
    }

    public void dranevan_unity_transaction_purchase_item_error_method(string message)
    {
        Debug.Log("onSelvaNexTransactionPurchaseItemError unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError e = new SelvaNexError();
        e.Code = (int)jsonData["code"];
        e.Description = (string)jsonData["message"];
        // Purchase failures pass the error and null for the transaction id.
        SelvaNexCallbackManager.onPurchaseItemCpl(e, null);
    }

    /// <summary>
    /// on custom service message receive
    /// result
    /// messagecount
    /// </summary>
    /// <param name="message">Message.</param>
    public void dranevan_unity_on_custom_service_message_method(string message)
    {
        Debug.Log("onSelvaNexCustomServiceMessageCallback unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        // messageCount must be a JSON integer: 3 works, but "3" or 3.0 throws, and a value beyond
        // int range is parsed as a long and also throws.
        int messageCount = (int)jsonData["messageCount"];
        SelvaNexCallbackManager.onReceiveCSMessageCpl(messageCount);
    }
    /// <summary>
    /// on system message receive
    /// result
    ///  messagecount
    /// </summary>
    /// <param name="message">Message.</param>
    public void dranevan_unity_on_system_message_method(string message)
    {
        Debug.Log("onSelvaNexSystemMessageCallback unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        int messageCount = (int)jsonData["messageCount"];
        // The count goes to the delegate stored by KNSetSystemMessageDel; no request method on the
        // game side precedes it.
        SelvaNexCallbackManager.onReceiveSystemMessageCpl(messageCount);
    }

    /// <summary>
    /// on facebook friends invite complete.
    /// </summary>
    /// <param name="message">Message.</param>
    public void dranevan_unity_facebook_friend_invite_complete_method(string message)
    {
        Debug.Log("onFacebookFriendInviteComplete unity android call message");
        // Invite success carries no data and passes null.
        SelvaNexCallbackManager.onFBFriendInviteCpl(null);
    }
    /// <summary>
    /// on facebook friends invite error.
    /// </summary>
    /// <param name="message">Message.</param>
    public void dranevan_unity_facebook_friend_invite_error_method(string message)
    {
        Debug.Log("onFacebookFriendInviteComplete unity android call message " + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError e = new SelvaNexError();
        e.Code = (int)jsonData["code"];
        e.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onFBFriendInviteCpl(e);
    }

    /// <summary>
    /// on facebook app friends invite complete.
    /// </summary>
    public void dranevan_unity_facebook_app_invite_complete_method(string message)
    {
        Debug.Log("onFacebookAppInviteComplete unity android call message");
        // App-invite success likewise ignores the payload and passes null.
        SelvaNexCallbackManager.onFacebookAppInviteCpl(null);
    }
    /// <summary>
    /// on facebook app friends invite error.
    /// </summary>
    /// <param name="message">Message.</param>
    public void dranevan_unity_facebook_app_invite_error_method(string message)
    {
        Debug.Log("onFacebookAppInviteComplete unity android call message " + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError e = new SelvaNexError();
        e.Code = (int)jsonData["code"];
        e.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onFacebookAppInviteCpl(e);
    }

    /// <summary>
    /// on facebook share complete.
    /// </summary>
    /// <param name="message">Message.</param>
    public void dranevan_unity_facebook_share_complete_method(string message)
    {
        Debug.Log("onFacebookShareComplete unity android call message");
        // Share success passes null to the delegate KNFacebookShare stored.
        SelvaNexCallbackManager.onFBShareCpl(null);
    }
    /// <summary>
    /// on facebook share error.
    /// </summary>
    /// <param name="message">Message.</param>
    public void dranevan_unity_facebook_share_error_method(string message)
    {
        Debug.Log("onFacebookShareComplete unity android call message " + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError e = new SelvaNexError();
        e.Code = (int)jsonData["code"];
        e.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onFBShareCpl(e);
    }

    public void dranevan_unity_facebook_friend_invite_data_method(string message)
    {
        Debug.Log("onFacebookFriendInviteDataComplete unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        // Only the data string is forwarded, to a slot filled by KNLogin rather than by any of the
        // invite methods.
        SelvaNexCallbackManager.onFacebookFriendInviteDataCpl((string)jsonData["data"]);
    }

    public void dranevan_unity_facebook_friend_invite_gift_method(string message)
    {
        Debug.Log("onFacebookFriendInviteGiftComplete unity android call message" + message);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        // The gift reply forwards only objectid, also to a slot that KNLogin fills.
        SelvaNexCallbackManager.onFacebookFriendInviteGiftCpl((string)jsonData["objectid"]);
    }

    /// <summary>
    /// on Google Game Service Signin success.
    /// </summary>
    public void dranevan_unity_google_game_service_signin_success_method(string message)
    {
        Debug.Log("onGoogleGameServiceSignin success unity android call");
        // Sign-in success passes null to the delegate KNGoogleGameServiceSignIn stored.
        SelvaNexCallbackManager.onGoogleGameServiceSignInCpl(null);
    }

    //on Google Game Service Signin error.
    public void dranevan_unity_google_game_service_signin_error_method(string message)
    {
        Debug.Log("onGoogleGameServiceSigninComplete error unity android call");
        // The incoming payload is replaced before parsing, so every sign-in error reaches the
        // delegate as code -1 with this fixed description, whatever the native side sent. The log
        // line above does not print the original message either.
        message = "{'code' : -1, 'message' : 'sign in error'}";
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(message);
        SelvaNexError e = new SelvaNexError();
        e.Code = (int)jsonData["code"];
        e.Description = (string)jsonData["message"];
        SelvaNexCallbackManager.onGoogleGameServiceSignInCpl(e);
    }


    #endregion
}

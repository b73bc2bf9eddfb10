/// <summary>
/// 计费平台回调管理类
/// </summary>
public class SelvaNexCallbackManager
{
    /// <summary>
    /// Every field in this class is public and static, so one slot per kind of result is shared
    /// across the whole program; each holds its type's default until some code assigns it, and a
    /// later assignment with = replaces whatever was stored before.
    /// </summary>
    public static onLoginComplete onLoginCpl;                                            /// 登陆回调
    public static onLogoutComplete onLogoutCpl;                                          /// 登出回调
    public static onDirectRechargeComplete onDirectRechargeCpl;                          /// 直充回调
    public static onGetBalanceComplete onGetBalanceCpl;                                  /// 获取余额回调
    public static onGetUserComplete onGetUserCpl;                                        /// 获取用户回调
    public static onPurchaseItemComplete onPurchaseItemCpl;                              /// 道具消费回调
    public static onReceiveSystemMessageComplete onReceiveSystemMessageCpl;              /// 接受系统消息回调
    public static onReceiveCustomerServiceMessageComplete onReceiveCSMessageCpl;                /// 接受客服消息回调
    /// <summary>
    /// The Facebook invite data, gift and invite fields are separate slots with their own types, so
    /// setting one of them leaves the other two unchanged.
    /// </summary>
    public static onFacebookFriendInviteData onFacebookFriendInviteDataCpl;              /// facebook朋友邀请活动接口数据回调
    public static onFacebookFriendInviteGift onFacebookFriendInviteGiftCpl;              /// facebook朋友邀请活动领取金币回调
    public static onFacebookFriendInviteComplete onFBFriendInviteCpl;                    /// facebook朋友邀请回调
    public static onFacebookShareComplete onFBShareCpl;                                  /// facebook分享回调
    public static onGetKickIdsFromFacebookIdsComplete onGetK9idsFromfbCpl;              /// 根据facebookId换取k9id回调
    public static onBindFacebookComplete onBindFacebookCpl;                              /// 绑定facebook回调
    public static onBindGooglePlusComplete onBindGooglePlusCpl;                          /// 绑定googlePlust
    public static onBindTwitterComplete onBindTwitterCpl;                                /// 绑定推特
    /// <summary>
    /// Kept apart from the Facebook binding field above with its own type, so assigning one leaves
    /// the other as it was; the Google Plus and Twitter pairs follow the same split.
    /// </summary>
    public static onBindFacebookCallbackComplete onBindFacebookCallbackCpl;              /// 绑定facebook回调callback
    public static onBindGooglePlusCallbackComplete onBindGooglePlusCallbackCpl;          /// 绑定googlePlust回调callback
    public static onBindTwitterCallbackComplete onBindTwitterCallbackCpl;                /// 绑定推特回调callback
    public static onFacebookAppInviteComplete onFacebookAppInviteCpl;                    /// facebook应用请求回调
    public static onFacebookGetFriendListComplete onFacebookGetFriendListCpl;            /// facebook获取跟本应用朋友列表回调
    public static onFacebookGetRequestListComplete onFacebookGetRequestListCpl;          /// facebook获取请求列表回调
    public static onFacebookGetRequestDetailComplete onFacebookGetRequestDetailCpl;      /// facebook获取请求详情回调
    public static onFacebookDeleteRequestComplete onFacebookDeleteRequestCpl;            /// facebook删除请求回调
    public static onFacebookShareLinkComplete onFacebookShareLinkCpl;                    /// facebook分享Link回调
    public static onFacebookSharePhotoComplete onFacebookSharePhotoCpl;                  /// facebook分享图片回调
    public static onFacebookShareVideoComplete onFacebookShareVideoCpl;                  /// facebook分享视频回调
    public static onBindOtherPlatformComplete onBindOtherPlatformCpl;                    /// 绑定其它平台回调
    /// <summary>
    /// Nothing in this class clears these fields, so a value stored here stays in place until other
    /// code overwrites it.
    /// </summary>
    public static onGameComplete onGameCpl;                                              /// 游戏接口回调
    public static onLocalNotificationNotify onLocalNotificationNotifyCpl;                                              /// 本地通知回调

	/// <summary>
	/// Google game service sign-in slot; like the fields above it is static and shared, and it
	/// keeps its default value until some code assigns it.
	/// </summary>
	public static onGoogleGameServiceSignInComplete onGoogleGameServiceSignInCpl;
}

/// <summary>
/// A void callback that receives one string, named objectid.
/// </summary>
public delegate void onFacebookFriendInviteGift(string objectid);

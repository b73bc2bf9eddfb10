/// <summary>
/// A void callback taking one SelvaNexError and returning nothing.
/// </summary>
public delegate void onFacebookFriendInviteComplete(SelvaNexError error);

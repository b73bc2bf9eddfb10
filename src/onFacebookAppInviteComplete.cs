/// <summary>
/// A void callback whose only argument is a SelvaNexError.
/// </summary>
public delegate void onFacebookAppInviteComplete(SelvaNexError error);

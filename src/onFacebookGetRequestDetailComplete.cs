/// <summary>
/// A void callback receiving a SelvaNexError and one SelvaNexFacebookRequestItem.
/// </summary>
public delegate void onFacebookGetRequestDetailComplete(SelvaNexError error, SelvaNexFacebookRequestItem item);

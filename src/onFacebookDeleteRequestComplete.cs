/// <summary>
/// A void callback that receives a single SelvaNexError argument.
/// </summary>
public delegate void onFacebookDeleteRequestComplete(SelvaNexError error);

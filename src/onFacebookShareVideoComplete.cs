/// <summary>
/// A void callback whose sole parameter is a SelvaNexError.
/// </summary>
public delegate void onFacebookShareVideoComplete(SelvaNexError error);

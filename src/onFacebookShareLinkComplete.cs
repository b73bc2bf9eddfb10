/// <summary>
/// A void callback that receives only a SelvaNexError.
/// </summary>
public delegate void onFacebookShareLinkComplete(SelvaNexError error);

/// <summary>
/// A void callback with a single SelvaNexError parameter.
/// </summary>
public delegate void onFacebookShareComplete(SelvaNexError error);

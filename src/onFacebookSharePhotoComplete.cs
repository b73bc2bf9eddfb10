/// <summary>
/// A void callback taking just one SelvaNexError argument.
/// </summary>
public delegate void onFacebookSharePhotoComplete(SelvaNexError error);

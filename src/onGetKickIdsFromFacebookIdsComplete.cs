/// <summary>
/// A void callback with one string argument named data and no error parameter.
/// </summary>
public delegate void onGetKickIdsFromFacebookIdsComplete(string data);

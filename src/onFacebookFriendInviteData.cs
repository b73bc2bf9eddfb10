/// <summary>
/// Receives gift data as a string.
/// </summary>
public delegate void onFacebookFriendInviteData(string data); //Gift data

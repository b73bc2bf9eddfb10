// Stand-in for the publisher SDK's KNFacebookFriendInviteItem data class: a Facebook friend invite request; filled and read by the SelvaNex wrappers in src.
public class KNFacebookFriendInviteItem
{
    public string Title;
    public string Message;
    public string To;
    public string Objectid;
    public string Data;
}

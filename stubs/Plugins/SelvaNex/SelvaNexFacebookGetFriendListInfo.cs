// Stand-in for the publisher SDK's SelvaNexFacebookGetFriendListInfo data class: a Facebook friend-list reply (the list kept as JSON text); filled and read by the SelvaNex wrappers in src.
public class SelvaNexFacebookGetFriendListInfo
{
    public string Offset;
    public string Total;
    public string Friends;
}

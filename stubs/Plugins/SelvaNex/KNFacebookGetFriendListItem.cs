// Stand-in for the publisher SDK's KNFacebookGetFriendListItem data class: a Facebook friend-list page request; filled and read by the SelvaNex wrappers in src.
public class KNFacebookGetFriendListItem
{
    public string Limit;
    public string Offset;
}

// Stand-in for the publisher SDK's KNFacebookAppInviteItem data class: a Facebook app invite request; filled and read by the SelvaNex wrappers in src.
public class KNFacebookAppInviteItem
{
    public string AppLinkUrl;
    public string PreviewImageUrl;
}

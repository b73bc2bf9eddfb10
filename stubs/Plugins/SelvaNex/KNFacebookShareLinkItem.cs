// Stand-in for the publisher SDK's KNFacebookShareLinkItem data class: a Facebook link share; filled and read by the SelvaNex wrappers in src.
public class KNFacebookShareLinkItem
{
    public string ImageUrl;
    public string ContentUrl;
    public string ContentDescription;
    public string ContentTitle;
}

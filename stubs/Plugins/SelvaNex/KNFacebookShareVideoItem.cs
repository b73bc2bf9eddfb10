// Stand-in for the publisher SDK's KNFacebookShareVideoItem data class: a Facebook video share; filled and read by the SelvaNex wrappers in src.
public class KNFacebookShareVideoItem
{
    public string ContentTitle;
    public string ContentDescription;
    public string PriviewPhoto;
    public string VideoUrl;
}

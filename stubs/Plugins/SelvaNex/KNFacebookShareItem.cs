// Stand-in for the publisher SDK's KNFacebookShareItem (a Facebook feed post for SelvaNex.KNFacebookShare).
using LitJson;

public class KNFacebookShareItem
{
    public string ApplicationName;
    public string Name;
    public string Caption;
    public string Link;
    public string Picture;
    public string Source;
    public string Description;
    public string Place;
    public bool IsForceWeb;
    public JsonData Paths;
    public JsonData Friends;
}

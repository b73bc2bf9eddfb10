// Stand-in for the publisher SDK's KNKick9IDsFromFacebookIDsItem (the Facebook ids to look up for SelvaNex.KNFindKick9IdsFromFacebookIds).
using LitJson;

public class KNKick9IDsFromFacebookIDsItem
{
    public JsonData Ids;
}

// Stand-in for the publisher SDK's KNFacebookSharePhotoItem data class: a Facebook photo share (photo paths); filled and read by the SelvaNex wrappers in src.
using System.Collections;

public class KNFacebookSharePhotoItem
{
    public ArrayList Photos;
}

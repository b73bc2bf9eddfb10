// Stand-in for the publisher SDK's SelvaNexUserInfo data class: the signed-in user's record; filled and read by the SelvaNex wrappers in src.
public class SelvaNexUserInfo
{
    public string UserId;
    public string Nickname;
    public string SessionId;
    public string Gender;
    public string BirthDay;
    public string Thumb;
    public bool IsFacebookBound;
    public bool IsGooglePlusBound;
    public bool IsTwitteBound;
}

// Stand-in for the publisher SDK's SelvaNexFacebookRequestItem data class: one Facebook app request's details; filled and read by the SelvaNex wrappers in src.
public class SelvaNexFacebookRequestItem
{
    public string ApplicationId;
    public string ApplicationName;
    public string ApplicationNameSpace;
    public string CreatedTime;
    public string Data;
    public string FromId;
    public string FromName;
    public string Id;
    public string Message;
    public string ToId;
    public string ToName;
}

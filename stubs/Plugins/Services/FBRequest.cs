// Stand-in for the Facebook app-request record (its request id), which NorthernAmericaFriendInviteFrame lists for deletion.
public class FBRequest
{
    public string RequestId;
}

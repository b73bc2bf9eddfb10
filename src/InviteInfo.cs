/// <summary>
/// Pairs a leader's ID with a copy ID for one invitation.
/// </summary>
public class InviteInfo
{
    public long  m_nLeaderID;
    public int m_nCopyID;

    public InviteInfo(long nLeaderID,int nCopyID)
    {
        m_nLeaderID = nLeaderID;
        m_nCopyID = nCopyID;
    }
}

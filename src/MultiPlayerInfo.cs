/// <summary>
/// Describes one player in a multiplayer copy. m_szRoleType maps the 1-based m_nRoleType onto
/// ProfessionDefine.proessions, so type 1 reads index 0. m_bIsLeader is true only when
/// CopyManager's nonzero leader ID equals m_nRoleID.
/// </summary>
public class MultiPlayerInfo
{
    public long m_nRoleID;
    public string m_Name = string.Empty;
    public int m_nRoleType = 1;

    public string m_szRoleType
    {
        get
        {
            return ProfessionDefine.proessions[m_nRoleType - 1];
        }
    }
    public int m_nLevel;
    public int m_nSex;
    public bool m_bIsLeader
    {
        get
        {
            if (CopyManager.MyCopyManager.m_nMultiGameLeaderID != 0 && this.m_nRoleID == CopyManager.MyCopyManager.m_nMultiGameLeaderID)
            { 
                return true;
            }
            return false;
        }
    }
    public MultipleStatus m_Status;
}

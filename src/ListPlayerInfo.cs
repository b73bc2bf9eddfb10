/// <summary>
/// One player row of a ranking list, as the top-list replies fill it (GlobalTools.ShowTop_*).
/// </summary>
public class ListPlayerInfo
{
    public long m_nRoleID;
    public int m_RoleType;
    public int m_nParam;
    public int m_nIndex;
    public string m_RoleName;
    public int m_PetUID;
}

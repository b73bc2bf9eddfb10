/// <summary>
/// What a request to enter the game or a copy says about the role and where it goes.
/// </summary>
public class RoleData_N
{
    public long roleId;
    public string Rolename;
    public int type;
    public int sex;
    public int nLevel;
    public int viplevel;
    public int peerlevel;
    public string scene;
    public int nCopyId;
}

// Stand-in for the publisher SDK's SelvaNexGameInfoItem data class: the role and server info submitted to the publisher; filled and read by the SelvaNex wrappers in src.
public class SelvaNexGameInfoItem
{
    public string GameRoleId;
    public string GameRoleName;
    public string GameRoleLevel;
    public string GameServerId;
    public string GameServerName;
}

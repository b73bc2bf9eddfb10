/// <summary>
/// Result kind of a friend or blocked-list request (E_MessageParam_MyGuildType of the reply), read
/// by GlobalTools.FriendOperate and BadGuyOperate.
/// </summary>
public enum E_ApplicationType : byte
{
    E_ApplicationType_AddFriend = 0,
    E_ApplicationType_AddBadguy,
    E_ApplicationType_Friend_OverLimitNum,
    E_ApplicationType_Friend_Redundant,
    E_ApplicationType_Friend_Self,
    E_ApplicationType_Friend_NotOnLine,
}

/// <summary>
/// Keys of the friend and bad-guy operation replies. Those tables also carry E_HeroAttr keys (0 to
/// 6), so these come after them.
/// </summary>
public enum E_MessageParam
{
    E_MessageParam_Flag = 7,
    E_MessageParam_MyGuildType = 8
}

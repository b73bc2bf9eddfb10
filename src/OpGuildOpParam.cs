/// <summary>
/// Guild parameter keys 15 and 16, continuing OpCustomParamCode's 14 and preceding OpGuildCastle's
/// 17.
/// </summary>
public enum OpGuildOpParam
{
    PageCount = 15,
    ZhufuroleID = 16
}

/// <summary>
/// Buff message keys, reusing the STATUS_BUFF_ID and STATUS_COUNT constants.
/// </summary>
public enum PlayerBuff
{
    D_BuffGroupId = Constants.STATUS_BUFF_ID,
    D_BuffLevelID = Constants.STATUS_COUNT
}

/// <summary>
/// Six result codes, 0 to 5, for a request to rob a mine.
/// </summary>
public enum RobMineReturnCode
{
    ROB_SUCCESS = 0,
    START_TO_ROB = 1,
    MINE_NOT_EXIST = 2,
    MINE_IN_FIGHTING = 3,
    STILL_IN_PROTECTING = 4,
    COUNT_NOT_ENOUGH = 5
}

/// <summary>
/// Status keys taken from Constants: the monster id and the killed count.
/// </summary>
public enum HashDefine
{
    MONSTER_ID = Constants.STATUS_MONSTER_ID,
    CONTROL_KILLED_NUM = Constants.STATUS_COUNT
}

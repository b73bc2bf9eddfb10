/// <summary>
/// The actions a limit buff can forbid (BuffLogic.CanDoAction).
/// </summary>
public enum BUFF_LIMIT
{
    BUFF_LIMIT_CANT_MOVE,
    BUFF_LIMIT_CANT_USESKILL,
    BUFF_LIMIT_CANT_USEITEM,
    BUFF_LIMIT_CANT_ATTACK,
}

/// <summary>
/// Buff events BuffManager raises to the other players.
/// </summary>
public static class GameRequest
{
    public const byte OPT_ADD_PLAYER_BUFF = Constants.EV_BUFF;
    public const byte OPT_ADD_MONSTER_BUFF = Constants.EV_MONSTER_BUFF;
}

/// <summary>
/// Net ids from AI_PLAYER_ID up are pets (GlobalTools.DoPhotonEvent tells pets by id >= 20000).
/// </summary>
public static class ConstValues
{
    public const int AI_PLAYER_ID = 20000;
}

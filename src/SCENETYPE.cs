/// <summary>
/// The kind of scene the hero is in; GlobalTools.CheckNeedToSend decides by it which messages go
/// out. The filter is handed the copy type (0 in the town), and the town's requests (matchmaking,
/// wings, rankings, the Raise_GetInformation ones) are those it lets out as SCENETYPE_SINGLE_COPY
/// alone, so that one is 0.
/// </summary>
public enum SCENETYPE
{
    SCENETYPE_SINGLE_COPY,
    SCENETYPE_MAIN,
    SCENETYPE_MULTIPLAY_COPY,
    SCENETYPE_WORLD_BOSS,
    SCENETYPE_GUID_BATTLE,
    SCENETYPE_GUILD_GUARD,
}

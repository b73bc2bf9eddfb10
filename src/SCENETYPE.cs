/// <summary>
/// The kind of scene the hero is in; GlobalTools.CheckNeedToSend decides by it which messages go
/// out.
/// </summary>
public enum SCENETYPE
{
    SCENETYPE_MAIN,
    SCENETYPE_SINGLE_COPY,
    SCENETYPE_MULTIPLAY_COPY,
    SCENETYPE_WORLD_BOSS,
    SCENETYPE_GUID_BATTLE,
    SCENETYPE_GUILD_GUARD,
}

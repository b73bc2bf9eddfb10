/// <summary>
/// The kind of scene the hero is in; GlobalTools.CheckNeedToSend decides by it which messages go
/// out. EventDataQueue casts the copy type to it, and copy type 0 is the town: the town is a
/// single copy here, as the messages that only a single copy lets through (rankings, the arena,
/// wings, sweeping) are asked from the town.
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

/// <summary>
/// The kind of scene the hero is in; GlobalTools.CheckNeedToSend decides by it which messages go
/// out. Its callers cast the copy type to it (CopyManager.m_nCurrentCopyType, 0 in the town), and
/// the value 0 is the one whose messages CheckNeedToSend lets through only there (arena and mine
/// fights, matchmaking, sweeps, top lists) and holds back there (drops, pick-ups, revives): the
/// member named SCENETYPE_SINGLE_COPY. The world boss, guild boss and guild guard members are
/// those copies' types, which CheckNeedToSend compares with the cast copy type.
/// </summary>
public enum SCENETYPE
{
    SCENETYPE_SINGLE_COPY,
    SCENETYPE_MAIN,
    SCENETYPE_MULTIPLAY_COPY,
    SCENETYPE_WORLD_BOSS = CopyType.COPY_WORLDBOSS_MULTI,
    SCENETYPE_GUID_BATTLE = CopyType.COPY_RAID,
    SCENETYPE_GUILD_GUARD = CopyType.COPY_GUILDGUARD,
}

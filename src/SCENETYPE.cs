/// <summary>
/// The kind of scene the hero is in; GlobalTools.CheckNeedToSend decides by it which messages go
/// out. The senders cast the current copy type (CopyManager.m_nCurrentCopyType, 0 out of any copy)
/// to it, so SCENETYPE_SINGLE_COPY is 0, the hero alone out of copies: the messages that group
/// lets through only there are the town's (team and match requests, sweeps, the common UI
/// requests), and the ones it keeps back there are the copies' (drop asks, pick-ups, revives).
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

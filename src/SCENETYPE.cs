/// <summary>
/// The kind of scene the hero is in; GlobalTools.CheckNeedToSend decides by it which messages go
/// out. Its callers cast the current copy type to it, so the town (copy type 0) is the single
/// scene: the town's own requests (activities, rankings, daily info, matching, PK) pass there, and
/// the copies' drops, pick-ups and revives are not sent from it.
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

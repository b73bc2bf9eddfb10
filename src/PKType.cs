/// <summary>
/// The kind of player-versus-player fight; the server sends it as a byte. A chest raid starts
/// with type 3 (ChestManager), an arena duel with the default 0.
/// </summary>
public enum PKType
{
    PK_Arena,
    PK_Rank,
    PK_Guild,
    PK_Chest,
    PK_Angell,
    PK_Castle,
    PK_Mine,
    Guardian,
}

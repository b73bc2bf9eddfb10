/// <summary>
/// Keys 1 to 17 for a player's properties: identity, ranks, looks, guild and pet details.
/// </summary>
public enum PlayerPropertyCode
{
    UniqueID = 1,
    RoleType = 2,
    UName = 3,
    USex = 4,
    USVIP = 5,
    PeerageLevel = 6,
    FightPower = 7,
    ArenaRanking = 8,
    Level = 9,
    FashionDress = 10,
    WingId = 11,
    MasterUID = 12,
    GuildName = 13,
    PetName = 14,
    PetQuality = 15,
    PetLevel = 16,
    PetConfigID = 17
}

/// <summary>
/// Keys 0 to 10 of a hero's role info, one per field in order.
/// </summary>
public enum EHero_RoleInfoProp
{
    RoleID = 0,
    RoleName = 1,
    RoleType = 2,
    RoleSex = 3,
    Level = 4,
    AttackClass = 5,
    VipLevel = 6,
    Pknum = 7,
    Honor = 8,
    GuildName = 9,
    CurEquipModel = 10
}

/// <summary>
/// Column of a RoleBaseAttr row: each main attribute's base value followed by its growth per
/// level, as MonsterAttrCalc reads the same row (1-2 strength, 3-4 vitality, 7-8 agility).
/// </summary>
public enum RoleAttrIndex
{
    Role_STR = 1,
    Role_STR_ADD = 2,
    Role_VIT = 3,
    Role_VIT_ADD = 4,
    Role_INT = 5,
    Role_INT_ADD = 6,
    Role_AGI = 7,
    Role_AGI_ADD = 8,
}

/// <summary>
/// Item types (see ItemType) the orange store filters by role.
/// </summary>
public static class E_ItemType
{
    public const int ETIT_EQ = (int)ItemType.ItemType_Equipment;
    public const int ETIT_FUNCTION = (int)ItemType.ItemType_Fashion;
    public const int ETIT_RiderSkill = (int)ItemType.ItemType_SkillBook;
}

/// <summary>
/// The limitrole column of the item table: one bit a role type (role n is bit n - 1).
/// </summary>
public static class EquipBaseValue
{
    public static class EquipLimit
    {
        public const int WARRIOR = 1 << 0;
        public const int MAGICIAN = 1 << 1;
        public const int HUNTER = 1 << 2;
    }
}

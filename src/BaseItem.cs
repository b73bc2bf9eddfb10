/// <summary>
/// The item table's type, quality and slot numbers under the names GlobalTools.GetOtherData_equip reads them by.
/// </summary>
public static class BaseItem
{
    public static class ItemType
    {
        public const int ArmorTop = (int)global::ItemType.ItemType_Equipment;
        public const int ArmorHead = (int)global::ItemType.ItemType_Seal;
        public const int ActorFashion = (int)global::ItemType.ItemType_Fashion;
    }

    public static class ItemQuality
    {
        public const int Blue = (int)ITEM_QUALITY.BLUE;
        public const int Purple = (int)ITEM_QUALITY.VIOLET;
        public const int Golden = (int)ITEM_QUALITY.ORANGE;
    }

    /// <summary>
    /// First slot code of the equipment (Equipments[slot - 1]) and of the fashion
    /// (FashionEquipments[slot - 2]).
    /// </summary>
    public static class ItemPart
    {
        public const int EQUIPMENT = 1;
        public const int EQUIPMENT_UK = 2;
    }
}

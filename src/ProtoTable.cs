/// <summary>
/// Item types (see ItemType) under the names the equipment tooltip reads them by.
/// </summary>
public static class ProtoTable
{
    public static class ItemTable
    {
        public static class eType
        {
            public const int EQUIP_WING = (int)ItemType.ItemType_Wing;
        }
    }
}

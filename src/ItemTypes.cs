/// <summary>
/// Item types (see ItemType) of the gems; IT_INLAIDSTONE is also the row count of the gem pack.
/// </summary>
public static class ItemTypes
{
    public const int IT_INLAIDSTONE = (int)ItemType.ItemType_SocketGem;
    public const int IT_INLAIDSTONE2 = (int)ItemType.ItemType_ConsumablesCanCombile;
}

/// <summary>
/// Holds six public int fields for one item, with a private two-value position enum.
/// </summary>
public class NetItemInfo
{
    public int UID;
    public int ItemPosition;
    public int PositionIndex;
    public int BaseItemID;
    public int Amount;
    public int Durability;

    private enum E_ITEM_POSITION
    {
        E_EQUIPMENT = 0,
        E_BACKPACK
    }
}

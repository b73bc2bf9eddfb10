/// <summary>
/// The gift bag frame; its backpack columns classify dropped things: money (item id 0) and
/// equipment (item type 1, as ItemType_Equipment).
/// </summary>
public class GiftFrame : IFrame
{
    public enum ENUM_BACKPACK_COLUMN
    {
        MONEY,
        EQUIP,
    }
}

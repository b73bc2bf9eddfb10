/// <summary>
/// Keys 0 to 5 naming the fields of a PK message.
/// </summary>
public enum PkMessageProperty
{
    Tag = 0,
    HostWin = 1,
    ChestNum = 2,
    ItemNum = 3,
    ItemID = 4,
    ItemIndex = 5
}

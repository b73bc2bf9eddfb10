/// <summary>
/// Seven keys, 0 to 6, each naming one property of an item record.
/// </summary>
public enum RetInvInfo_Prop
{
    strenthlevel = 0,
    itemid = 1,
    nLevel = 2,
    RandomAttr = 3,
    nBaseAttrs = 4,
    nJingLianAttr = 5,
    Sockets = 6
}

/// <summary>
/// Sub-operations of OpCode.Rasie_GoldChest, sent under OpParam.GoldChest_EventType.
/// </summary>
public enum GoldChestEvent
{
    GetChestData = 1,
    RefreshChest = 2,
    Commond = 3,
    OpenChest = 4,
    SetAvoidWar = 5,
    StopCooldown = 6
}

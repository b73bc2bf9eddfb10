/// <summary>
/// Keys of the gold chest replies. Chest_GetChest reads the chest index under 1 and the result under
/// 3 by number, so ChestIndex and Result keep these numbers.
/// </summary>
public enum ChestProperties
{
    Type = 0,
    ChestIndex = 1,
    RobTimes = 2,
    Result = 3,
    BuyTimes = 4,
    Avoid = 5,
    BeginTime = 6,
    LastTime = 7,
    AvoidTimes = 8,
    ChestList = 9,
    ChestStatus = 10,
    ChestResult = 11,
    OldAvoidStatus = 12,
    NewAvoidStatus = 13,
    BuyTime = 14,
    Targets = 15
}

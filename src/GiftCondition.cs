/// <summary>
/// Index in ActivityConfig.nParam of a gift pack's prices: what it really costs, and the price
/// shown struck through.
/// </summary>
public enum GiftCondition
{
    RealCost = 0,
    fakeCost = 1,
}

/// <summary>
/// Operation code of NetLogic.CostMoneyAndOther for buying from a store. The code names no number
/// for it: it is numbered past the refining codes of COST_ID.
/// </summary>
public enum CostMoneyAndGetItemType
{
    COST_COUNT = COST_ID.COSTID_REFRESHSEAL + 1,
}

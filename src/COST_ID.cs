/// <summary>
/// Operation codes of NetLogic.CostMoneyAndOther for refining. The code names no numbers for
/// them: they are numbered past the codes it sends as literals (up to 46).
/// </summary>
public enum COST_ID
{
    COSTID_REFRESH = 50,
    COSTID_ACTIVATE,
    COSTID_DISENCHANT,
    COSTID_OPENSEALSLOT,
    COSTID_REFRESHSEAL,
}

/// <summary>
/// Store currency (CostType) that the challenge store leaves out: experience, which no MoneyType
/// names, so it takes the number after the last of them.
/// </summary>
public enum E_CONSUME_TYPE
{
    MONEY_EXP = MoneyType.MoneyType_LotteryScore + 1,
}

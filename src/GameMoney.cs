/// <summary>
/// The CostType column of the store table: the currencies of MoneyType.
/// </summary>
public enum GameMoney
{
    type_gold = MoneyType.MoneyType_Gold,
    type_gem = MoneyType.MoneyType_Gem,
    type_Energy = MoneyType.MoneyType_Energy,
    type_CourageMedal = MoneyType.MoneyType_CourageMedal,
    type_InheritCrystal = MoneyType.MoneyType_InheritCrystal,
    type_GuildContribution = MoneyType.MoneyType_GuildContribution,
    type_ArenaPoint = MoneyType.MoneyType_ArenaPoint,
    type_GuildorCrrency = MoneyType.MoneyType_GuildMerit,
    type_LotteryTicket = MoneyType.MoneyType_LotteryScore,
}

/// <summary>
/// The CostType column of the store table (as GameMoney).
/// </summary>
public enum CostMoneyType
{
    COST_GOLD = GameMoney.type_gold,
    COST_GAMEMONEY = GameMoney.type_gem,
    COST_ENERGY = GameMoney.type_Energy,
    COST_COURAGEMEDAL = GameMoney.type_CourageMedal,
    COST_INHERIT = GameMoney.type_InheritCrystal,
    COST_GUILD_CONTRIBUTION = GameMoney.type_GuildContribution,
    COST_ARENAPOINT = GameMoney.type_ArenaPoint,
    COST_GuildMerit = GameMoney.type_GuildorCrrency,
    COST_LOTTERY_SCORE = GameMoney.type_LotteryTicket,
}

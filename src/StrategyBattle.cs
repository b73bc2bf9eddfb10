/// <summary>
/// Challenge strategies, in the order of their cost columns in ChallengeConfig.
/// </summary>
public enum StrategyBattle
{
    StrategyBttle_Recover,
    StrategyBttle_Immunity,
    StrategyBttle_Bomb,
    StrategyBttle_Attack,
}

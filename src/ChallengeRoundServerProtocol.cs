/// <summary>
/// Keys of the trial replies. GlobalTools reads the strategy id under 9, the strategy points under 10
/// and the free time usage under 12 by number, so those members keep these numbers; key 1 holds the
/// reply's sub-protocol (GlobalTools.ShiLianDo), so no member takes it.
/// </summary>
public enum ChallengeRoundServerProtocol
{
    ChallengeIsFinished = 0,
    ChallengeID = 11,
    CurrentTurn = 2,
    FastName = 3,
    FastTime = 4,
    Result = 5,
    RestartTimes = 6,
    Revivetimes = 7,
    IsFinished = 8,
    StrategyID = 9,
    StrategyPoint = 10,
    FreeTimeUsage = 12
}

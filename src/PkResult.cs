/// <summary>
/// Outcome of a fight. WIN/win and LOST/lose are the names other callers use for the same results.
/// </summary>
public enum PkResult
{
    Result_Win,
    Result_Lost,
    Result_Draw,
    WIN = Result_Win,
    LOST = Result_Lost,
    win = Result_Win,
    lose = Result_Lost,
}

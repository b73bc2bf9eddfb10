/// <summary>
/// Result of a match ask; Ready has the value zero.
/// </summary>
public enum MatchAskResult
{
    Ready = 0
}

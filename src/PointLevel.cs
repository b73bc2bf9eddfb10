/// <summary>
/// Importance of an area point.
/// </summary>
public enum PointLevel
{
    NormalLevel,
    HighLevel,
}

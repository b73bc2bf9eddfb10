/// <summary>
/// Names of the scenes the code compares Application.loadedLevelName with.
/// </summary>
public static class LevelState
{
    public const string RealLogin = "RealLogin";
}

/// <summary>
/// ActivityConfig.nSubParam of a payback activity: from one percent back up.
/// </summary>
public enum ActivityCommissional
{
    Back_OnePercent = 1,
}

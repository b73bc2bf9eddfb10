/// <summary>
/// ActivityConfig.nType of the activity that raises a rate (its nParam[0] is the percent).
/// </summary>
public enum ActivityType
{
    PlusRate = 2,
}

/// <summary>
/// Key of the sweep reply that also carries the CopyCleanoutRet keys (0 to 6), so it comes after them.
/// </summary>
public enum HaveOrNotCleanOutProp
{
    HaveOrNotCleanOut = 7
}

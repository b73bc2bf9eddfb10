/// <summary>
/// Two property keys: 0 for the result and 1 for the copy id.
/// </summary>
public enum MutiCopyProperties
{
    Result = 0,
    CopyID = 1
}

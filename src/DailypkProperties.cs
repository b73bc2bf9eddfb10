/// <summary>
/// Keys of a daily pk reply: 0 the return, 1 the copy id.
/// </summary>
public enum DailypkProperties
{
    Return = 0,
    CopyID = 1
}

/// <summary>
/// One member, ReturnValue, is numbered zero, so it is the enum's default value.
/// </summary>
public enum CatchProperty
{
    ReturnValue = 0
}

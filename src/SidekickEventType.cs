/// <summary>
/// A single event kind, Apply, numbered from 1 rather than 0.
/// </summary>
public enum SidekickEventType
{
    Apply = 1
}

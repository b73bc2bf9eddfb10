/// <summary>
/// One queued MultiplayManager event: its type and the values it carries, by position.
/// </summary>
public class MPEventArgs
{
    public MPETypes Type;
    public object[] args;
}

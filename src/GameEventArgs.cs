/// <summary>
/// One queued Game event: its type and the values it carries, by position.
/// </summary>
public class GameEventArgs
{
    public GameETypes Type;
    public object[] args;
}

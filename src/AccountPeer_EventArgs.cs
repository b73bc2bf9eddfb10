/// <summary>
/// One queued account server event: its type and the values the reply carried, by position.
/// </summary>
public class AccountPeer_EventArgs
{
    public AccountPeer_TYPES Type;
    public object[] args;
}

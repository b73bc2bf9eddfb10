/// <summary>
/// Five connection stages numbered 0 to 4; Disconnected is 0, so an unset value reads as
/// Disconnected.
/// </summary>
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}

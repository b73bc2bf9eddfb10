/// <summary>
/// Disconnect causes with explicit numbers: eight between 1022 and 1043, and InvalidRegion and
/// MaxCcuReached at 32756 and 32757.
/// </summary>
public enum DisconnectCause
{
    ExceptionOnConnect = 1023,
    SecurityExceptionOnConnect = 1022,
    TimeoutDisconnect = 1040,
    InternalReceiveException = 1039,
    DisconnectByServer = 1041,
    DisconnectByServerLogic = 1043,
    DisconnectByServerUserLimit = 1042,
    Exception = 1026,
    InvalidRegion = 32756,
    MaxCcuReached = 32757
}

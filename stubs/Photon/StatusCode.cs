// Stands in for the Photon client library's StatusCode (the members the project's listeners name).
namespace ExitGames.Client.Photon
{
    public enum StatusCode
    {
        ExceptionOnConnect = 1023,
        Connect = 1024,
        Disconnect = 1025,
        Exception = 1026,
        QueueOutgoingReliableWarning = 1027,
        SendError = 1030,
        QueueIncomingReliableWarning = 1033,
        ExceptionOnReceive = 1039,
        InternalReceiveException = 1039,
        TimeoutDisconnect = 1040,
        DisconnectByServer = 1041,
        DisconnectByServerUserLimit = 1042,
        DisconnectByServerLogic = 1043,
    }
}

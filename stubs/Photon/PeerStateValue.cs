// Stands in for the Photon client library's PeerStateValue.
namespace ExitGames.Client.Photon
{
    public enum PeerStateValue : byte
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 3,
        Disconnecting = 4,
    }
}

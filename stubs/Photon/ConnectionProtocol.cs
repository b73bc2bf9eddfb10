// Stands in for the Photon client library's ConnectionProtocol.
namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol : byte
    {
        Udp = 0,
    }
}

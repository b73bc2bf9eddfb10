// Stands in for the Photon client library's DebugLevel.
namespace ExitGames.Client.Photon
{
    public enum DebugLevel : byte
    {
        ERROR = 1,
    }
}

// Stands in for Photon Lite's EventCaching.
namespace ExitGames.Client.Photon.Lite
{
    public enum EventCaching : byte
    {
        DoNotCache = 0,
    }
}

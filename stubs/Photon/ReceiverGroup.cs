// Stands in for Photon Lite's ReceiverGroup: who gets a raised event.
namespace ExitGames.Client.Photon.Lite
{
    public enum ReceiverGroup : byte
    {
        Others = 0,
        All = 1,
        MasterClient = 2,
    }
}

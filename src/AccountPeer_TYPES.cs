/// <summary>
/// Replies and state changes of the account server that the peers queue for the main loop.
/// </summary>
public enum AccountPeer_TYPES
{
    AccontPeer_TYPE_Auth,
    AccontPeer_TYPE_Create,
    AccontPeer_TYPE_Modify,
    AccontPeer_TYPE_Payfor,
    AccoutPeer_TYPE_ReturnSeri,
    AccontPeer_TYPE_DISSCONNECT,
}

// Stands in for Photon Lite's LitePeer: OpRaiseEvent sent as Lite's RaiseEvent operation.
using System.Collections.Generic;

namespace ExitGames.Client.Photon.Lite
{
    /// <summary>
    /// Packs event code, data, caching and receivers into one parameter dictionary and sends it
    /// through OpCustom as operation 253.
    /// </summary>
    public class LitePeer : PhotonPeer
    {
        // Lite's RaiseEvent operation and its parameter keys.
        internal const byte RaiseEventOpCode = 253;
        internal const byte CodeKey = 244;
        internal const byte DataKey = 245;
        internal const byte ReceiverGroupKey = 246;
        internal const byte CacheKey = 247;
        internal const byte ActorNrKey = 254;

        public LitePeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
            : base(listener, protocolType)
        {
        }

        public virtual bool OpRaiseEvent(byte eventCode, Hashtable evData, bool sendReliable, byte channelId, EventCaching cache, ReceiverGroup receivers)
        {
            Dictionary<byte, object> opParameters = new Dictionary<byte, object>();
            opParameters[DataKey] = evData;
            opParameters[CodeKey] = eventCode;
            opParameters[CacheKey] = (byte)cache;
            opParameters[ReceiverGroupKey] = (byte)receivers;
            return OpCustom(RaiseEventOpCode, opParameters, sendReliable);
        }
    }
}

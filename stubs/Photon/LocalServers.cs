// Stands in for the login ("LoginServer"), game and GM ("LiteLobby") Photon servers: a plain
// in-process server that answers each operation with ReturnCode 0 and the parameters it carried,
// hands a raised event to its receivers, and lets the start and the tests answer as the server.
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon.Lite;

namespace ExitGames.Client.Photon
{
    public static class LocalServers
    {
        private const string LoginServerApp = "LoginServer";

        /// <summary>
        /// When false, operations are only recorded in Received; the console or a test answers them.
        /// </summary>
        public static volatile bool AutoAnswer = true;

        /// <summary>
        /// What the clients sent, in order (OpRaiseEvent as Lite's operation 253). Lock it to read it
        /// while peers run.
        /// </summary>
        public static readonly List<(string app, byte opCode, Dictionary<byte, object> parameters)> Received = new List<(string app, byte opCode, Dictionary<byte, object> parameters)>();

        // Connected peers in the order they connected.
        private static readonly List<PhotonPeer> m_Peers = new List<PhotonPeer>();
        private static readonly Dictionary<byte, PhotonPeer> m_LastSender = new Dictionary<byte, PhotonPeer>();
        private static int m_LastActorNr;

        /// <summary>
        /// As the server, answers operation opCode to the peer that last sent it, else to the last
        /// connected peer.
        /// </summary>
        public static void Respond(byte opCode, short returnCode, Dictionary<byte, object> parameters, string debugMessage = null)
        {
            lock (Received)
            {
                PhotonPeer peer;
                if (!m_LastSender.TryGetValue(opCode, out peer) || !m_Peers.Contains(peer))
                {
                    peer = LastPeer(false);
                }
                if (peer != null)
                {
                    peer.Enqueue(Response(opCode, returnCode, parameters, debugMessage));
                }
            }
        }

        /// <summary>
        /// As the server, sends an event to the last connected peer that is not on the login server,
        /// else to the last connected peer.
        /// </summary>
        public static void RaiseEvent(byte code, Dictionary<byte, object> parameters)
        {
            lock (Received)
            {
                PhotonPeer peer = LastPeer(true);
                if (peer != null)
                {
                    peer.Enqueue(Event(code, parameters));
                }
            }
        }

        /// <summary>
        /// As the network or the server, ends the link of the last connected peer that is not on the
        /// login server: it leaves the server and gets the status change (a time-out, a close...).
        /// </summary>
        public static void Drop(StatusCode statusCode)
        {
            lock (Received)
            {
                PhotonPeer peer = LastPeer(true);
                if (peer != null)
                {
                    m_Peers.Remove(peer);
                    peer.Enqueue(statusCode);
                }
            }
        }

        public static void Reset()
        {
            lock (Received)
            {
                Received.Clear();
                m_Peers.Clear();
                m_LastSender.Clear();
                m_LastActorNr = 0;
                AutoAnswer = true;
            }
        }

        /// <summary>
        /// Accepts only an address on this machine (127.0.0.1 or localhost, any port).
        /// </summary>
        internal static bool Connect(PhotonPeer peer, string address)
        {
            string host = address ?? string.Empty;
            int colon = host.LastIndexOf(':');
            if (colon >= 0)
            {
                host = host.Substring(0, colon);
            }
            if (host != "127.0.0.1" && !string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            lock (Received)
            {
                peer.m_ActorNr = ++m_LastActorNr;
                m_Peers.Add(peer);
                peer.Enqueue(StatusCode.Connect);
            }
            return true;
        }

        internal static void Disconnect(PhotonPeer peer)
        {
            lock (Received)
            {
                m_Peers.Remove(peer);
            }
        }

        internal static void Receive(PhotonPeer peer, byte opCode, Dictionary<byte, object> parameters)
        {
            lock (Received)
            {
                if (!m_Peers.Contains(peer))
                {
                    return;
                }
                Received.Add((peer.m_AppName, opCode, CopyParameters(parameters)));
                m_LastSender[opCode] = peer;
                // the link's heartbeat (Ping, 249) is answered as a live server does, also while the console answers the rest
                if (!AutoAnswer && opCode != 249)
                {
                    return;
                }
                if (opCode != LitePeer.RaiseEventOpCode)
                {
                    peer.Enqueue(Response(opCode, 0, parameters, null));
                    return;
                }
                // Lite's RaiseEvent: the receivers get the data and the sender's actor number.
                Dictionary<byte, object> eventParameters = new Dictionary<byte, object>();
                eventParameters[LitePeer.DataKey] = parameters[LitePeer.DataKey];
                eventParameters[LitePeer.ActorNrKey] = peer.m_ActorNr;
                byte code = (byte)parameters[LitePeer.CodeKey];
                ReceiverGroup receivers = (ReceiverGroup)(byte)parameters[LitePeer.ReceiverGroupKey];
                foreach (PhotonPeer other in m_Peers)
                {
                    if (other.m_AppName != peer.m_AppName)
                    {
                        continue;
                    }
                    bool receives = receivers == ReceiverGroup.All
                        || (receivers == ReceiverGroup.Others && other != peer)
                        || (receivers == ReceiverGroup.MasterClient && other == MasterClient(peer.m_AppName));
                    if (receives)
                    {
                        other.Enqueue(Event(code, eventParameters));
                    }
                }
            }
        }

        // The peer of that application with the lowest actor number.
        private static PhotonPeer MasterClient(string app)
        {
            foreach (PhotonPeer peer in m_Peers)
            {
                if (peer.m_AppName == app)
                {
                    return peer;
                }
            }
            return null;
        }

        private static PhotonPeer LastPeer(bool notLoginServerFirst)
        {
            if (notLoginServerFirst)
            {
                for (int i = m_Peers.Count - 1; i >= 0; i--)
                {
                    if (m_Peers[i].m_AppName != LoginServerApp)
                    {
                        return m_Peers[i];
                    }
                }
            }
            return m_Peers.Count > 0 ? m_Peers[m_Peers.Count - 1] : null;
        }

        private static OperationResponse Response(byte opCode, short returnCode, Dictionary<byte, object> parameters, string debugMessage)
        {
            OperationResponse response = new OperationResponse();
            response.OperationCode = opCode;
            response.ReturnCode = returnCode;
            response.DebugMessage = debugMessage;
            response.Parameters = CopyParameters(parameters);
            return response;
        }

        private static EventData Event(byte code, Dictionary<byte, object> parameters)
        {
            EventData eventData = new EventData();
            eventData.Code = code;
            eventData.Parameters = CopyParameters(parameters);
            return eventData;
        }

        // Each side gets its own copy, as it would after the wire.
        private static Dictionary<byte, object> CopyParameters(Dictionary<byte, object> parameters)
        {
            Dictionary<byte, object> copy = new Dictionary<byte, object>();
            if (parameters != null)
            {
                foreach (KeyValuePair<byte, object> entry in parameters)
                {
                    copy[entry.Key] = Copy(entry.Value);
                }
            }
            return copy;
        }

        private static object Copy(object value)
        {
            Hashtable table = value as Hashtable;
            if (table != null)
            {
                Hashtable copy = new Hashtable();
                foreach (DictionaryEntry entry in table)
                {
                    copy[entry.Key] = Copy(entry.Value);
                }
                return copy;
            }
            Dictionary<byte, object> parameters = value as Dictionary<byte, object>;
            if (parameters != null)
            {
                return CopyParameters(parameters);
            }
            Array array = value as Array;
            if (array != null)
            {
                return array.Clone();
            }
            return value;
        }
    }
}

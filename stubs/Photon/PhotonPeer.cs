// Stands in for the Photon client library's PhotonPeer: no network, it talks to the in-process
// LocalServers. What the server sends waits in a queue until Service() hands it to the listener on
// the calling thread; any thread may call Connect, Disconnect, OpCustom and Service.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class PhotonPeer
    {
        private readonly IPhotonPeerListener m_Listener;
        // StatusCode, OperationResponse or EventData, in the order the server sent them.
        private readonly Queue<object> m_Incoming = new Queue<object>();
        private volatile PeerStateValue m_PeerState = PeerStateValue.Disconnected;

        internal string m_AppName;
        internal int m_ActorNr;

        public DebugLevel DebugOut { get; set; }
        public bool TrafficStatsEnabled { get; set; }

        public PeerStateValue PeerState
        {
            get { return m_PeerState; }
        }

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            m_Listener = listener;
            DebugOut = DebugLevel.ERROR;
        }

        /// <summary>
        /// Starts connecting; the outcome comes with a later Service(). Returns false only when the
        /// peer is not disconnected.
        /// </summary>
        public virtual bool Connect(string serverAddress, string applicationName)
        {
            if (m_PeerState != PeerStateValue.Disconnected)
            {
                return false;
            }
            m_AppName = applicationName;
            m_PeerState = PeerStateValue.Connecting;
            if (!LocalServers.Connect(this, serverAddress))
            {
                Enqueue(StatusCode.ExceptionOnConnect);
                Enqueue(StatusCode.Disconnect);
            }
            return true;
        }

        /// <summary>
        /// Leaves the server at once and drops what it had not yet delivered; StatusCode.Disconnect
        /// comes with the next Service().
        /// </summary>
        public virtual void Disconnect()
        {
            if (m_PeerState == PeerStateValue.Disconnected)
            {
                return;
            }
            m_PeerState = PeerStateValue.Disconnecting;
            LocalServers.Disconnect(this);
            lock (m_Incoming)
            {
                m_Incoming.Clear();
                m_Incoming.Enqueue(StatusCode.Disconnect);
            }
        }

        /// <summary>
        /// Delivers, one by one, what had arrived before this call; what the callbacks cause comes
        /// with a later one. A Disconnect made by a callback drops the rest.
        /// </summary>
        public virtual void Service()
        {
            int count;
            lock (m_Incoming)
            {
                count = m_Incoming.Count;
            }
            for (int i = 0; i < count; i++)
            {
                object message;
                lock (m_Incoming)
                {
                    if (m_Incoming.Count == 0)
                    {
                        return;
                    }
                    message = m_Incoming.Dequeue();
                }
                if (message is StatusCode)
                {
                    StatusCode statusCode = (StatusCode)message;
                    m_PeerState = statusCode == StatusCode.Connect ? PeerStateValue.Connected : PeerStateValue.Disconnected;
                    m_Listener.OnStatusChanged(statusCode);
                }
                else if (message is OperationResponse)
                {
                    m_Listener.OnOperationResponse((OperationResponse)message);
                }
                else
                {
                    m_Listener.OnEvent((EventData)message);
                }
            }
        }

        /// <summary>
        /// Sends the operation to the server of this peer's application. False when not connected.
        /// </summary>
        public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            if (m_PeerState != PeerStateValue.Connected)
            {
                if (DebugOut >= DebugLevel.ERROR)
                {
                    m_Listener.DebugReturn(DebugLevel.ERROR, "Cannot send op: " + customOpCode + ". Not connected. PeerState: " + m_PeerState);
                }
                return false;
            }
            LocalServers.Receive(this, customOpCode, customOpParameters);
            return true;
        }

        internal void Enqueue(object message)
        {
            lock (m_Incoming)
            {
                m_Incoming.Enqueue(message);
            }
        }
    }
}

// Stands in for the Photon client library's EventData: an event the server sent.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;

        /// <summary>
        /// The parameter under key, or null when the event does not carry it.
        /// </summary>
        public object this[byte key]
        {
            get
            {
                object value;
                Parameters.TryGetValue(key, out value);
                return value;
            }
        }
    }
}

// Stands in for the Photon client library's Hashtable: a Dictionary whose indexer gives null for a
// missing key and whose enumeration yields DictionaryEntry.
using System.Collections;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get
            {
                object value;
                TryGetValue(key, out value);
                return value;
            }
            set
            {
                base[key] = value;
            }
        }

        public new IEnumerator GetEnumerator()
        {
            foreach (KeyValuePair<object, object> entry in (Dictionary<object, object>)this)
            {
                yield return new DictionaryEntry(entry.Key, entry.Value);
            }
        }
    }
}

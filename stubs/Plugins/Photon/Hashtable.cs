// Stand-in for Photon's ExitGames.Client.Photon.Hashtable: a Dictionary<object, object> whose indexer gives null for a missing key.
using System.Collections.Generic;
using System.Text;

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
            set { base[key] = value; }
        }

        // Lists every key and value with their types, e.g. {(String)C0=(Int32)5}.
        public string ToStringFull()
        {
            var sb = new StringBuilder("{");
            foreach (KeyValuePair<object, object> pair in this)
            {
                if (sb.Length > 1)
                {
                    sb.Append(", ");
                }
                sb.Append('(').Append(pair.Key.GetType().Name).Append(')').Append(pair.Key).Append('=');
                sb.Append(pair.Value == null ? "null" : "(" + pair.Value.GetType().Name + ")" + pair.Value);
            }
            return sb.Append('}').ToString();
        }
    }
}

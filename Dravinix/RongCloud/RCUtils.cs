/*
 * Turns a JSON array string into a list of RCMessage objects, decoding each element with
 * RCMessage.DecodeFromJson.
 */
using System.Collections.Generic;

namespace RongCloud
{
    public class RCUtils
    {
        public static List<RCMessage> PraseRCMessages(string json)
        {
            UnityEngine.Debug.Log(json);

            List<object> rcmsgsDict = MiniJSON.Json.Deserialize(json) as List<object>;
            List<RCMessage> rcmessages = new List<RCMessage>();
            // If the top-level JSON value is not an array, the as-cast yields null, and an empty
            // list is returned rather than null.
            if (rcmsgsDict != null)
            {
                foreach (object dic in rcmsgsDict)
                {
                    RCMessage rcmessage = RCMessage.DecodeFromJson(dic as Dictionary<string, object>);
                    rcmessages.Add(rcmessage);
                }
            }
            return rcmessages;
        }
    }
}

using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// A gift message as the server sends it.
    /// </summary>
    public class GiftMsg
    {
        public GiftMsg(Dictionary<string, object> data)
        {
            Data = data;
        }

        public Dictionary<string, object> Data { get; private set; }
    }
}

using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// Gift messages waiting to be shown, from the "#giftMsg" list of the profile reply.
    /// </summary>
    public class GiftMsgProfile : IGiftMsgProfile
    {
        private readonly Queue<GiftMsg> msgQueue = new Queue<GiftMsg>();

        public void LoadProfile(IDictionary<string, object> dict)
        {
            object value;
            if (dict == null || !dict.TryGetValue("#giftMsg", out value))
                return;
            msgQueue.Clear();
            var list = value as List<object>;
            if (list == null)
                return;
            foreach (var item in list)
            {
                var data = item as Dictionary<string, object>;
                if (data != null)
                    msgQueue.Enqueue(new GiftMsg(data));
            }
        }

        /// <summary>
        /// The messages come with the profile, so the profile is asked for again.
        /// </summary>
        public void RequestUpdateGiftMsg()
        {
            Client.Request("UpdateUserProfile");
        }

        public Queue<GiftMsg> GetMsgQueue()
        {
            return msgQueue;
        }
    }
}

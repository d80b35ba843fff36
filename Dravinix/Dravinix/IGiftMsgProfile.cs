/*
 * Requests gift message updates and exposes the messages as a queue.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IGiftMsgProfile
    {
        void RequestUpdateGiftMsg();
        Queue<GiftMsg> GetMsgQueue();
    }
}

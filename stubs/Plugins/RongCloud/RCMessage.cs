// Stand-in for the RongCloud SDK's message types (RCMessage, RCUserInfo, RCConversationType, RCDiscussionNotificationType); the content classes are the game's own (RongCloud/ folder).
using System;
using System.Collections.Generic;

namespace RongCloud
{
    public enum RCConversationType { }

    public enum RCDiscussionNotificationType { }

    public class RCUserInfo { }

    public class RCMessage
    {
        public RCConversationType conversationType;
        public string targetId;
        public string objectName;
        // The message content: one of the game's RCMessageContent classes, or the decoded JSON fields.
        public object content;

        // Reads a message from its JSON fields; null gives null.
        public static RCMessage DecodeFromJson(Dictionary<string, object> json)
        {
            if (json == null)
            {
                return null;
            }
            object value;
            var message = new RCMessage();
            if (json.TryGetValue("conversationType", out value))
            {
                message.conversationType = (RCConversationType)Convert.ToInt32(value);
            }
            if (json.TryGetValue("targetId", out value))
            {
                message.targetId = value as string;
            }
            if (json.TryGetValue("objectName", out value))
            {
                message.objectName = value as string;
            }
            if (json.TryGetValue("content", out value))
            {
                message.content = value;
            }
            return message;
        }
    }
}

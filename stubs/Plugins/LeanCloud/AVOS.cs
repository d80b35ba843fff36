// Stand-in for the AVOS native chat binding (AVBinding, AVManager, AVIMTextMessage): conversations are kept in memory for the one local client, and answers arrive on the next frame.
using System;
using System.Collections.Generic;

namespace AVOS
{
    public class AVIMTextMessage
    {
        public string messageId;
        public string conversationId;
        public string clientId;
        public string content;
        public Dictionary<string, object> attributes;
        public long timestamp;
    }

    public static class AVBinding
    {
        private static readonly Dictionary<string, List<AVIMTextMessage>> Conversations = new Dictionary<string, List<AVIMTextMessage>>();
        private static string _clientId;

        public static void Login(string clientId)
        {
            _clientId = clientId;
            SdkCallbacks.Post(() => AVManager.onLoginSuccessEvent?.Invoke(clientId));
        }

        public static void Logout()
        {
            _clientId = null;
        }

        public static bool IsConnected()
        {
            return _clientId != null;
        }

        public static void JoinConversation(string conversationId)
        {
            if (IsConnected())
            {
                GetConversation(conversationId);
                SdkCallbacks.Post(() => AVManager.onJoinConversationSuccessEvent?.Invoke(conversationId));
            }
        }

        // Hands back the latest messages of the conversation, oldest first.
        public static void GetHistoryMessages(string conversationId, int limit)
        {
            List<AVIMTextMessage> all = GetConversation(conversationId);
            var latest = all.GetRange(Math.Max(0, all.Count - limit), Math.Min(limit, all.Count));
            SdkCallbacks.Post(() => AVManager.onGetHistoryMessagesSuccessEvent?.Invoke(latest));
        }

        public static void SendTextMessage(string conversationId, string content, Dictionary<string, object> attributes)
        {
            var message = new AVIMTextMessage
            {
                messageId = Guid.NewGuid().ToString("N"),
                conversationId = conversationId,
                clientId = _clientId,
                content = content,
                attributes = attributes,
                timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            };
            if (!IsConnected())
            {
                SdkCallbacks.Post(() => AVManager.onSendMessageFailedEvent?.Invoke(message.messageId));
                return;
            }
            GetConversation(conversationId).Add(message);
            SdkCallbacks.Post(() => AVManager.onSendMessageSuccessEvent?.Invoke(message));
        }

        private static List<AVIMTextMessage> GetConversation(string conversationId)
        {
            List<AVIMTextMessage> messages;
            if (!Conversations.TryGetValue(conversationId, out messages))
            {
                messages = new List<AVIMTextMessage>();
                Conversations[conversationId] = messages;
            }
            return messages;
        }
    }

    // The chat events the game listens to; onReceivedEvent carries messages of other clients, of which there are none here.
    public static class AVManager
    {
        public static Action<string> onLoginSuccessEvent;
        public static Action<string> onJoinConversationSuccessEvent;
        public static Action<AVIMTextMessage> onReceivedEvent;
        public static Action<AVIMTextMessage> onSendMessageSuccessEvent;
        public static Action<List<AVIMTextMessage>> onGetHistoryMessagesSuccessEvent;
        public static Action<string> onSendMessageFailedEvent;
    }
}

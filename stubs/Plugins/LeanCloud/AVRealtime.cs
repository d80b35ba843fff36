// Stand-in for LeanCloud realtime's client side (AVRealtime, AVIMClient, AVIMConversation): no realtime server is reached;
// conversations live in memory for the one local client, so a sent message reaches the client's listeners and comes back in history; no other client sends any.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LeanCloud.Realtime
{
    public class AVRealtime
    {
        public AVRealtime(string appId, string appKey)
        {
        }

        public Task<AVIMClient> CreateClientAsync(string clientId)
        {
            return Task.FromResult(new AVIMClient(clientId));
        }
    }

    public class AVIMClient
    {
        internal AVIMClient(string clientId)
        {
            ClientId = clientId;
        }

        public string ClientId { get; private set; }

        // Every message sent to a conversation of this client.
        public event Action<IAVIMMessage> OnMessageReceived;

        public AVIMConversation GetConversation(string conversationId)
        {
            return new AVIMConversation(conversationId, this);
        }

        internal void Receive(IAVIMMessage message)
        {
            if (OnMessageReceived != null)
            {
                OnMessageReceived(message);
            }
        }

        public Task CloseAsync()
        {
            return Task.CompletedTask;
        }
    }

    public class AVIMConversation
    {
        // Per conversation its messages, oldest first, each under a message id.
        private static readonly Dictionary<string, List<KeyValuePair<string, IAVIMMessage>>> Store = new Dictionary<string, List<KeyValuePair<string, IAVIMMessage>>>();

        private readonly List<KeyValuePair<string, IAVIMMessage>> _messages;

        private readonly string _id;

        private readonly AVIMClient _client;

        internal AVIMConversation(string conversationId, AVIMClient client)
        {
            _id = conversationId;
            _client = client;
            if (!Store.TryGetValue(conversationId, out _messages))
            {
                Store[conversationId] = _messages = new List<KeyValuePair<string, IAVIMMessage>>();
            }
        }

        public Task<IAVIMMessage> SendMessageAsync(IAVIMMessage message)
        {
            var id = Guid.NewGuid().ToString("N");
            var typed = message as AVIMTypedMessage;
            if (typed != null)
            {
                typed.Id = id;
                typed.ConversationId = _id;
                typed.ServerTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            }
            _messages.Add(new KeyValuePair<string, IAVIMMessage>(id, message));
            _client.Receive(message);
            return Task.FromResult(message);
        }

        // Membership only matters for messages of other clients; there are none here.
        public Task JoinAsync()
        {
            return Task.CompletedTask;
        }

        // The latest limit messages sent before the message of that id (or before the time), oldest first.
        public Task<IEnumerable<IAVIMMessage>> QueryMessageAsync(string beforeMessageId, DateTime? beforeTime, int limit)
        {
            int end = beforeMessageId == null ? _messages.Count : _messages.FindIndex(m => m.Key == beforeMessageId);
            if (end < 0)
            {
                end = _messages.Count;
            }
            var before = _messages.Take(end).Where(m => beforeTime == null || !(m.Value is AVIMTypedMessage)
                || ((AVIMTypedMessage)m.Value).ServerTimestamp < new DateTimeOffset(beforeTime.Value.ToUniversalTime()).ToUnixTimeMilliseconds()).ToList();
            return Task.FromResult(before.Skip(Math.Max(0, before.Count - limit)).Select(m => m.Value));
        }
    }
}

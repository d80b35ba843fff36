using System.Collections.Generic;
using XLua;

/// <summary>
/// Friend chat: the messages of each friend conversation, oldest first, and which conversations
/// hold messages not yet read. The friend page hears of new ones through "UpdateFriendMsg" on the
/// next tick.
/// </summary>
[Hotfix]
public class FriendChatMessageHandler : IMessageHandler
{
	private readonly Dictionary<string, List<FriendChatMessage>> _msgs = new Dictionary<string, List<FriendChatMessage>>();

	private readonly HashSet<string> _unreadConvs = new HashSet<string>();

	// Conversations whose history has been fetched.
	private readonly HashSet<string> _fetchedConvs = new HashSet<string>();

	private int _shownCnt;

	public void Process(FriendChatMessage msg)
	{
		string convId = msg.ConversationId ?? string.Empty;
		List<FriendChatMessage> msgs;
		if (!_msgs.TryGetValue(convId, out msgs))
		{
			_msgs[convId] = msgs = new List<FriendChatMessage>();
		}
		MessageHandler.Insert(msgs, msg);
		if (msg.SenderId != Singleton<UserProfile>.Inst.id)
		{
			_unreadConvs.Add(convId);
		}
	}

	/// <summary>
	/// The messages of the conversation, null while none are held. The first call fetches its
	/// history.
	/// </summary>
	public List<FriendChatMessage> GetFriendChatMessage(string convId)
	{
		if (string.IsNullOrEmpty(convId))
		{
			return null;
		}
		if (AV.Connected && _fetchedConvs.Add(convId))
		{
			MonoSingleton<MessageHandler>.Inst.GetHistoryMsgs(convId, null, 20);
		}
		List<FriendChatMessage> msgs;
		_msgs.TryGetValue(convId, out msgs);
		return msgs;
	}

	public bool HasUnreadMsg(string convId)
	{
		return convId != null && _unreadConvs.Contains(convId);
	}

	public void ReadMsg(string convId)
	{
		_unreadConvs.Remove(convId);
	}

	public void OnUpdate()
	{
		int cnt = 0;
		foreach (var msgs in _msgs.Values)
		{
			cnt += MessageHandler.ShownCount(msgs);
		}
		MessageHandler.NotifyShown(cnt, ref _shownCnt, MessengerName.MSG_UpdateFriendMsg);
	}

	public void Clear()
	{
		foreach (var msgs in _msgs.Values)
		{
			MonoSingleton<MessageHandler>.Inst.Forget(msgs);
		}
		_msgs.Clear();
		_unreadConvs.Clear();
		_fetchedConvs.Clear();
	}
}

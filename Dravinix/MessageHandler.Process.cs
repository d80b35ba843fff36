using System.Collections.Generic;
using LeanCloud.Realtime;
using UnityEngine;

/// <summary>
/// Hands each message, live or from history, to the handler of its class; a message already
/// handled (a history page fetched again) is skipped.
/// </summary>
public partial class MessageHandler
{
	public void ProcessMessage(IAVIMMessage message)
	{
		var msg = message as AVIMTypedMessage;
		if (msg == null || (msg.Id != null && !AllMessageDbId.Add(msg.Id)))
		{
			return;
		}
		if (ShowLog)
		{
			Debug.Log("ProcessMessage : " + msg.Serialize());
		}
		switch (msg)
		{
			case GlobalChatMessage m: GlobalChatMessageHandler.Process(m); break;
			case TeamChatMessage m: TeamMessageHandler.Process(m); break;
			case FriendChatMessage m: FriendChatMessageHandler.Process(m); break;
			case LuckyChestMessage m: LuckyChestMessageHandler.Process(m); break;
			case UserActionMessage m: UserMessageHandler.Process(m); break;
			case TeamActionMessage m: TeamMessageHandler.Process(m); break;
			case CmdTextMessage m: CmdMessageHandler.Process(m); break;
			case BattleInviteMessage m: BattleInviteMessageHandler.Process(m); break;
			case GroupBattleMessage m: GroupBattleMessageHandler.Process(m); break;
		}
	}

	/// <summary>
	/// Puts msg into msgs, which stay in server time order, oldest first (history comes after
	/// newer live messages).
	/// </summary>
	public static void Insert<T>(List<T> msgs, T msg) where T : AVIMTypedMessage
	{
		int i = msgs.Count;
		while (i > 0 && msgs[i - 1].ServerTimestamp > msg.ServerTimestamp)
		{
			i--;
		}
		msgs.Insert(i, msg);
	}

	/// <summary>
	/// How many of msgs a page lists: every chat message once sent, and every other message.
	/// </summary>
	public static int ShownCount<T>(IEnumerable<T> msgs) where T : AVIMTypedMessage
	{
		int n = 0;
		if (msgs != null)
		{
			foreach (var msg in msgs)
			{
				var chat = msg as ChatMessage;
				if (chat == null || chat.Sent)
				{
					n++;
				}
			}
		}
		return n;
	}

	/// <summary>
	/// Tells the pages through messengerName when the count of listed messages has changed.
	/// </summary>
	public static void NotifyShown(int cnt, ref int shownCnt, string messengerName)
	{
		if (cnt != shownCnt)
		{
			shownCnt = cnt;
			Messenger.Broadcast(messengerName);
		}
	}

	/// <summary>
	/// Lets the messages of a cleared list come in again (from history after a new login).
	/// </summary>
	public void Forget<T>(IEnumerable<T> msgs) where T : AVIMTypedMessage
	{
		if (msgs != null)
		{
			foreach (var msg in msgs)
			{
				if (msg.Id != null)
				{
					AllMessageDbId.Remove(msg.Id);
				}
			}
		}
	}
}

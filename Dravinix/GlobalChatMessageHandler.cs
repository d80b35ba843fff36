using System.Collections.Generic;
using XLua;

/// <summary>
/// World chat: the messages of the chat room, oldest first. The world page hears of new ones
/// through "UpdateWorldMsg" on the next tick.
/// </summary>
[Hotfix]
public class GlobalChatMessageHandler : IMessageHandler
{
	// The chat room of the world chat, from the login result.
	public static string CurrentConvId;

	public List<GlobalChatMessage> Msgs = new List<GlobalChatMessage>();

	private int _shownCnt;

	public void Process(GlobalChatMessage msg)
	{
		MessageHandler.Insert(Msgs, msg);
	}

	/// <summary>
	/// Joins the chat room and fetches its latest messages; those already held are skipped.
	/// </summary>
	public void Join()
	{
		if (AV.Connected && !string.IsNullOrEmpty(CurrentConvId))
		{
			AV.GetConversation(CurrentConvId).JoinAsync();
			MonoSingleton<MessageHandler>.Inst.GetHistoryMsgs(CurrentConvId, null, 20);
		}
	}

	public void OnUpdate()
	{
		MessageHandler.NotifyShown(MessageHandler.ShownCount(Msgs), ref _shownCnt, MessengerName.MSG_UpdateWorldMsg);
	}

	public void Clear()
	{
		MonoSingleton<MessageHandler>.Inst.Forget(Msgs);
		Msgs.Clear();
	}
}

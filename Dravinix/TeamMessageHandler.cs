using System;
using System.Collections.Generic;
using LeanCloud.Realtime;
using XLua;

/// <summary>
/// Team chat: the chat and action messages of the player's team, oldest first, from the time the
/// player joined. The team page hears of new ones through "UpdateTeamMsg" on the next tick.
/// </summary>
[Hotfix]
public class TeamMessageHandler : IMessageHandler
{
	// Null until a team message comes.
	public List<AVIMTypedMessage> Msgs;

	// When the player joined the team (ms); earlier messages are not the player's to read.
	private long _joinTime;

	private int _shownCnt;

	public void Process(AVIMTypedMessage msg)
	{
		if (msg.ServerTimestamp < _joinTime)
		{
			return;
		}
		if (Msgs == null)
		{
			Msgs = new List<AVIMTypedMessage>();
		}
		MessageHandler.Insert(Msgs, msg);
	}

	/// <summary>
	/// Fetches the latest messages of the team conversation, keeping those since joinTime.
	/// </summary>
	public void GetHistoryMessage(string convId, DateTime joinTime)
	{
		_joinTime = (long)(joinTime - TimeManager.UNIX_START).TotalMilliseconds;
		if (!string.IsNullOrEmpty(convId))
		{
			MonoSingleton<MessageHandler>.Inst.GetTeamHistoryMsgs(convId, DateTime.Now);
		}
	}

	/// <summary>
	/// The team chat keeps no unread count (nothing shows one), so there is nothing to clear.
	/// </summary>
	public void ReadMsg()
	{
	}

	public void OnUpdate()
	{
		MessageHandler.NotifyShown(MessageHandler.ShownCount(Msgs), ref _shownCnt, MessengerName.MSG_UpdateTeamMsg);
	}

	public void Clear()
	{
		MonoSingleton<MessageHandler>.Inst.Forget(Msgs);
		Msgs = null;
		_joinTime = 0;
	}
}

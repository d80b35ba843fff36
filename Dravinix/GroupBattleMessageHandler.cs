using System.Collections.Generic;
using XLua;

/// <summary>
/// The group battle conversation, where groups starting a battle are told; each message is handed
/// on through "UpdateGroupBattleMsg" on the next tick.
/// </summary>
[Hotfix]
public class GroupBattleMessageHandler : IMessageHandler
{
	// The group battle conversation, from the login result.
	public static string CurrentConvId;

	private readonly Queue<GroupBattleMessage> _msgs = new Queue<GroupBattleMessage>();

	public void Process(GroupBattleMessage msg)
	{
		_msgs.Enqueue(msg);
	}

	public void Join()
	{
		if (AV.Connected && !string.IsNullOrEmpty(CurrentConvId))
		{
			AV.GetConversation(CurrentConvId).JoinAsync();
		}
	}

	public void OnUpdate()
	{
		while (_msgs.Count > 0)
		{
			Messenger<GroupBattleMessage>.Broadcast(MessengerName.MSG_UpdateGroupBattleMsg, _msgs.Dequeue());
		}
	}
}

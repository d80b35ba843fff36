using System.Collections.Generic;
using XLua;

/// <summary>
/// Invitations of other players into their group's battle; each is handed on through
/// "UpdateBattleInviteMsg" on the next tick.
/// </summary>
[Hotfix]
public class BattleInviteMessageHandler : IMessageHandler
{
	private readonly Queue<BattleInviteMessage> _msgs = new Queue<BattleInviteMessage>();

	public void Process(BattleInviteMessage msg)
	{
		_msgs.Enqueue(msg);
	}

	public void OnUpdate()
	{
		while (_msgs.Count > 0)
		{
			Messenger<BattleInviteMessage>.Broadcast(MessengerName.MSG_UpdateBattleInviteMsg, _msgs.Dequeue());
		}
	}
}

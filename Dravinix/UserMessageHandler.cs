using System.Collections.Generic;
using Dravinix;
using XLua;

/// <summary>
/// Actions sent to this player alone, each telling that a part of the player's data changed on
/// the server; on the next tick that part is asked for again.
/// </summary>
[Hotfix]
public class UserMessageHandler : IMessageHandler
{
	private readonly Queue<UserActionMessage> _msgs = new Queue<UserActionMessage>();

	public void Process(UserActionMessage msg)
	{
		_msgs.Enqueue(msg);
	}

	public void OnUpdate()
	{
		while (_msgs.Count > 0)
		{
			var msg = _msgs.Dequeue();
			switch (msg.Action)
			{
				case "UpdateFriendSys":
					// The first parameter says which part of the friend data changed.
					ProfileMgr.FriendSysProfile.RequestUpdateFriendSys(msg.Params != null && msg.Params.Count > 0 ? msg.Params[0] as string : null);
					break;
				case "UpdateGiftMsg":
					ProfileMgr.GifeMsgProfile.RequestUpdateGiftMsg();
					break;
			}
		}
	}
}

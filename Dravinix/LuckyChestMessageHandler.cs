using System.Collections.Generic;
using XLua;

/// <summary>
/// Lucky chest news of every player, queued for the scrolling notice, which hears of them
/// through "ScrollNotice".
/// </summary>
[Hotfix]
public class LuckyChestMessageHandler
{
	private readonly Queue<LuckyChestMessage> _msgs = new Queue<LuckyChestMessage>();

	public int MsgCnt
	{
		get { return _msgs.Count; }
	}

	public void Process(LuckyChestMessage msg)
	{
		EnqueueMsg(msg);
		Messenger.Broadcast(MessengerName.MSG_ScrollNotice);
	}

	public void EnqueueMsg(LuckyChestMessage msg)
	{
		_msgs.Enqueue(msg);
	}

	public LuckyChestMessage DequeueMsg()
	{
		return _msgs.Dequeue();
	}
}

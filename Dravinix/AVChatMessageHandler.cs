using System.Collections.Generic;
using AVOS;

/// <summary>
/// Message store of the earlier chat: the text messages of the world chat room and of the team
/// conversation as display lists, newest first, the team's join requests, and the unread counts.
/// The chat pages hear of changes through "UpdateGlobalMsg" and "UpdateTeamMsg" (unread count,
/// whether the list changed).
/// </summary>
public class AVChatMessageHandler : MonoBehaviourSingleton<AVChatMessageHandler>
{
	public List<DisplayTextMsg> DisplayGlobalTextMessages = new List<DisplayTextMsg>();

	public List<DisplayTextMsg> DisplayTeamTextMessages = new List<DisplayTextMsg>();

	public List<DisplayTeamRequestMsg> DisplayTeamRequestMessages = new List<DisplayTeamRequestMsg>();

	public int UnreadTeamMessageCount;

	private int unreadGlobalMessageCount;

	public override void Init()
	{
		// The messages outlive scene loads, as AVChatManager does.
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Messages of the world room ("ChatRoom") and of the team ("Group"); one already held (a sent
	/// message, then its copy in history) is updated in place.
	/// </summary>
	public void ProcessMessages(List<AVIMTextMessage> messages)
	{
		bool global = false;
		bool team = false;
		foreach (var message in messages)
		{
			object type;
			message.attributes.TryGetValue("type", out type);
			bool isTeam = "Group".Equals(type);
			if (!isTeam && !"ChatRoom".Equals(type))
			{
				continue;
			}
			var msg = new DisplayTextMsg(message.messageId)
			{
				msg = message.content,
				// Client ids are "{gameSymbol}_{userId}".
				senderId = message.clientId.Substring(message.clientId.LastIndexOf('_') + 1),
				time = message.timestamp,
			};
			object extra;
			if (message.attributes.TryGetValue("extra", out extra))
			{
				msg.UpdateParam(MiniJSON.Json.Deserialize((string)extra) as Dictionary<string, object> ?? new Dictionary<string, object>());
			}
			if (isTeam)
			{
				msg.teamTitle = (int)Singleton<TeamManager>.inst.GetTeamTitle(int.Parse(msg.senderId));
			}
			bool isNew = Add(isTeam ? DisplayTeamTextMessages : DisplayGlobalTextMessages, msg);
			if (isNew && msg.senderId != UserProfile.inst.id.ToString())
			{
				if (isTeam)
				{
					UnreadTeamMessageCount++;
				}
				else
				{
					unreadGlobalMessageCount++;
				}
			}
			team |= isTeam;
			global |= !isTeam;
		}
		if (global)
		{
			RefreshGlobalDisplayMsg();
		}
		if (team)
		{
			RefreshTeamDisplayMsg();
		}
	}

	// Puts msg in time order, newest first; false when the message was held already.
	private static bool Add(List<DisplayTextMsg> msgs, DisplayTextMsg msg)
	{
		var held = msgs.Find(m => m.messageId == msg.messageId);
		if (held != null)
		{
			held.UpdateMsg(msg);
			return false;
		}
		int i = 0;
		while (i < msgs.Count && msgs[i].time > msg.time)
		{
			i++;
		}
		msgs.Insert(i, msg);
		return true;
	}

	public void RefreshGlobalDisplayMsg()
	{
		Messenger<int, bool>.Broadcast("UpdateGlobalMsg", unreadGlobalMessageCount, true);
	}

	/// <summary>
	/// Takes the join requests again from the team (none outside one).
	/// </summary>
	public void RefreshTeamDisplayMsg()
	{
		DisplayTeamRequestMessages.Clear();
		foreach (var data in Singleton<TeamManager>.inst.GetPendingData())
		{
			DisplayTeamRequestMessages.Add(new DisplayTeamRequestMsg
			{
				senderId = data.id.ToString(),
				senderAlias = data.name,
				senderAvatar = data.avatar,
				time = data.time,
				medal = data.medal,
			});
		}
		Messenger<int, bool>.Broadcast("UpdateTeamMsg", UnreadTeamMessageCount, true);
	}

	public void ClearTeamMsg()
	{
		DisplayTeamTextMessages.Clear();
		UnreadTeamMessageCount = 0;
		RefreshTeamDisplayMsg();
	}

	public void ClearChatRoomMsg()
	{
		DisplayGlobalTextMessages.Clear();
		unreadGlobalMessageCount = 0;
		RefreshGlobalDisplayMsg();
	}

	// Messages not yet confirmed by the service.
	public void ClearDraftMsg()
	{
		DisplayGlobalTextMessages.RemoveAll(m => m.isDraft);
		DisplayTeamTextMessages.RemoveAll(m => m.isDraft);
	}

	public void RemoveMessage(string messageId)
	{
		if (DisplayGlobalTextMessages.RemoveAll(m => m.messageId == messageId) > 0)
		{
			RefreshGlobalDisplayMsg();
		}
		if (DisplayTeamTextMessages.RemoveAll(m => m.messageId == messageId) > 0)
		{
			RefreshTeamDisplayMsg();
		}
	}

	public void ClearTeamUnreadMessage()
	{
		UnreadTeamMessageCount = 0;
	}

	public void ClearGlobalUnreadMessage()
	{
		unreadGlobalMessageCount = 0;
	}
}

/*
 * Keeps one persistent component that passes realtime chat messages to per-channel handlers and
 * sends chat, invite and broadcast messages. Construct attaches ProcessMessage to
 * AV.OnMessageReceived, and Release detaches it. Start waits for a connection and an IM client,
 * then requests subscriptions to the system and broadcast-service conversations. Update ticks the
 * channel handlers on a half-second throttle while connected. Conversation ids arrive through the
 * static UpdateSetting, which has to run before the subscribe and send methods that read those
 * ids, and sent or fetched messages are fed back into ProcessMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LeanCloud.Realtime;
using Photon;

using XLua;
using Dravinix;
using Photon;
using UnityEngine;
using Dravinix;
using DG.Tweening;
using UnityEngine.Events;

[Hotfix]
public partial class MessageHandler : MonoSingleton<MessageHandler>
{
	/// <summary>
	/// Each handler is created with the singleton; Update ticks all of them except
	/// LuckyChestMessageHandler, and Clear resets only the team, friend and global chat handlers.
	/// </summary>
	public GlobalChatMessageHandler GlobalChatMessageHandler = new GlobalChatMessageHandler();
	public TeamMessageHandler TeamMessageHandler = new TeamMessageHandler();
	public UserMessageHandler UserMessageHandler = new UserMessageHandler();
	public FriendChatMessageHandler FriendChatMessageHandler = new FriendChatMessageHandler();
	public CmdMessageHandler CmdMessageHandler = new CmdMessageHandler();
	public BattleInviteMessageHandler BattleInviteMessageHandler = new BattleInviteMessageHandler();
	public LuckyChestMessageHandler LuckyChestMessageHandler = new LuckyChestMessageHandler();
	public GroupBattleMessageHandler GroupBattleMessageHandler = new GroupBattleMessageHandler();

	public bool ShowLog = false;

	public HashSet<string> AllMessageDbId = new HashSet<string> ();


	/// <summary>
	/// Removes the subscription added in Construct so a released instance stops receiving message
	/// events.
	/// </summary>
	public override void Release()
	{
		AV.OnMessageReceived -= ProcessMessage;
	}

	/// <summary>
	/// Filled only by UpdateSetting and null until a setting carries the key; the subscribe methods
	/// skip their request while their id is null.
	/// </summary>
	[ShowInInspector("", AttributeColor.Yellow, false)]
	public static string SystemConvId;

	[ShowInInspector("", AttributeColor.Yellow, false)]
	public static string BroadcastConvId;

	[ShowInInspector("", AttributeColor.Yellow, false)]
	public static string BroadcastServiceConvId;

	/// <summary>
	/// Minimum seconds between handler ticks in Update.
	/// </summary>
	private float _updateInterval = 0.5f;
	private float _lastUpdateTime;

	protected override void Construct()
	{
		AV.OnMessageReceived += ProcessMessage;

		this.gameObject.name = "MessageHandler";
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Only this batch path drops LuckyChestMessage instances, so history never reaches the
	/// lucky-chest handling, while single messages from the receive event are not filtered here.
	/// </summary>
	public void ProcessMessages(IEnumerable<IAVIMMessage> messages)
	{
		foreach (var msg in messages)
		{
			if (msg is LuckyChestMessage)
			{
				continue;
			}
			ProcessMessage(msg);
		}
	}

	/// <summary>
	/// Runs as a coroutine, checking once per frame until AV reports a connection and then until
	/// the IM client exists, so the subscribe requests never go out before both are ready.
	/// </summary>
	private IEnumerator Start()
	{
		while (!AV.Connected)
		{
			yield return null;
		}

		while (AV.IMClient == null)
		{
			yield return null;
		}

		SubscribeSysConv();
		SubscribeBroadcastServiceConv();
	}

	private void Update()
	{
		// Example: with the last tick at 10.0 seconds, a frame at 10.4 does nothing, and a frame
		// at 10.6 ticks every handler and sets the last tick to 10.6.
		if (AV.Connected && AV.IMClient != null && Time.time - _lastUpdateTime > _updateInterval)
		{
			_lastUpdateTime = Time.time;

			GlobalChatMessageHandler.OnUpdate ();
			TeamMessageHandler.OnUpdate();
			FriendChatMessageHandler.OnUpdate();
			UserMessageHandler.OnUpdate();
			CmdMessageHandler.OnUpdate ();
			BattleInviteMessageHandler.OnUpdate ();
			GroupBattleMessageHandler.OnUpdate ();
		}
	}

	public void Clear()
	{
		TeamMessageHandler.Clear();
		FriendChatMessageHandler.Clear();
		GlobalChatMessageHandler.Clear();
	}

	public void SubscribeSysConv()
	{
		// The profile flag is set only in the success callback, so a failed request is sent again
		// on the next call, and a succeeded one never is.
		if(SystemConvId != null && !Dravinix.ProfileMgr.LocalUserProfile.GetBool("SubscribeSysConv", false))
		{
			var request = Client.Request("SubscribeSysConv", SystemConvId, Singleton<UserProfile>.Inst.id);
			AsyncJsonRPC.OnRequestSuccess(request, result =>
				{
					Dravinix.ProfileMgr.LocalUserProfile.SetBool("SubscribeSysConv", true);
				});
		}
	}

	public void SubscribeBroadcastServiceConv()
	{
		if(BroadcastServiceConvId != null && !Dravinix.ProfileMgr.LocalUserProfile.GetBool("SubscribeBroadcastServiceConv", false))
		{
			// Same flow as SubscribeSysConv but with the broadcast-service id and its own flag;
			// the request name is still "SubscribeSysConv".
			var request = Client.Request("SubscribeSysConv", BroadcastServiceConvId, Singleton<UserProfile>.Inst.id);
			AsyncJsonRPC.OnRequestSuccess(request, result =>
				{
					Dravinix.ProfileMgr.LocalUserProfile.SetBool("SubscribeBroadcastServiceConv", true);
				});
		}
	}

	/// <summary>
	/// Only keys present in the setting overwrite a value, and missing keys keep the previous id; a
	/// non-string value makes the cast throw.
	/// </summary>
	public static void UpdateSetting(IDictionary<string, object> setting)
	{
		if (setting.ContainsKey("ChatRoomConvId"))
		{
			GlobalChatMessageHandler.CurrentConvId = (string)setting["ChatRoomConvId"];
		}

		if (setting.ContainsKey("SysConvId"))
		{
			SystemConvId = (string)setting["SysConvId"];
		}

		if (setting.ContainsKey("BroadcastConvId"))
		{
			BroadcastConvId = (string)setting["BroadcastConvId"];
		}

		if (setting.ContainsKey("BroadcastServiceConvId"))
		{
			BroadcastServiceConvId = (string)setting["BroadcastServiceConvId"];
		}
		if (setting.ContainsKey("GroupBattleConvId"))
		{
			GroupBattleMessageHandler.CurrentConvId = (string)setting["GroupBattleConvId"];
		}
	}

	public void GetTeamHistoryMsgs(string convId, DateTime toTime)
	{
		// Fetches up to 20 messages before toTime and routes them through ProcessMessages, so
		// lucky-chest messages in the history are dropped.
		AV.GetHistoryMessage(convId, toTime, 20).ContinueWith(t =>
			{
				if (t.IsCompleted)
				{
					ProcessMessages(t.Result);
				}
			});
	}

	public void GetHistoryMsgs(string convId, string msgId, int limit)
	{
		Debug.Log("GetHistoryMsgs : " + convId + " " + msgId + " " + limit);

		AV.GetHistoryMessage(convId, msgId, limit).ContinueWith(t =>
			{
				if (t.IsCompleted)
				{
					ProcessMessages(t.Result);
				}
			});
	}

	public void SendGlobalChatMsgAsync(string text, int senderId, string senderAlias, string senderAvatar, string teamName = null, string teamAvatar = null, Action<bool> onSendResult = null)
	{
		var msg = new GlobalChatMessage
		{
			TextContent = text,
            SenderId = senderId,
            SenderAlias = senderAlias,
			SenderAvatar = senderAvatar,
			SenderTeamName = teamName,
			SenderTeamAvatar = teamAvatar,
			IsVip = Dravinix.ProfileMgr.VipProfile.IsVip(),
		};
		// The value AV.SendChatMessage returns goes straight to ProcessMessage, and onSendResult
		// is only forwarded to that call.
		ProcessMessage(AV.SendChatMessage(msg, false, GlobalChatMessageHandler.CurrentConvId, onSendResult));
	}

	public void SendTeamChatMsg(string text, int senderId, string senderAlias, string senderAvatar, string teamName = null, string teamAvatar = null)
	{
		var msg = new TeamChatMessage
		{
			TextContent = text,
            SenderId = senderId,
            SenderAlias = senderAlias,
			SenderAvatar = senderAvatar,
			SenderTeamName = teamName,
			SenderTeamAvatar = teamAvatar,
			IsVip = Dravinix.ProfileMgr.VipProfile.IsVip(),
			MsgSN = DateTime.Now.Ticks,
		};
		ProcessMessage(AV.SendChatMessage(msg, false, Dravinix.ProfileMgr.TeamProfile.TeamConvId, null));
		// A per-game counter goes up by one on every call, for example from 4 to 5, after the send
		// is issued.
		int sendCount = Dravinix.SGData.GetInt("@sendTeamMsgCount", 0, Dravinix.SGData.DataScope.Game);
		sendCount++;
		Dravinix.SGData.Put("@sendTeamMsgCount", sendCount, Dravinix.SGData.DataScope.Game);
	}

	public void SendFriendChatMsg(string text, int friendId)
	{
		var friend = Dravinix.ProfileMgr.FriendSysProfile.GetFriendInfo(friendId);
		// Sending to someone who is not in the friend list does nothing; the conversation id comes
		// from the friend entry.
		if(friend == null)
		{
			return;
		}
		int senderId = Singleton<UserProfile>.Inst.id;
		string senderAlias = Singleton<UserProfile>.Inst.UserAlias;
		string senderAvatar = Singleton<UserProfile>.Inst.UserAvatar;
		string senderTeamName = Dravinix.ProfileMgr.TeamProfile.TeamName;
		string senderTeamAvatar = Dravinix.ProfileMgr.TeamProfile.TeamAvatar;
		var msg = new FriendChatMessage
		{
			TextContent = text,
            SenderId = senderId,
			SenderAlias = senderAlias,
			SenderAvatar = senderAvatar,
			SenderTeamName = senderTeamName,
			SenderTeamAvatar = senderTeamAvatar,
			IsVip = Dravinix.ProfileMgr.VipProfile.IsVip(),
			MsgSN = DateTime.Now.Ticks,
		};
		ProcessMessage(AV.SendChatMessage(msg, false, friend.convId, null));
		int sendCount = Dravinix.SGData.GetInt("@sendFriendMsgCount", 0, Dravinix.SGData.DataScope.Game);
		sendCount++;
		Dravinix.SGData.Put("@sendFriendMsgCount", sendCount, Dravinix.SGData.DataScope.Game);
	}

	public void SendBattleInviteMsg(string groupId, int position, int[] alternativePositions, Dravinix.GameMode gameMode, int toId)
	{
		// Keeps the host part of the address, for example "host:5055" becomes "host".
		var masterServerIp = PhotonNetwork.ServerAddress.Split(':')[0];
		Client.Request("SendBattleInviteMsg", masterServerIp, Photon.PhotonPlugin.GroupLobbyName, groupId, position, alternativePositions, 
			(int)gameMode, Singleton<UserProfile>.Inst.UserAlias , AV.ClientId, toId);
	}

	public void SendGroupBattleMsg(string groupId, string text, Dravinix.GameMode gameMode)
	{
		try
		{
			// Nothing is sent until UpdateSetting has supplied a group battle conversation id;
			// synchronous exceptions are caught below, and asynchronous faults are logged in the
			// continuation.
			if (!string.IsNullOrEmpty(GroupBattleMessageHandler.CurrentConvId))
			{
				var msg = new GroupBattleMessage
				{
					TextContent = text,
					GroupId = groupId,
					SenderAlias = Singleton<UserProfile>.Inst.UserAlias,
					LobbyName = Photon.PhotonPlugin.GroupLobbyName,
					GameMode = (int)gameMode,
					SenderId = Singleton<UserProfile>.Inst.id,
					MasterServer = PhotonPlugin.MasterServerAddress,
				};

				AV.GetConversation(GroupBattleMessageHandler.CurrentConvId).SendMessageAsync(msg).ContinueWith(t =>
					{
						if (t.IsFaulted)
						{
							AV.LogException(t.Exception);
						}
					});
			}
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}
	}

	[InspectorButton]
	public void SendLuckyChestMsg(string alias, int planeId, bool fromExchange)
	{
		// A sender id of -1 marks no player sender, and the message goes to the server as
		// serialized JSON rather than through a conversation.
		var msg = new LuckyChestMessage
		{
			SenderId = -1,
			SenderAlias = alias,
			LuckyPlane = planeId,
			FromExchange = fromExchange,
		};
		var json = msg.Serialize();
		Client.Request("SendBroadcastServiceMsg", json);

	}
}

/*
 * Connects the chat client's static AVManager events to a singleton that survives scene loads,
 * logs in, joins the world chat room, loads history and sends messages. Login builds a client id
 * from the game symbol and user id. A matching login success sets isLogged, joins the chat room
 * and requests team history. History, received and sent messages all go to
 * AVChatMessageHandler.ProcessMessages, and a failed send removes its draft. Mute state is kept as
 * a server-time deadline that Forbiddened checks.
 */
using AVOS;
using MyDebug;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AVChatManager : MonoSingleton<AVChatManager>
{
	public string chatRoomConvId = string.Empty;

	public string sysConvId = string.Empty;

	/// <summary>
	/// Team conversation whose history was last requested, so GetInitGroupMessages skips a repeat
	/// request for the same id; CleanTeam empties it so the next team can load.
	/// </summary>
	private string currentConvId;

	public bool isLogged;

	/// <summary>
	/// Server time until which sending text is blocked; Forbiddened divides the remaining span by
	/// 60 for display.
	/// </summary>
	private double forbiddenTime;

	/// <summary>
	/// Timestamp of the last accepted mute update; UpdateForbiddenTextTime ignores updates that are
	/// not newer.
	/// </summary>
	private double updateTime;

	/// <summary>
	/// Subscribes the six event handlers that Release removes again.
	/// </summary>
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		AVManager.onLoginSuccessEvent += onLoginSuccessEvent;
		AVManager.onJoinConversationSuccessEvent += onJoinConversationSuccessEvent;
		AVManager.onReceivedEvent += onReceivedEvent;
		AVManager.onSendMessageSuccessEvent += onSendMessageSuccessEvent;
		AVManager.onGetHistoryMessagesSuccessEvent += onGetHistoryMessagesSuccessEvent;
		AVManager.onSendMessageFailedEvent += onSendMessageFailedEvent;
	}

	public void Login()
	{
		UnityEngine.Debug.Log("Chat Login");
		string clientId = GetClientId(UserProfile.inst.id);
		AVBinding.Login(clientId);
	}

	/// <summary>
	/// Acts only when logged in, so repeated calls do nothing; clears team and chat room messages
	/// and drafts.
	/// </summary>
	public void Logout()
	{
		if (isLogged)
		{
			UnityEngine.Debug.Log("Chat Logout");
			isLogged = false;
			AVBinding.Logout();
			CleanTeam();
			CleanChatRoom();
			MonoBehaviourSingleton<AVChatMessageHandler>.inst.ClearDraftMsg();
		}
	}

	public void RefreshTeamDisplayMsg()
	{
		// Leaving a team clears its messages and currentConvId before the handler refreshes.
		if (!Singleton<TeamManager>.inst.IsInTeam)
		{
			CleanTeam();
		}
		MonoBehaviourSingleton<AVChatMessageHandler>.inst.RefreshTeamDisplayMsg();
	}

	private void CleanTeam()
	{
		currentConvId = string.Empty;
		MonoBehaviourSingleton<AVChatMessageHandler>.inst.ClearTeamMsg();
	}

	private void CleanChatRoom()
	{
		MonoBehaviourSingleton<AVChatMessageHandler>.inst.ClearChatRoomMsg();
	}

	public void JoinChatRoom()
	{
		// Requires login and player level 6 or higher, otherwise nothing happens; a successful
		// join then triggers the history request.
		if (isLogged && UserProfile.inst.Level >= 6)
		{
			AVBinding.JoinConversation(chatRoomConvId);
		}
	}

	public void GetInitGroupMessages(string convId)
	{
		// currentConvId is set before the request is sent, so a second call with the same id is
		// skipped until CleanTeam runs.
		if (!string.IsNullOrEmpty(convId) && isLogged && currentConvId != convId)
		{
			UnityEngine.Debug.Log("GetInitGroupMessages");
			currentConvId = convId;
			AVBinding.GetHistoryMessages(convId, 20);
		}
	}

	/// <summary>
	/// For example, game symbol "abc" and user id 42 give "abc_42"; both overloads produce the same
	/// id.
	/// </summary>
	public static string GetClientId(string userId)
	{
		string result = $"{MonoSingleton<GameConfigManager>.inst.Config.gameSymbol}_{userId}";
		return result;
	}

	public static string GetClientId(int userId)
	{
		return GetClientId(userId.ToString());
	}

	private void onLoginSuccessEvent(string clientId)
	{
		MyDebug.Debug.Log("onLoginSuccessEvent : " + clientId);
		// A different client id calls Logout, which has effect only if an earlier login set
		// isLogged.
		if (clientId == GetClientId(UserProfile.inst.id))
		{
			isLogged = true;
			JoinChatRoom();
			if (Singleton<TeamManager>.inst.IsInTeam)
			{
				GetInitGroupMessages(Singleton<TeamManager>.inst.TeamConvId);
			}
		}
		else
		{
			Logout();
		}
	}

	private void onJoinConversationSuccessEvent(string conversationId)
	{
		// Only the world chat room requests history here; team history comes from
		// GetInitGroupMessages.
		if (conversationId == chatRoomConvId)
		{
			AVBinding.GetHistoryMessages(conversationId, 20);
		}
	}

	private void onGetHistoryMessagesSuccessEvent(List<AVIMTextMessage> messages)
	{
		if (messages != null && messages.Count > 0)
		{
			MonoBehaviourSingleton<AVChatMessageHandler>.inst.ProcessMessages(messages);
		}
	}

	private void onReceivedEvent(AVIMTextMessage message)
	{
		if (message != null)
		{
			MonoBehaviourSingleton<AVChatMessageHandler>.inst.ProcessMessages(new List<AVIMTextMessage>
			{
				message
			});
		}
	}

	private void onSendMessageSuccessEvent(AVIMTextMessage message)
	{
		MonoBehaviourSingleton<AVChatMessageHandler>.inst.ProcessMessages(new List<AVIMTextMessage>
		{
			message
		});
	}

	/// <summary>
	/// Capacity 6 matches the most keys that can be added: avatar, name, tag, server and the two
	/// team keys.
	/// </summary>
	public string MakeMsgExtra(bool addServer = false)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>(6)
		{
			{
				"avatar",
				UserProfile.inst.UserAvatar
			},
			{
				"name",
				UserProfile.inst.UserAlias
			},
			{
				"tag",
				"#" + UserProfile.inst.PlayerTag
			}
		};
		if (addServer)
		{
			dictionary.Add("server", ServerSettings.FindRegionOfServerAddress(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress).ToString());
		}
		if (Singleton<TeamManager>.inst.IsInTeam)
		{
			dictionary.Add("teamAvatar", Singleton<TeamManager>.inst.TeamAvatar);
			dictionary.Add("teamName", Singleton<TeamManager>.inst.TeamName);
		}
		return MiniJSON.Json.Serialize(dictionary);
	}

	public void UpdateForbiddenTextTime(string forbiddenTime, double updateTime)
	{
		// A stale update is dropped, e.g. after one at time 100 an update at 90 is ignored; a
		// non-numeric forbiddenTime makes double.Parse throw.
		if (updateTime > this.updateTime)
		{
			this.forbiddenTime = double.Parse(forbiddenTime, System.Globalization.CultureInfo.InvariantCulture);
			this.updateTime = updateTime;
		}
	}

	/// <summary>
	/// Returns true and shows a dialog while muted; for example 200 seconds left gives 3.33, shown
	/// as "3" by the F0 format.
	/// </summary>
	public bool Forbiddened()
	{
		if (MonoBehaviourSingleton<TimeManager>.inst.ServerTime < forbiddenTime)
		{
			MyDebug.Debug.LogError("Forbidden text");
			double num = forbiddenTime - MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
			double num2 = num / 60.0;
			ConfirmDialogPage.Show("Tip", MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ForbiddenTextMsg", num2.ToString("F0")), "OK", null);
			return true;
		}
		return false;
	}

	public void SendWorldMessage(string content)
	{
		// Empty content is ignored; extra carries the sender JSON with the server region, and type
		// "ChatRoom" marks world chat.
		if (!string.IsNullOrEmpty(content))
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>
			{
				{
					"extra",
					MakeMsgExtra(true)
				},
				{
					"type",
					"ChatRoom"
				}
			};
			AVBinding.SendTextMessage(chatRoomConvId, content, dictionary);
		}
	}

	public void SendTeamMessage(string convId, string content)
	{
		// Needs both content and a conversation id; type "Group" marks team chat.
		if (!string.IsNullOrEmpty(content) && !string.IsNullOrEmpty(convId))
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>
			{
				{
					"extra",
					MakeMsgExtra(true)
				},
				{
					"type",
					"Group"
				}
			};
			AVBinding.SendTextMessage(convId, content, dictionary);
		}
	}

	private void onSendMessageFailedEvent(string draftId)
	{
		MonoBehaviourSingleton<AVChatMessageHandler>.inst.RemoveMessage(draftId);
	}

	/// <summary>
	/// True only while the local login flag is set and the binding reports a live connection.
	/// </summary>
	public bool ChatEnable => isLogged && AVBinding.IsConnected();

	private void OnApplicationQuit()
	{
	}

	public override void Release()
	{
		AVManager.onLoginSuccessEvent -= onLoginSuccessEvent;
		AVManager.onReceivedEvent -= onReceivedEvent;
		AVManager.onJoinConversationSuccessEvent -= onJoinConversationSuccessEvent;
		AVManager.onSendMessageSuccessEvent -= onSendMessageSuccessEvent;
		AVManager.onGetHistoryMessagesSuccessEvent -= onGetHistoryMessagesSuccessEvent;
		AVManager.onSendMessageFailedEvent -= onSendMessageFailedEvent;
	}
}

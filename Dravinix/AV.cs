using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LeanCloud.Realtime;
using UnityEngine;

/// <summary>
/// The player's realtime chat client. Made after login under the player's id (with the prefix of
/// the prefab's AVParams), it hands received messages to OnMessageReceived, sends chat messages and
/// fetches history; the login result gives the app's keys.
/// </summary>
public class AV : MonoBehaviour
{
    public AVParams Params;

    public static event Action<IAVIMMessage> OnMessageReceived;

    public static AVIMClient IMClient { get; private set; }

    public static string ClientId { get; private set; }

    public static bool LogoutWhenBattle = true;

    public static bool Connected
    {
        get { return IMClient != null; }
    }

    private static AV _inst;
    private static string _appId;
    private static string _appKey;

    private void Awake()
    {
        _inst = this;
        DontDestroyOnLoad(gameObject);
        LogoutWhenBattle = Params.LogoutWhenBattle;
    }

    /// <summary>
    /// Takes the app's keys from the login result ("AVAppId", "AVAppKey").
    /// </summary>
    public static void UpdateAVSetting(IDictionary<string, object> setting)
    {
        object value;
        if (setting.TryGetValue("AVAppId", out value))
            _appId = (string)value;
        if (setting.TryGetValue("AVAppKey", out value))
            _appKey = (string)value;
    }

    public static void CreatClient(int userId)
    {
        if (IMClient != null)
            return;
        ClientId = _inst.Params.ClientIdPrefix + userId;
        new AVRealtime(_appId, _appKey).CreateClientAsync(ClientId).ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                LogException(t.Exception);
                return;
            }
            IMClient = t.Result;
            IMClient.OnMessageReceived += message =>
            {
                if (OnMessageReceived != null)
                    OnMessageReceived(message);
            };
        });
    }

    public static void Logout()
    {
        if (IMClient == null)
            return;
        IMClient.CloseAsync();
        IMClient = null;
    }

    public static AVIMConversation GetConversation(string convId)
    {
        return IMClient.GetConversation(convId);
    }

    /// <summary>
    /// Hands the message back at once as not yet sent; it counts as sent, and onSendResult hears
    /// so, when the server has it.
    /// </summary>
    public static IAVIMMessage SendChatMessage(ChatMessage msg, bool sent, string convId, Action<bool> onSendResult)
    {
        msg.Sent = sent;
        if (IMClient == null || string.IsNullOrEmpty(convId))
        {
            if (onSendResult != null)
                onSendResult(false);
            return msg;
        }
        GetConversation(convId).SendMessageAsync(msg).ContinueWith(t =>
        {
            msg.Sent = !t.IsFaulted;
            if (t.IsFaulted)
                LogException(t.Exception);
            if (onSendResult != null)
                onSendResult(msg.Sent);
        });
        return msg;
    }

    public static Task<IEnumerable<IAVIMMessage>> GetHistoryMessage(string convId, DateTime toTime, int limit)
    {
        return QueryHistory(convId, null, toTime, limit);
    }

    public static Task<IEnumerable<IAVIMMessage>> GetHistoryMessage(string convId, string msgId, int limit)
    {
        return QueryHistory(convId, msgId, null, limit);
    }

    private static Task<IEnumerable<IAVIMMessage>> QueryHistory(string convId, string msgId, DateTime? toTime, int limit)
    {
        if (IMClient == null)
            return Task.FromResult<IEnumerable<IAVIMMessage>>(new IAVIMMessage[0]);
        return GetConversation(convId).QueryMessageAsync(msgId, toTime, limit);
    }

    public static void LogException(Exception e)
    {
        Debug.LogException(e);
    }
}

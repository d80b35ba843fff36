/*
 * Defines the LeanCloud realtime message types the game sends and receives: chat, lucky chests,
 * team and user actions, battle invites and command text. Each class's AVIMMessageClassName and
 * type number let the library map an incoming payload back to that class. Each
 * AVIMMessageFieldName attribute fixes the payload key its property is stored under. ChatMessage
 * carries the sender details shared by the four chat kinds, while TeamActionMessage and
 * CmdTextMessage are the bases of UserActionMessage and SubCmdTextMessage. Changing a key or a
 * type number changes what is written and what can be read back.
 */
using LeanCloud.Realtime;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 普通聊天消息
/// </summary>
public class ChatMessage : AVIMTypedMessage
{
    /// <summary>
    /// Every new chat message, including each derived kind, starts with Sent set to true unless a
    /// caller or a received payload sets it otherwise.
    /// </summary>
    public ChatMessage()
    {
        Sent = true;
    }

    /// <summary>
    /// 聊天发送成功
    /// </summary>
    [ AVIMMessageFieldName("_sent")]
    public bool Sent { get; set; }

    /// <summary>
    /// 发言人id
    /// </summary>
    [ AVIMMessageFieldName("_senderId")]
    public int SenderId { get; set; }

    /// <summary>
    /// 发言人名字
    /// </summary>
    [ AVIMMessageFieldName("_alias")]
    public string SenderAlias { get; set; }

    /// <summary>
    /// 头像key
    /// </summary>
    [ AVIMMessageFieldName("_avatar")]
    public string SenderAvatar { get; set; }
    /// <summary>
    /// 队伍名
    /// </summary>
    [AVIMMessageFieldName("_teamName")]
    public string SenderTeamName { get; set; }
    /// <summary>
    /// 队伍头像
    /// </summary>
    [AVIMMessageFieldName("_teamAvatar")]
    public string SenderTeamAvatar { get; set; }

    /// <summary>
    /// Declared on the shared base like the other sender fields, so it travels with every chat
    /// kind.
    /// </summary>
    [AVIMMessageFieldName("_isVip")]
    public bool IsVip { get; set; }
}


/// <summary>
/// 队聊Message
/// </summary> 
[AVIMMessageClassName("TeamChatMessage")]
[AVIMTypedMessageTypeIntAttribute(30)]
public class TeamChatMessage : ChatMessage
{
    /// <summary>
    /// 队聊自增序号，用于检测消息丢失
    /// </summary>
    [AVIMMessageFieldName("_sn")]
    public long MsgSN { get; set; }
}

/// <summary>
/// 世界聊天
/// </summary>
[AVIMMessageClassName("GlobalChatMessage")]
[AVIMTypedMessageTypeIntAttribute(31)]
public class GlobalChatMessage : ChatMessage { }

/// <summary>
/// 好友聊天Message
/// </summary>
[AVIMMessageClassName("FriendChatMessage")]
[AVIMTypedMessageTypeIntAttribute(32)]
public class FriendChatMessage : ChatMessage
{
    /// <summary>
    /// 好友聊天自增序号，用于检测消息丢失
    /// </summary>
    [AVIMMessageFieldName("_sn")]
    public long MsgSN { get; set; }
}

/// <summary>
/// 福袋信息
/// </summary>
[AVIMMessageClassName("LuckyChestMessage")]
[AVIMTypedMessageTypeIntAttribute(33)]
public class LuckyChestMessage : ChatMessage
{
    /// <summary>
    /// 福袋内容
    /// </summary>
    [AVIMMessageFieldName("_luckyPlane")]
    public int LuckyPlane { get; set; }
    /// <summary>
    /// 福袋来自兑换
    /// </summary>
    [AVIMMessageFieldName("_fromExchange")]
    public bool FromExchange { get; set; }
}

/// <summary>
/// 队伍行为消息
/// </summary> 
[AVIMMessageClassName("TeamActionMessage")]
[AVIMTypedMessageTypeIntAttribute(40)]
public class TeamActionMessage : AVIMTypedMessage
{
    /// <summary>
    /// 行为名称
    /// </summary>
    [AVIMMessageFieldName("_action")]
    public string Action { get; set; }
    /// <summary>
    /// 参数
    /// </summary>
    [AVIMMessageFieldName("_params")]
    public List<object> Params { get; set; }
}

/// <summary>
/// 用户个性化行为消息
/// </summary> 
[AVIMMessageClassName("UserActionMessage")]
[AVIMTypedMessageTypeIntAttribute(41)]
public class UserActionMessage : TeamActionMessage { }

/// <summary>
/// 主玩家（群主）开启单人对战后，向其它群员发送该消息后，各自连接服务器
/// </summary>
[AVIMMessageClassName("BattleInviteMessage")]
[AVIMTypedMessageTypeIntAttribute(42)]
public class BattleInviteMessage : AVIMTypedMessage
{
    /// <summary>
    /// ServerAddress names the server each invited member connects to, whereas GroupBattleMessage
    /// carries MasterServer instead.
    /// </summary>
    [AVIMMessageFieldName("_serverAddress")]
    public string ServerAddress { get; set; }

    [AVIMMessageFieldName("_gameMode")]
    public int GameMode { get; set; }

    [AVIMMessageFieldName("_lobbyName")]
    public string LobbyName { get; set; }

    /// <summary>
    /// Position is a single int, while AlternativePositions below is an untyped list whose elements
    /// the reader must convert itself.
    /// </summary>
    [AVIMMessageFieldName("_position")]
    public int Position { get; set; }

    [AVIMMessageFieldName("_groupId")]
    public string GroupId { get; set; }

    [AVIMMessageFieldName("_senderAlias")]
    public string SenderAlias { get; set; }

    /// <summary>
    /// Uses the same _clientId key as GroupBattleMessage, but the sender's name here is stored
    /// under _senderAlias, not the _alias key that ChatMessage uses.
    /// </summary>
    [AVIMMessageFieldName("_clientId")]
    public string SenderClientId { get; set; }

    [AVIMMessageFieldName("_alternativePositions")]
    public List<object> AlternativePositions { get; set; }
}

/// <summary>
/// 淘汰赛开始时由服务器发送，群组成员收到此消息后连接新开的对战服务器
/// </summary>
[AVIMMessageClassName("GroupBattleMessage")]
[AVIMTypedMessageTypeIntAttribute(43)]
public class GroupBattleMessage : AVIMTypedMessage
{
    /// <summary>
    /// Sent by the server rather than a group owner, so unlike BattleInviteMessage it has no
    /// Position or ServerAddress, only the master server and lobby.
    /// </summary>
    [AVIMMessageFieldName("_gameMode")]
    public int GameMode { get; set; }

    [AVIMMessageFieldName("_groupId")]
    public string GroupId { get; set; }

    [AVIMMessageFieldName("_masterServer")]
    public string MasterServer { get; set; }

    [AVIMMessageFieldName("_lobbyName")]
    public string LobbyName { get; set; }

    [AVIMMessageFieldName("_senderAlias")] //中转注入
    public string SenderAlias { get; set; }

    [AVIMMessageFieldName("_senderId")] //中转注入
    public int SenderId { get; set; }

    [AVIMMessageFieldName("_clientId")]
    public string SenderClientId { get; set; }
}

/// <summary>
/// Type 12 command message, where Cmd holds the command text and MsgSN reuses the _sn key that the
/// team and friend chat counters use.
/// </summary>
[AVIMMessageClassName("CmdTextMessage")]
[AVIMTypedMessageTypeIntAttribute(12)]
public class CmdTextMessage : AVIMTypedMessage
{
    [AVIMMessageFieldName("_cmd")]
    public string Cmd { get; set; }

    /// <summary>
    /// Compressed is only a flag; nothing here compresses or expands Cmd, so sender and receiver
    /// must agree on how that is done.
    /// </summary>
    [AVIMMessageFieldName("_compressed")]
    public bool Compressed { get; set; }

    //cmd自增编号
    [AVIMMessageFieldName("_sn")]
    public long MsgSN { get; set; }
}

/// <summary>
/// Type 18 extends CmdTextMessage, so it also carries Cmd, Compressed and MsgSN alongside the three
/// fields below.
/// </summary>
[AVIMMessageClassName("SubCmdTextMessage")]
[AVIMTypedMessageTypeIntAttribute(18)]
public class SubCmdTextMessage : CmdTextMessage
{
    [AVIMMessageFieldName("_cmdId")]
    public string CmdId { get; set; }

    /// <summary>
    /// Sequence and Total are plain ints, and no bounds or relation between them are checked here.
    /// </summary>
    [AVIMMessageFieldName("_sequence")]
    public int Sequence { get; set; }

    [AVIMMessageFieldName("_total")]
    public int Total { get; set; }
}

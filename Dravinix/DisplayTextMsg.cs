/*
 * Chat text display message keyed by message id, with team and server details filled from a
 * message's extra dictionary.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DisplayTextMsg : DisplayMsg
{
	public string messageId;

	public int teamId;

	public int teamTitle;

	public bool inTeam;

	public string teamName;

	public string teamAvatar;

	public bool isOperation;

	public string operation;

	public string server;

	public DisplayTextMsg(string messageId)
	{
		this.messageId = messageId;
	}

	/// <summary>
	/// A missing name gives an empty alias and a missing avatar defaults to "1". Team details need
	/// both team keys, otherwise inTeam is false and teamId is reset. server keeps its old value
	/// when the key is absent.
	/// </summary>
	public void UpdateParam(Dictionary<string, object> dict)
	{
		if (dict.ContainsKey("name"))
		{
			senderAlias = dict["name"].ToString();
		}
		else
		{
			senderAlias = string.Empty;
		}
		if (dict.ContainsKey("avatar"))
		{
			senderAvatar = dict["avatar"].ToString();
		}
		else
		{
			senderAvatar = "1";
		}
		if (dict.ContainsKey("teamName") && dict.ContainsKey("teamAvatar"))
		{
			teamName = dict["teamName"].ToString();
			teamAvatar = dict["teamAvatar"].ToString();
			inTeam = true;
		}
		else
		{
			teamId = 0;
			inTeam = false;
		}
		if (dict.ContainsKey("server"))
		{
			server = dict["server"].ToString();
		}
	}

	/// <summary>
	/// Copies only messageId and the base fields; team, server and operation fields keep their
	/// current values.
	/// </summary>
	public void UpdateMsg(DisplayTextMsg msg)
	{
		messageId = msg.messageId;
		this.msg = msg.msg;
		senderId = msg.senderId;
		senderAlias = msg.senderAlias;
		senderAvatar = msg.senderAvatar;
		isDraft = msg.isDraft;
		time = msg.time;
	}
}

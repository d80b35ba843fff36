using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using XLua;

/// <summary>
/// Commands the server sends through the system conversation: Lua scripts, run on the next tick
/// in the order of their numbers. A long command comes in parts (SubCmdTextMessage) and runs once
/// all are in; a compressed one is gzip data in base64.
/// </summary>
[Hotfix]
public class CmdMessageHandler : IMessageHandler
{
	private readonly List<CmdTextMessage> _cmds = new List<CmdTextMessage>();

	// The parts come so far of each command, by command id and then part number.
	private readonly Dictionary<string, SortedDictionary<int, SubCmdTextMessage>> _parts = new Dictionary<string, SortedDictionary<int, SubCmdTextMessage>>();

	public void Process(CmdTextMessage msg)
	{
		var part = msg as SubCmdTextMessage;
		if (part == null)
		{
			_cmds.Add(msg);
			return;
		}
		SortedDictionary<int, SubCmdTextMessage> parts;
		if (!_parts.TryGetValue(part.CmdId, out parts))
		{
			_parts[part.CmdId] = parts = new SortedDictionary<int, SubCmdTextMessage>();
		}
		parts[part.Sequence] = part;
		if (parts.Count == part.Total)
		{
			_parts.Remove(part.CmdId);
			var cmd = new StringBuilder();
			foreach (var p in parts.Values)
			{
				cmd.Append(p.Cmd);
			}
			_cmds.Add(new CmdTextMessage { Cmd = cmd.ToString(), Compressed = part.Compressed, MsgSN = part.MsgSN });
		}
	}

	public void OnUpdate()
	{
		if (_cmds.Count == 0)
		{
			return;
		}
		var cmds = _cmds.ToArray();
		_cmds.Clear();
		Array.Sort(cmds, (a, b) => a.MsgSN.CompareTo(b.MsgSN));
		foreach (var cmd in cmds)
		{
			XLuaEnvManager.Inst.Env.DoString(cmd.Compressed ? Unzip(cmd.Cmd) : cmd.Cmd);
		}
	}

	private static string Unzip(string base64)
	{
		using (var zip = new GZipStream(new MemoryStream(Convert.FromBase64String(base64)), CompressionMode.Decompress))
		using (var reader = new StreamReader(zip, Encoding.UTF8))
		{
			return reader.ReadToEnd();
		}
	}
}

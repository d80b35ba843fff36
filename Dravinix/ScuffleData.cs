using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;


/// <summary>
/// 乱战数据类
/// </summary>
[Serializable]
public class ScuffleData
{
	/// <summary>
    /// ai模板id
    /// </summary>
	private int aiID;
	/// <summary>
    /// 比赛时间
    /// </summary>
	private int gameTime;
	/// <summary>
    /// 敌机型号id集合
    /// </summary>
	private List<int> npcPlaneList;

	/// <summary>
	/// npcPlaneList may be null; NpcCnt treats that as zero enemies.
	/// </summary>
	public ScuffleData (int aiID, int gameTime, List<int> npcPlaneList)
	{
		this.aiID = aiID;
		this.gameTime = gameTime;
		this.npcPlaneList = npcPlaneList;
	}

	private int id;
	private List<string> npcNameList;

	/// <summary>
	/// A row of the older scuffle table, whose NPC planes are named; level, exp and gold are not
	/// kept.
	/// </summary>
	public ScuffleData (int id, int level, List<string> npcNameList, int exp, int gold, int gameTime)
	{
		this.id = id;
		this.npcNameList = npcNameList;
		this.gameTime = gameTime;
	}

	public int Id {
		get {
			return this.id;
		}
	}

	public List<string> NpcNameList {
		get {
			return this.npcNameList;
		}
	}

	public int AiID {
		get {
			return this.aiID;
		}
	}

	public int GameTime {
		get {
			return this.gameTime;
		}
	}

	public List<int> NpcPlaneList {
		get {
			return this.npcPlaneList;
		}
	}
	
	public int NpcCnt {
		get{
			// Guards against null so callers get 0 rather than an exception.
			return npcPlaneList == null ? 0 : npcPlaneList.Count;
		}
	}

	public override string ToString ()
	{
		// The list is logged as JSON.
		return string.Format ("[ScuffleData: aiID={0}, gameTime={1}, npcPlaneList={2}]", aiID, gameTime, Json.Serialize(npcPlaneList));
	}
}

/*
 * Holds one race level's settings: its race type and level, the diamond, gold and three power
 * reward amounts, the NPC limit, the game time and the list of NPC plane IDs. Every value is set
 * once by the constructor and exposed only through getters, so an instance keeps the values it was
 * built with.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;


/// <summary>
/// 竞速赛关卡数据类
/// </summary>
public class LevelRaceData
{
	/// <summary>
	/// 竞速赛类型
	/// </summary>
	private LevelRaceType raceType;
	/// <summary>
	/// 关卡等级
	/// </summary>
	private int level;
	/// <summary>
	/// 钻石奖励
	/// </summary>
	private int diamond;
	/// <summary>
	/// 金币奖励
	/// </summary>
	private int gold;
	/// <summary>
	/// 奖励碎片
	/// </summary>
	private int powerFragment;
	/// <summary>
	/// 奖励晶块
	/// </summary>
	private int powerShard;
	/// <summary>
	/// 奖励水晶
	/// </summary>
	private int powerCrystal;
	/// <summary>
	/// 敌机数量
	/// </summary>
	private int npcLimit;
	/// <summary>
	/// 比赛时间
	/// </summary>
	private int time;
	/// <summary>
	/// 敌机型号id集合
	/// </summary>
	private List<int> planeList;

	public LevelRaceData (LevelRaceType raceType, int level, int diamond, int gold, int powerFragment, int powerShard,
	                      int powerCrystal,int npcLimit, int time, List<int> planeList)
	{
		this.raceType = raceType;
		this.level = level;
		this.diamond = diamond;
		this.gold = gold;
		this.powerFragment = powerFragment;
		this.powerShard = powerShard;
		this.powerCrystal = powerCrystal;
		this.npcLimit = npcLimit;
		this.time = time;
		this.planeList = planeList;
	}

	public LevelRaceType RaceType {
		get {
			return this.raceType;
		}
	}

	public int Level {
		get {
			return this.level;
		}
	}

	public int Diamond {
		get {
			return this.diamond;
		}
	}

	public int Gold {
		get {
			return this.gold;
		}
	}

	public int PowerFragment {
		get {
			return this.powerFragment;
		}
	}

	public int PowerShard {
		get {
			return this.powerShard;
		}
	}

	public int PowerCrystal {
		get {
			return this.powerCrystal;
		}
	}

	/// <summary>
	/// Returns the list passed to the constructor itself, not a copy, so changes made through it
	/// are seen by every holder of this object.
	/// </summary>
	public List<int> PlaneList {
		get {
			return this.planeList;
		}
	}

	public int NpcLimit {
		get {
			return this.npcLimit;
		}
	}

	public int Time {
		get {
			return this.time;
		}
	}

	public override string ToString ()
	{
		// The plane list is written as JSON through MiniJSON, so its IDs appear in the text
		// instead of the list's type name.
		return string.Format ("[LevelRaceData: raceType={0}, level={1}, diamond={2}, gold={3}, powerFragment={4}, powerShard={5}, powerCrystal={6}, npcLimit={7}, time={8}, planeList={9}]", raceType, level, diamond, gold, powerFragment, powerShard, powerCrystal, npcLimit, time, Json.Serialize(planeList));
	}
}

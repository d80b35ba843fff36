using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using MiniJSON;
using XLua;


/// <summary>
/// 竞速赛双倍目标关卡数据
/// </summary>
public class LevelRaceX2LevelData
{
	/// <summary>
	/// 时限
	/// </summary>
	public int time;
	/// <summary>
	/// 目标分
	/// </summary>
	public int targetScore;
	/// <summary>
	/// Ai数量
	/// </summary>
	public int aiAmt;
	/// <summary>
	/// 强制得分概率
	/// </summary>
	public float scoreProb;
	/// <summary>
	/// 最小炮击SI
	/// </summary>
	public float minSI;
	/// <summary>
	/// 最大炮击SI
	/// </summary>
	public float maxSI;
	/// <summary>
	/// AI模版ID
	/// </summary>
	public int aiID;
	/// <summary>
	/// AI分数上限
	/// </summary>
	public int aiMaxScore;
	/// <summary>
	/// AI level and the exp a kill gives, in the older race table
	/// </summary>
	public int aiLev;
	public int aiExp;
	/// <summary>
	/// 钻石奖励
	/// </summary>
	public int diamond;
	/// <summary>
	/// 金币奖励
	/// </summary>
	public int gold;
	/// <summary>
	/// 碎片奖励
	/// </summary>
	public int powerFragment;
	/// <summary>
	/// 晶块奖励
	/// </summary>
	public int powerShard;
	/// <summary>
	/// 水晶奖励
	/// </summary>
	public int powerCrystal;

	public override string ToString ()
	{
		return string.Format ("[LevelRaceX2LevelData: " +
		"time={0}, targetScore={1}, aiAmt={2}, scoreProb={3}, minSI={4}," +
		" maxSI={5}, aiID={6}, aiMaxScore={7}, diamond={8}, gold={9}," +
		" powerFragment={10}, powerShard={11}, powerCrystal={12}]", 
                              				time, targetScore, aiAmt, scoreProb, minSI,
                              				maxSI, aiID, aiMaxScore, diamond, gold,
                              				powerFragment, powerShard, powerCrystal
                             			);
	}
}


/// <summary>
/// Per-tier double-target race data; levelDataList holds levels in order, with level 1 at index 0.
/// </summary>
public class LevelRaceX2Data
{
	public LevelRaceType raceType;
	public bool isOpen;

	public List<LevelRaceX2LevelData> levelDataList = new List<LevelRaceX2LevelData>();

	public LevelRaceX2LevelData GetLevelData(int level)
	{
		// Levels count from 1; 0, negative numbers or anything above the count log an error and
		// return null.
		if (level > 0 && level <= levelDataList.Count)
		{
			return levelDataList[level-1];
		}
		Debug.LogError("level 关卡不存在 : "+level);

		return null;
	}

	public int TotalLevelCnt{
		get{
			return levelDataList.Count;
		}
	}

	public override string ToString ()
	{
		// The list is formatted with its default ToString, so only the type name shows, not its
		// contents.
		return string.Format ("[LevelRaceX2Data: raceType={0}, isOpen={1}, levelDataList={2}]", raceType, isOpen,
		                      levelDataList);
	}
}

/*
 * Tracks the player's progress for each race type in the LEVEL_RACE_X2 mode, separately from
 * LevelRaceRecordMgr but under the same rules. Levels are clamped to LevelRaceX2DataMgr's max,
 * rewards are claimed one level at a time, and the open window is computed from offsets after the
 * week start. LoadRecord resets the types and then reads one JSON object keyed by race-type name.
 * ReceiveReward takes the weekly X2 extra bonus from LevelRaceRecordMgr, so that manager's week
 * data must be generated for the bonus to apply.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using MyDebug;

//关卡竞赛记录保存
public class LevelRaceX2RecordMgr : MonoBehaviour
{
	private string lastWeekFirstDay = string.Empty;				// 服务器本周开始时间
	private int randomSeed = 0;						// 当前随机种子

	#region Mono
	private static LevelRaceX2RecordMgr _inst;
	/// <summary>
	/// Lazily created on first access; Awake re-points it at whichever instance woke last.
	/// </summary>
	public static LevelRaceX2RecordMgr Inst
	{
		get
		{
			if (_inst == null)
			{
				GameObject go = new GameObject("LevelRaceX2RecordMgr");
				_inst = go.AddComponent<LevelRaceX2RecordMgr>();
			}
			return _inst;
		}
	}
	private bool isAwaked = false;
	void Awake()
	{
		if (!isAwaked)
		{
			isAwaked = true;
			DontDestroyOnLoad(gameObject);
		}
		_inst = this;
	}
	#endregion

	#region 成员变量
	private Dictionary<LevelRaceType, int> receivedLevel = new Dictionary<LevelRaceType, int>();
	private Dictionary<LevelRaceType, int> curLevelDic = new Dictionary<LevelRaceType, int>();                                      // 当前等级                          
	private Dictionary<LevelRaceType, int> playTimeDic = new Dictionary<LevelRaceType, int>();                                      // 玩过次数                
	private Dictionary<LevelRaceType, List<string>> planeDic = new Dictionary<LevelRaceType, List<string>>();                                        //X2自选飞机
	#endregion

	#region 核心功能
	public void LoadRecord(string jsonRecord)
	{
		// Resets the types whose underlying values are 0 to 3, so a type missing from the record
		// reads as level 0 with nothing claimed or played.
		for (int cnt = 4, i = 0; i < cnt; i++)
		{
			LevelRaceType raceType = (LevelRaceType)i;
			SetCurLevel(raceType, 0);
			SetReceivedLevel(raceType, 0);
			SetPlayTime(raceType, 0);
		}
		if (!string.IsNullOrEmpty(jsonRecord))
		{
			Dictionary<string, object> dic = Json.Deserialize(jsonRecord) as Dictionary<string, object>;
			foreach (KeyValuePair<string, object> kvPair in dic)
			{
				// Keys must be LevelRaceType names; Enum.Parse throws on any other key.
				LevelRaceType raceType = (LevelRaceType)System.Enum.Parse(typeof(LevelRaceType), kvPair.Key);
				Dictionary<string, object> record = kvPair.Value as Dictionary<string, object>;
				if (record != null)
				{
					if (record.ContainsKey("lev"))
					{
						int curLev = 0;
						if (int.TryParse(record["lev"].ToString(), out curLev))
						{
							// Clamped to 0 through the max level from LevelRaceX2DataMgr.
							SetCurLevel(raceType, curLev);
						}
					}
					if (record.ContainsKey("rcd"))
					{
						int received = 0;
						// A received value of 0 is skipped; the reset above already stored 0.
						if (int.TryParse(record["rcd"].ToString(), out received) && received != 0)
						{
							SetReceivedLevel(raceType, received);
						}
					}
					if (record.ContainsKey("tm"))
					{
						int playTime = 0;
						if (int.TryParse(record["tm"].ToString(), out playTime))
						{
							SetPlayTime(raceType, playTime);
						}
					}
				}
			}
		}
	}
	#endregion

	#region 关卡控制
	/// <summary>
	/// 设置当前关卡
	/// </summary>
	public void SetCurLevel(LevelRaceType raceType, int level)
	{
		// Clamps against the X2 table, so the max for a type here can differ from the one
		// LevelRaceRecordMgr uses for the same type.
		level = Mathf.Clamp(level, 0, DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetMaxLevel(raceType));
		curLevelDic[raceType] = level;
	}

	/// <summary>
	/// 设置已经领取过奖励的最大等级
	/// </summary>
	public void SetReceivedLevel(LevelRaceType raceType, int received)
	{
		receivedLevel[raceType] = received;
	}

	/// <summary>
	/// 设置挑战次数
	/// </summary>
	public void SetPlayTime(LevelRaceType raceType, int playTime)
	{
		playTimeDic[raceType] = playTime;
	}

	/// <summary>
	/// 关卡完成
	/// </summary>
	public void CompletedLevelRace(LevelRaceType raceType)
	{
		int lvl = GetCurLevel(raceType);
		// Stays at the max once it is reached.
		lvl = Mathf.Clamp(lvl + 1, 0, DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetMaxLevel(raceType));
		SetCurLevel(raceType, lvl);
	}

	/// <summary>
	/// 获取当前关卡
	/// </summary>
	public int GetCurLevel(LevelRaceType raceType)
	{
		int ret = 0;
		if (!curLevelDic.TryGetValue(raceType, out ret))
			ret = 0;
		return ret;
	}

	/// <summary>
	/// 获取下一关
	/// </summary>
	public int GetNextLevel(LevelRaceType raceType)
	{
		int associateLev = GetCurLevel(raceType);
		// At least 1 and at most the X2 max.
		return Mathf.Clamp(associateLev + 1, 1, DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetMaxLevel(raceType));
	}

	/// <summary>
	/// 是否重复最后一关
	/// </summary>
	public bool IsRepeatLastLevel(LevelRaceType raceType, int level)
	{
		bool ret = false;
		int maxLevel = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetMaxLevel(raceType);
		// True only for a level at or past the max whose reward has already been claimed.
		if (level >= maxLevel)
		{
			int received = GetReceivedLevel(raceType);
			if (received >= level)
			{
				ret = true;
			}
		}
		return ret;
	}

	/// <summary>
	/// 获取已经领取过奖励的最大等级限制
	/// </summary>
	public int GetReceivedLevel(LevelRaceType raceType)
	{
		int ret = 0;
		if (!receivedLevel.TryGetValue(raceType, out ret))
			ret = 0;
		return ret;
	}

	/// <summary>
	/// 获取挑战次数
	/// </summary>
	public int GetPlayTime(LevelRaceType raceType)
	{
		int ret = 0;
		if (!playTimeDic.TryGetValue(raceType, out ret))
			ret = 0;
		return ret;
	}
	#endregion

	#region 奖励
	/// <summary>
	/// 检查包括自选（空）情况下关卡是否有奖励
	/// </summary>
	public bool HasReward(LevelRaceType raceType)
	{
		return false;
	}

	/// <summary>
	/// 检查包括自选（空）情况下是否有奖励
	/// </summary>
	public bool HasAnyReward()
	{
		// Only types present in curLevelDic are checked; after LoadRecord these include the types
		// with values 0 to 3.
		foreach (KeyValuePair<LevelRaceType, int> kv in curLevelDic)
		{
			if (HasReward(kv.Key))
				return true;
		}
		return false;
	}
	#endregion

	#region 全局进度
	/// <summary>
	/// 计算完成度
	/// </summary>
	public float CalcProgress()
	{
		// The same ratio as LevelRaceRecordMgr.CalcProgress, but against X2 max levels; a zero
		// total gives 0.
		LevelRaceType[] types = new LevelRaceType[] { LevelRaceType.B, LevelRaceType.A, LevelRaceType.S, LevelRaceType.X };
		int count = 0;
		int totalCount = 0;
		for (int i = 0; i < types.Length; i++)
		{
			count += GetCurLevel(types[i]);
			totalCount += DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetMaxLevel(types[i]);
		}
		float ret = 0;
		if (totalCount != 0)
			ret = (float)count / (float)totalCount;
		return ret;
	}

	/// <summary>
	/// 是否通关计算
	/// </summary>
	public bool IsFullPassed(LevelRaceType raceType)
	{
		int lvl = GetCurLevel(raceType);
		int maxLvl = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetMaxLevel(raceType);
		// A type with no X2 data has a max of 0, which counts as passed.
		if (lvl >= maxLvl)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 领取当前关卡已经达到的奖励，领取次数受当前关卡数限制
	/// </summary>
	public void ReceiveReward(LevelRaceType raceType)
	{
		int curLvl = GetCurLevel(raceType);
		int received = GetReceivedLevel(raceType);
		// One level per call while claims are behind the current level: with current 2 and
		// received 0, calls claim 1, then 2, then stop.
		if (received < curLvl)
		{
			received++;
			SetReceivedLevel(raceType, received);
			CostType[] cTypes = new CostType[0];
			int[] costVals = new int[0];

			// LevelRaceRecordMgr draws the X2 bonus with randomSeed + 1. It is null when that week
			// data has not been generated, which gives bonusId -1 and no increase.
			LevelRaceExtraBonus ExtraBonus = LevelRaceRecordMgr.Inst.GetExtraBonus(GameModes.LEVEL_RACE_X2);
			DataMgrSingleton<LevelRaceX2DataMgr>.Inst.CalcBonus(ref cTypes, ref costVals, ExtraBonus, raceType, received);
			int bonusId = ExtraBonus == null? -1 : ExtraBonus.Id;
			for (int i = 0; i < cTypes.Length; i++)
			{
				Cost inc = new Cost(cTypes[i], costVals[i]);
				CostHelper.IncreaseMoney(inc);
			}

			// Sends the same broadcast as the LEVEL_RACE claim, so listeners cannot tell the mode
			// from the message alone.
			MonoSingleton<Client>.inst.Request("ReceiveLevelRaceX2Bonus", raceType.ToString(), bonusId);
			Messenger.Broadcast("ReceivedLevelRaceReward");
		}
	}
	#endregion

	#region 时间
	/// <summary>
	/// 时间上是否开放,显示维护内容
	/// </summary>
	public bool IsComingSoon(LevelRaceType raceType)
	{
		LevelRaceX2Data data = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetLevelRaceX2Data(raceType);
		// Uses the type's "open" flag from the X2 config.
		return !data.isOpen;
	}


	/// <summary>
	/// 计算是否在开放时间
	/// </summary>
	public bool CalcOpenTimeOffset(out int _restTime)
	{
		bool isOpen = false;
		// Uses the X2 open and close offsets but the shared ZoomOffsetSeconds.
		System.DateTime openTime = TimeManager.inst.WeekFirstDay.AddSeconds(DataMgrSingleton<LevelRaceDataMgr>.Inst.OpenOffsetSecondsX2);
		System.DateTime closeTime = TimeManager.inst.WeekFirstDay.AddSeconds(DataMgrSingleton<LevelRaceDataMgr>.Inst.CloseOffsetSecondsX2);
		System.DateTime curTime = TimeManager.UNIX_START.AddSeconds(TimeManager.inst.ServerTime + DataMgrSingleton<LevelRaceDataMgr>.Inst.ZoomOffsetSeconds);

		if (curTime >= openTime && curTime <= closeTime)
		{
			_restTime = (int)(closeTime - curTime).TotalSeconds;
			isOpen = true;
		}
		else
		{
			isOpen = false;
			if (curTime < openTime)
			{
				_restTime = (int)(openTime - curTime).TotalSeconds;
			}
			else
			{
				// After the close, counts to the same open offset one week (604800 seconds) later.
				_restTime = (int)(604800d - (curTime - openTime).TotalSeconds);
			}
		}
		return isOpen;
	}
	#endregion
}

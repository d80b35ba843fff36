/*
 * Keeps the player's progress for each race type in the LEVEL_RACE mode, plus weekly state that
 * both race modes share. LoadWeekInfo and CheckoutThisWeek set a weekly seed. GenerateRandomData
 * turns that seed into AI difficulties for LEVEL_RACE and LEVEL_RACE_X2 and one extra bonus per
 * mode; LevelRaceX2RecordMgr reads its bonus through GetExtraBonus. LoadRecord fills the level,
 * claimed-reward and play-count dictionaries from a server record, and ReceiveReward advances the
 * claim one level at a time. Chosen planes live in planeDic, are saved to the local profile on
 * every ChoosePlane or RemovePlane, and are restored by LoadChoosePlane.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using MyDebug;
using Debug = MyDebug.Debug;

//关卡竞赛记录保存
public class LevelRaceRecordMgr : MonoBehaviour
{
	/// <summary>
	/// Player level needed for CanStartLevelRace to return true; a level of exactly 15 passes.
	/// </summary>
	public const int LEVEL_RACE_LEV = 15;	// 开放等级

	private static LevelRaceRecordMgr _inst;
	/// <summary>
	/// Lazily creates a GameObject carrying this component on first access if no instance has
	/// registered itself in Awake; later reads reuse it.
	/// </summary>
	public static LevelRaceRecordMgr Inst
	{
		get
		{
			if (_inst == null)
			{
				GameObject go = new GameObject("LevelRaceRecordMgr");
				_inst = go.AddComponent<LevelRaceRecordMgr>();
			}
			return _inst;
		}
	}

	private bool isAwaked = false;
	/// <summary>
	/// Marks the object to survive scene loads once per instance, and points _inst at whichever
	/// component woke last, so a second instance replaces the current singleton.
	/// </summary>
	void Awake ()
	{
		if (!isAwaked)
		{
			isAwaked = true;
			DontDestroyOnLoad(gameObject);
		}
		_inst = this;
	}

	// 额外奖励有的本周的数据
	private string lastWeekFirstDay	= string.Empty;				// 服务器本周开始时间
	/// <summary>
	/// Drives GenerateDifficult and GenerateExtraBonus. It comes from the server's "seed" field in
	/// LoadWeekInfo or is rolled with Random.Range(0, 999), which gives 0 to 998. The same seed
	/// reproduces the same weekly draws.
	/// </summary>
	private int randomSeed		= 0;						// 当前随机种子
	/// <summary>
	/// Highest level whose reward has been claimed, per race type; ReceiveReward raises it by one
	/// per call, only while it is below the current level.
	/// </summary>
	private Dictionary<LevelRaceType, int> receivedLevel = new Dictionary<LevelRaceType, int>();
	private Dictionary<LevelRaceType, int> curLevelDic = new Dictionary<LevelRaceType, int>();										// 当前等级
	private Dictionary<LevelRaceType, int> playTimeDic = new Dictionary<LevelRaceType, int>();										// 玩过次数
	/// <summary>
	/// A plane's index in the list is the slot index used by ChoosePlane, RemovePlane and
	/// GetChoosePlane.
	/// </summary>
	private Dictionary<LevelRaceType, List<string>> planeDic = new Dictionary<LevelRaceType, List<string>>();						// （自选）玩家选择的飞机
	/// <summary>
	/// Keyed by "&lt;GameModes&gt;_&lt;LevelRaceType&gt;" strings such as "LEVEL_RACE_B";
	/// GenerateDifficult rebuilds it whenever the week data is generated.
	/// </summary>
	private Dictionary<string, LevelRaceDiff> diffDic = new Dictionary<string, LevelRaceDiff>();									// 难度配置

	/// <summary>
	/// X1 is drawn with randomSeed and X2 with randomSeed + 1; both stay null until
	/// GenerateRandomData first runs, so GetExtraBonus can return null.
	/// </summary>
	private LevelRaceExtraBonus extraBonusX1;		// 额外奖励信息
	private LevelRaceExtraBonus extraBonusX2;		// 额外奖励信息

	/// <summary>
	/// AI难度随机函数，不然每次进入都是一样的
	/// </summary>
	public LevelRaceDiff GetAiDifficult(GameModes levelRaceMode, LevelRaceType _raceType)
	{
		// Enum values concatenate by name, matching the keys GenerateDifficult writes; for example
		// LEVEL_RACE_X2 and S give "LEVEL_RACE_X2_S".
		string key = levelRaceMode + "_" + _raceType;
		if (diffDic.ContainsKey(key))
		{
			return diffDic[key];
		}
		else
		{
			Debug.LogError(key + " 错误 ");
			// A key is missing when no week data has been generated yet or when the mode is not
			// one of the two generated modes. The method then logs and falls back to a difficulty
			// drawn straight from randomSeed, which is the same for every type.
			return DataMgrSingleton<LevelRaceDiffMgr>.Inst.GetDiffWithSeed(randomSeed);
		}
	}

	/// <summary>
	/// 读服务器返回的记录
	/// </summary>
	public void LoadWeekInfo(string jsonRecord)
	{
		// Cleared first, so a record with no "day", or one that is not a JSON object, leaves the
		// week unset, and the next CheckoutThisWeek treats it as a new week.
		lastWeekFirstDay = string.Empty;
		Dictionary<string, object> info = Json.Deserialize(jsonRecord) as Dictionary<string, object>;
		if (info != null)
		{
			if (info.ContainsKey("day"))
			{
				lastWeekFirstDay = info["day"].ToString();
			}
			if (info.ContainsKey("seed"))
			{
				// A "seed" that fails to parse leaves randomSeed at 0, because TryParse writes 0
				// on failure.
				int.TryParse(info["seed"].ToString(), out randomSeed);
			}
			else
			{
				// Without a server seed a local one is rolled; it is not reported to the server
				// here.
				randomSeed = Random.Range(0, 999);
			}
		}
		// Runs even when the JSON did not parse, so difficulties and bonuses are rebuilt from
		// whatever seed is current.
		GenerateRandomData();
	}

	public void LoadRecord(LevelRaceType raceType, string jsonRecord)
	{
		// All three values are reset first, so an empty record, or a missing or unparsable field,
		// leaves that value at 0 rather than at a previous load's value.
		SetCurLevel(raceType, 0);
		SetReceivedLevel(raceType, 0);
		SetPlayTime(raceType, 0);
		if (!string.IsNullOrEmpty(jsonRecord))
		{
			Dictionary<string, object> record = Json.Deserialize(jsonRecord) as Dictionary<string, object>;
			if (record != null)
			{
				if (record.ContainsKey("lev"))
				{
					int curLev = 0;
					// SetCurLevel clamps this to 0 through the max level from LevelRaceDataMgr; a
					// server level of 25 with a max of 20 is stored as 20.
					if (int.TryParse(record["lev"].ToString(), out curLev))
					{
						SetCurLevel(raceType, curLev);
					}
				}
				if (record.ContainsKey("rcd"))
				{
					int received = 0;
					// A received value of 0 is skipped, which changes nothing because the reset
					// above already stored 0.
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

	/// <summary>
	/// 加载选择的飞机
	/// </summary>
	public void LoadChoosePlane()
	{
		// Rebuilds the selection from the local profile. The stored string is a JSON object that
		// maps race-type names to arrays of plane codes.
		planeDic.Clear();
		string serializedData = MonoSingleton<LocalUserProfileManager>.inst.GetString("LevelRacePlaneRecord", string.Empty);
		if (!string.IsNullOrEmpty(serializedData))
		{
			object obj = Json.Deserialize(serializedData);
			if (obj is Dictionary<string, object>)
			{
				Dictionary<string, object> dic  = (Dictionary<string, object>)obj;
				foreach (KeyValuePair<string, object> kv in dic)
				{
					// Keys that are not LevelRaceType names, and values that are not arrays, are
					// skipped.
					if (System.Enum.IsDefined(typeof(LevelRaceType), kv.Key) && kv.Value is List<object>)
					{
						List<object> list = (List<object>)kv.Value;
						LevelRaceType raceType = (LevelRaceType)System.Enum.Parse(typeof(LevelRaceType), kv.Key);
						for (int i = 0; i < list.Count; i++)
						{
							string planeCode = list[i].ToString();
							// An entry is restored only if the player still owns the plane and it
							// is not already chosen for this type. The basic plane is the
							// exception and may repeat.
							if (Singleton<PlaneRecordMgr>.inst.ContainsPlane(planeCode) && CanChoosePlane(raceType, planeCode))
							{
								// Skipped entries shift later ones down: saved [p1, unowned, p3]
								// gives p1 in slot 0 and p3 appended in slot 1. Each call also
								// rewrites the stored string from planeDic as it has been rebuilt
								// so far.
								ChoosePlane(planeCode, raceType, i);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 检查周期，进行相应重构
	/// </summary>
	public void CheckoutThisWeek()
	{
		// The week start is compared as a yyyy-MM-dd string, the same string sent with
		// UpdateWeekInfo and compared against LoadWeekInfo's "day".
		string curWeekFirstDay = TimeManager.inst.WeekFirstDay.ToString("yyyy-MM-dd");
		// Differs when a new week has started or when no day has been loaded yet. In that case a
		// new seed is rolled, the week data is regenerated, and the new day and seed are sent with
		// UpdateWeekInfo.
		if (curWeekFirstDay != lastWeekFirstDay)
		{
			lastWeekFirstDay = curWeekFirstDay;
			randomSeed = Random.Range(0, 999);
			GenerateRandomData();
			MonoSingleton<Client>.inst.RequestWithoutMask("UpdateWeekInfo", lastWeekFirstDay, randomSeed);
		}
	}

	/// <summary>
	/// 随机生成每周一挡的数据
	/// </summary>
	private void GenerateRandomData()
	{
		GenerateDifficult();
		GenerateExtraBonus();
	}
	/// <summary>
	/// 生成难度值
	/// </summary>
	private void GenerateDifficult()
	{
		// Seeding System.Random with the week's seed makes the sequence of Next() values
		// repeatable, so each key gets the same difficulty for the same seed. Reordering the mode
		// or type arrays changes which draw each key receives.
		System.Random random = new System.Random(randomSeed);
		GameModes[] modes = new GameModes[] { GameModes.LEVEL_RACE, GameModes.LEVEL_RACE_X2 };
		diffDic.Clear();
		foreach (GameModes mode in modes)
		{
			LevelRaceType[] types = new LevelRaceType[] { LevelRaceType.B, LevelRaceType.A, LevelRaceType.S, LevelRaceType.X };
			for (int i = 0; i < types.Length; i++)
			{
				string key = mode + "_" + types[i];
				diffDic[key] = DataMgrSingleton<LevelRaceDiffMgr>.Inst.GetDiffWithSeed(random.Next());
			}
		}
	}
	/// <summary>
	/// 生成额外奖励
	/// </summary>
	private void GenerateExtraBonus()
	{
		//X1
		extraBonusX1 = DataMgrSingleton<LevelRaceExtraBonusMgr>.Inst.GetExtraBonusWithSeed(randomSeed);
		//X2
		extraBonusX2 = DataMgrSingleton<LevelRaceExtraBonusMgr>.Inst.GetExtraBonusWithSeed(randomSeed + 1);
	}

	/// <summary>
	/// 额外奖励
	/// </summary>
	public LevelRaceExtraBonus GetExtraBonus(GameModes levelRaceMode)
	{
		// Only the two level race modes have a bonus; any other mode returns null, and so does
		// either mode before GenerateRandomData has run.
		if (levelRaceMode == GameModes.LEVEL_RACE)
			return extraBonusX1;
		else if (levelRaceMode == GameModes.LEVEL_RACE_X2)
			return extraBonusX2;
		else
			return null;
	}

	/// <summary>
	/// 设置当前关卡
	/// </summary>
	public void SetCurLevel(LevelRaceType raceType, int level)
	{
		// If LevelRaceDataMgr has no levels for the type, the max is 0 and the stored level is
		// always 0.
		level = Mathf.Clamp(level, 0, DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMaxLevel(raceType));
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
		// Clamping here and again in SetCurLevel holds the level at the max once it is reached;
		// with max 20, 19 becomes 20 and 20 stays 20.
		lvl = Mathf.Clamp(lvl + 1, 0, DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMaxLevel(raceType));
		SetCurLevel(raceType, lvl);
	}

	/// <summary>
	/// 获取当前关卡
	/// </summary>
	public int GetCurLevel(LevelRaceType raceType)
	{
		int ret = 0;
		// Types that were never set read as 0.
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
		// The lower bound is 1, so a fresh type at level 0 gets 1; at the max the next level stays
		// at the max, so max 20 and current 20 give 20.
		return Mathf.Clamp(associateLev + 1, 1, DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMaxLevel(raceType));
	}

	/// <summary>
	/// 是否重复最后一关
	/// </summary>
	public bool IsRepeatLastLevel(LevelRaceType raceType, int level)
	{
		bool ret = false;
		int maxLevel = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMaxLevel(raceType);
		// True only when the level is at or past the max and its reward has been claimed: max 20,
		// level 20 and received 20 give true; received 19 gives false.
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

	/// <summary>
	/// 选择飞机
	/// </summary>
	public void ChoosePlane(string plane, LevelRaceType raceType, int slotIdx)
	{
		// An unowned plane is rejected with a log and nothing is saved.
		if (!Singleton<PlaneRecordMgr>.inst.ContainsPlane(plane))
		{
			Debug.LogError("No plane :" + plane);
			return;
		}

		List<string> list = GetPlaneList(raceType);
		// A slot past the end appends instead, so with one plane chosen, a request for slot 2
		// lands in slot 1.
		if (list.Count > slotIdx)
		{
			list[slotIdx] = plane;
		}
		else
		{
			list.Add(plane);
		}
		// Saves the whole selection for every race type to the local profile after each change;
		// LoadChoosePlane reads it back.
		MonoSingleton<LocalUserProfileManager>.inst.SetString("LevelRacePlaneRecord", Json.Serialize(planeDic));
	}
	/// <summary>
	/// 反选飞机
	/// </summary>
	public void RemovePlane(LevelRaceType raceType, int slotIdx)
	{
		List<string> list = GetPlaneList(raceType);
		// An out-of-range slot removes the last plane instead. Removal shifts later slots down by
		// one, so removing slot 0 of [a, b, c] leaves b in slot 0.
		if (list.Count > 0)
		{
			if (list.Count > slotIdx)
			{
				list.RemoveAt(slotIdx);
			}
			else
			{
				list.RemoveAt(list.Count - 1);
			}
		}
		MonoSingleton<LocalUserProfileManager>.inst.SetString("LevelRacePlaneRecord", Json.Serialize(planeDic));
	}
	/// <summary>
	/// 获取飞机
	/// </summary>
	public string GetChoosePlane(LevelRaceType raceType, int slotIdx)
	{
		List<string> list = GetPlaneList(raceType);
		// An empty string marks an empty slot.
		if (list.Count > slotIdx)
		{
			return list[slotIdx];
		}
		return string.Empty;
	}

	/// <summary>
	/// 选择飞机列表
	/// </summary>
	private List<string> GetPlaneList(LevelRaceType raceType)
	{
		List<string> list = null;
		// A missing type gets an empty list registered in planeDic, so even a read adds the type
		// to what the next save serializes.
		if (planeDic.ContainsKey(raceType))
		{
			list = planeDic[raceType];
		}
		else
		{
			list = new List<string>();
			planeDic[raceType] = list;
		}
		return list;
	}

	/// <summary>
	/// 是否已经选中飞机
	/// </summary>
	public bool IsChoosedPlane(LevelRaceType raceType, string plane)
	{
		if (!string.IsNullOrEmpty(plane))
		{
			List<string> list = GetPlaneList(raceType);
			if (list.Contains(plane))
				return true;
		}
		return false;
	}

	/// <summary>
	/// 玩家所选飞机是否匹配
	/// </summary>
	public bool IsPlaneMatch(GameModes levelRaceMode, LevelRaceType raceType)
	{
		int count = 0;
		if (planeDic.ContainsKey(raceType))
		{
			List<string> list = planeDic[raceType];
			// Unowned planes are pruned from the list in place before counting; that change is not
			// saved to the profile here.
			VerifyPlaneList(list);
			count = list.Count;
		}

		// LEVEL_RACE needs at least 3 planes and LEVEL_RACE_X2 at least 1; any other mode never
		// matches.
		if (levelRaceMode == GameModes.LEVEL_RACE)
			return count >= 3;
		else if (levelRaceMode == GameModes.LEVEL_RACE_X2)
			return count >= 1;
		return false;
	}

	/// <summary>
	///  清除空飞机
	/// </summary>
	void VerifyPlaneList(List<string> planeList)
	{
		//清除空飞机
		if (planeList != null)
		{
			int i = 0;
			// The index advances only when a plane is kept, because RemoveAt moves the next plane
			// into the current index.
			while (i < planeList.Count)
			{
				string plane = planeList[i];
				if (!Singleton<PlaneRecordMgr>.inst.ContainsPlane(plane))
				{
					planeList.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}
	}

	/// <summary>
	/// 是否可用的飞机
	/// </summary>
	public bool CanChoosePlane(LevelRaceType raceType, string planeCode)
	{
		bool ret = false;
		string basicPlane = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetBasicPlane();
		// The basic plane can fill several slots; any other plane can fill at most one slot per
		// race type.
		if (planeCode == basicPlane)
		{
			ret = true;
		}
		else if (!IsChoosedPlane(raceType, planeCode))
		{
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// 获取槽的Index
	/// </summary>
	public int GetChoosePlaneSlotIdx(LevelRaceType raceType, string planeCode)
	{
		int slotIdx = -1;
		List<string> list = GetPlaneList(raceType);
		// Returns the first matching slot, so a repeated basic plane reports its lowest slot;
		// returns -1 when the plane is not chosen.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == planeCode)
			{
				slotIdx = i;
				break;
			}
		}
		return slotIdx;
	}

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
		// Only race types present in curLevelDic are checked, that is, those set by LoadRecord,
		// SetCurLevel or CompletedLevelRace.
		foreach (KeyValuePair<LevelRaceType, int> kv in curLevelDic)
		{
			if (HasReward(kv.Key))
				return true;
		}
		return false;
	}

	/// <summary>
	/// 开启下级关卡
	/// </summary>
	public bool CanStartLevelRace()
	{
		return UserProfile.inst.Level >= LEVEL_RACE_LEV;
	}

	//======================================================================
	// 宝箱园相关
	//======================================================================

	/// <summary>
	/// 计算完成度
	/// </summary>
	public float CalcProgress()
	{
		// Progress is the sum of current levels over the sum of max levels; levels 3, 0, 5 and 0
		// with a max of 10 each give 8 / 40 = 0.2.
		LevelRaceType[] types = new LevelRaceType[] { LevelRaceType.B, LevelRaceType.A, LevelRaceType.S, LevelRaceType.X };
		int count = 0;
		int totalCount = 0;
		for (int i = 0; i < types.Length; i++)
		{
			count += GetCurLevel(types[i]);
			totalCount += DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMaxLevel(types[i]);
		}
		float ret = 0;
		// A zero total, which happens when no level data is loaded, gives 0 instead of dividing by
		// zero.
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
		int maxLvl = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMaxLevel(raceType);
		// A type with no level data has a max of 0 and counts as fully passed.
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
		// One claim per call, only while claims trail the current level: with current 5 and
		// received 3, calls claim level 4, then level 5, then nothing.
		if (received < curLvl)
		{
			received++;
			SetReceivedLevel(raceType, received);
			CostType[] cTypes = new CostType[0];
			int[] costVals = new int[0];

			LevelRaceExtraBonus ExtraBonus = Inst.GetExtraBonus(GameModes.LEVEL_RACE);
			// Amounts come from LevelRaceX2DataMgr's table for the level being claimed, raised by
			// this week's LEVEL_RACE extra bonus.
			DataMgrSingleton<LevelRaceX2DataMgr>.Inst.CalcBonus(ref cTypes, ref costVals, ExtraBonus, raceType, received);
			int bonusId = ExtraBonus == null ? -1 : ExtraBonus.Id;
			for (int i = 0; i < cTypes.Length; i++)
			{
				Cost inc = new Cost(cTypes[i], costVals[i]);
				// Rewards are added locally before the server request is sent; bonusId is -1 when
				// there is no extra bonus.
				CostHelper.IncreaseMoney(inc);
			}

			MonoSingleton<Client>.inst.Request("ReceiveLevelRaceBonus", raceType.ToString(), bonusId);
			Messenger.Broadcast("ReceivedLevelRaceReward");
		}
	}



	/// <summary>
	/// 时间上是否开放,显示维护内容
	/// </summary>
	public bool IsComingSoon(LevelRaceType raceType)
	{
		return !DataMgrSingleton<LevelRaceDataMgr>.Inst.IsOpen(raceType);
	}


	/// <summary>
	/// 计算是否在开放时间
	/// </summary>
	public bool CalcOpenTimeOffset(out int _restTime)
	{
		bool isOpen = false;
		System.DateTime openTime = TimeManager.inst.WeekFirstDay.AddSeconds(DataMgrSingleton<LevelRaceDataMgr>.Inst.OpenOffsetSeconds);
		System.DateTime closeTime = TimeManager.inst.WeekFirstDay.AddSeconds(DataMgrSingleton<LevelRaceDataMgr>.Inst.CloseOffsetSeconds);
		// The current time is the server's seconds from UNIX_START plus ZoomOffsetSeconds; the
		// open and close times are offsets in seconds from the week start.
		System.DateTime curTime = TimeManager.UNIX_START.AddSeconds(TimeManager.inst.ServerTime + DataMgrSingleton<LevelRaceDataMgr>.Inst.ZoomOffsetSeconds);

		// The window includes both ends. While it is open, _restTime counts down to the close.
		// Before it opens, _restTime counts to the open time, and after it closes, to next week's
		// opening.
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
				// 604800 is 7 × 86400, one week in seconds: with open at 3600 and now at 10800
				// after the week start, 604800 - 7200 = 597600 seconds remain until next week's
				// open.
				_restTime = (int)(604800d - (curTime - openTime).TotalSeconds);
			}
		}
		return isOpen;
	}
}

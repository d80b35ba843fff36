/*
 * Keeps a map from achievement id to state, loaded from JSON, and derives star counts and progress
 * from the achievement config plus live game counters. It shows an unlock popup when a tag's stars
 * increase. Load fills achievementsState, then calls RefreshAchievement. RefreshAchievement runs
 * CalcAchievementDetail over every configured achievement, which promotes any whose counter meets
 * its condition to STATE_WaitReceive, then calls CompareAchievements and ReportAchievement.
 * CompareAchievements compares star counts against a static snapshot shared by all instances,
 * which Reset clears. Every method first forwards to its XLua DelegateBridge field when one is
 * set, and then skips its own body.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
	public class AchievementProfile : JsonProfile, IAchievementProfile
	{
		/// <summary>
		/// Holds the states as of the previous comparison. It is static, so it outlives any one
		/// profile instance and is cleared only by Reset. Null means the next CompareAchievements
		/// seeds it from the current states.
		/// </summary>
		private static Dictionary<int, int> achievementsStateCache = null;

		/// <summary>
		/// Set by CalcAchievementDetail once the tracked counter reaches the configured condition.
		/// Both this and STATE_Received count as reached in IsReachAchievement, and absent ids read
		/// as 0.
		/// </summary>
		public const int STATE_WaitReceive = 1;
		/// <summary>
		/// Only ever read here, arriving through Load. GetActiveAchievementId treats only this
		/// value as finished, so a tag's active id stays on a WaitReceive entry.
		/// </summary>
		public const int STATE_Received = 2;

		/// <summary>
		/// Ids not present in the map are treated as state 0, which is neither reached state.
		/// </summary>
		private Dictionary<int, int> achievementsState;

        private static XLua.DelegateBridge __Hotfix0_Reset;
        private static XLua.DelegateBridge __Hotfix0_Load;
        private static XLua.DelegateBridge __Hotfix0_GetActiveAchievementId;
        private static XLua.DelegateBridge __Hotfix0_GetStarNum;
        private static XLua.DelegateBridge __Hotfix0_GetAchievementState;
        private static XLua.DelegateBridge __Hotfix0_CalcAchievementDetail;
        private static XLua.DelegateBridge __Hotfix0_RefreshAchievement;
        private static XLua.DelegateBridge __Hotfix0_CompareAchievements;
        private static XLua.DelegateBridge __Hotfix0_NeedPopAchievementUI;
        private static XLua.DelegateBridge __Hotfix0_IsReachAchievement;
        private static XLua.DelegateBridge __Hotfix0_GetWaitReceiveAchiCnt;
        private static XLua.DelegateBridge __Hotfix0_GetAchievementCurrentValue;
        private static XLua.DelegateBridge __Hotfix0_ReportAchievement;

        public AchievementProfile() : base()
        {
            this.achievementsState = new Dictionary<int, int>();
        }

		public static void Reset()
		{
            XLua.DelegateBridge a = __Hotfix0_Reset;
            if (a != null)
            {
                a.__Gen_Delegate_Imp4(); return;
            }

            // Makes the next CompareAchievements reseed the snapshot from the current states, so
            // that comparison finds no star increase and shows no popup.
            achievementsStateCache = null;
		}

		protected override void Load(string jsonContent)
		{
            XLua.DelegateBridge a = __Hotfix0_Load;
            if (a != null)
            {
                a.__Gen_Delegate_Imp60(this, jsonContent); return;
            }

            // Cleared first so that ids missing from the new JSON do not survive from a previous
            // load.
            achievementsState.Clear();
			try
			{
				// The expected shape is a JSON object whose keys are numeric ids; for example
				// {"301":2} sets id 301 to STATE_Received. Any other top-level shape leaves the
				// map empty. A non-numeric key or value throws, which stops the loop but keeps the
				// entries already added.
				var profileJson = MiniJSON.Json.Deserialize(jsonContent);
				var profHash = profileJson as Dictionary<string, object>;
				if (profHash != null)
				{
					foreach (var kvp in profHash)
					{
						int id = int.Parse(kvp.Key);
						int val = Convert.ToInt32(kvp.Value);
						achievementsState[id] = val;
					}
				}
			}
			catch (Exception ex)
			{
				Debugger.LogError(ex.StackTrace);
			}
			// Runs even after a parse failure, so states are recomputed from live counters and the
			// snapshot comparison happens on every load.
			RefreshAchievement();
		}

		// 获取该类型成就第一个未完成的成就，如果所有成就均完成，则返回最高级的成就
		public int GetActiveAchievementId(string achievementTag)
		{
            XLua.DelegateBridge a = __Hotfix0_GetActiveAchievementId;
            if (a != null)
            {
                return (int)a.__Gen_Delegate_Imp276(this, achievementTag);
            }

            // -1 is returned only when the tag has no configured achievements. With states
            // [Received, WaitReceive, 0], the loop stops at the second id. With all three
            // Received, the else branch returns the last id.
            int achievementId = -1;
			var achievementList = CfgDataCollection.GetAchievementCfgData(true).GetAchievementList(achievementTag);
			for (int i = 0; i < achievementList.Count; i++)
			{
				var id = achievementList[i].id;
				var state = GetAchievementState(id);
				if (state != STATE_Received)
				{
					achievementId = id;
					break;
				}
				else  // 最高级的成就
				{
					if (i == achievementList.Count - 1)
					{
						achievementId = id;
					}
				}
			}

			return achievementId;
		}

		public int GetStarNum(string achievementTag)
		{
            XLua.DelegateBridge a = __Hotfix0_GetStarNum;
            if (a != null)
            {
                return (int)a.__Gen_Delegate_Imp276(this, achievementTag);
            }

            var achievementList = CfgDataCollection.GetAchievementCfgData(true).GetAchievementList(achievementTag);
			// Counts every entry of the tag in a reached state, so unclaimed WaitReceive entries
			// still count as stars. Only stored states are read; progress is not recomputed here.
			var starNum = 0;
			for (int i = 0; i < achievementList.Count; i++)
			{
				var id = achievementList[i].id;
				int state = GetAchievementState(id);
				if (IsReachAchievement(state))
				{
					starNum++;
				}
			}

			return starNum;
		}

		private int GetAchievementState(int id)
		{
            XLua.DelegateBridge a = __Hotfix0_GetAchievementState;
            if (a != null)
            {
                return (int)a.__Gen_Delegate_Imp109(this, id);
            }

            // TryGetValue already yields 0 on a miss, and 0 is outside both reached states.
            int state = 0;
			if (!achievementsState.TryGetValue(id, out state))
			{
				state = 0;
			}

			return state;
		}
        public void CalcAchievementDetail(int id, out int state, out int targetValue, out int currentValue, out float progress)
        {
            XLua.DelegateBridge a = __Hotfix0_CalcAchievementDetail;
            if (a != null)
            {
                a.__Gen_Delegate_Imp897(this, id, out state, out targetValue, out currentValue, out progress); return;
            }

            // Outputs are zeroed first, so an id missing from config returns state 0 and progress
            // 0 without touching the map.
            state = 0;
			targetValue = 0;
			currentValue = 0;
			progress = 0.0f;

			var achievement = CfgDataCollection.GetAchievementCfgData(true).GetAchievement(id);
			if (achievement == null)
			{
				return;
			}

			state = GetAchievementState(id);
			targetValue = achievement.condition;

			// Reached achievements report full progress and skip the counter lookup, and the
			// stored state is never lowered here.
			if (IsReachAchievement(state))
			{
				currentValue = targetValue;
				progress = 1.0f;
			}
			else
			{
				// The counter is chosen by the achievement's tag, not its id, so every level of a
				// tag shares one counter and differs only by its condition.
				currentValue = GetAchievementCurrentValue(achievement.tag);

				// Progress is not clamped: with a target of 50, a current value of 20 gives 0.4
				// and a current value of 60 gives 1.2.
				if (targetValue != 0)
				{
					progress = (float)currentValue / (float)targetValue;
				}
				else
				{
					progress = 0.0f;
				}

				// The promotion is written back into achievementsState, so callers that only want
				// details, such as GetWaitReceiveAchiCnt, also change state. With a condition of 0
				// and a counter of 0, progress stays 0 but the state still becomes WaitReceive.
				if (currentValue >= targetValue)
				{
					state = STATE_WaitReceive;
					achievementsState[id] = state;
				}
			}
		}

		public void RefreshAchievement()
		{
            XLua.DelegateBridge a = __Hotfix0_RefreshAchievement;
            if (a != null)
            {
                a.__Gen_Delegate_Imp70(this); return;
            }

            // Promotes all configured achievements before the comparison, so CompareAchievements
            // sees the new star counts.
            var tagList = CfgDataCollection.GetAchievementCfgData(true).GetAllAchievementTag();
			foreach (var tag in tagList)
			{
				var list = CfgDataCollection.GetAchievementCfgData(true).GetAchievementList(tag);
				for (int i = 0; i < list.Count; i++)
				{
					var id = list[i].id;

					int state;
					int targetValue;
					int currentValue;
					float progress;

					CalcAchievementDetail(id, out state, out targetValue, out currentValue, out progress);
				}
			}

			CompareAchievements();
			ReportAchievement();
		}

		private void CompareAchievements()
		{
            XLua.DelegateBridge a = __Hotfix0_CompareAchievements;
            if (a != null)
            {
                a.__Gen_Delegate_Imp70(this); return;
            }

            // The first call after Reset copies the already-promoted states, so fromStar equals
            // toStar for every tag and nothing is queued.
            if (achievementsStateCache == null)
			{
				achievementsStateCache = new Dictionary<int, int>();
				foreach (var kvp in this.achievementsState)
				{
					achievementsStateCache[kvp.Key] = kvp.Value;
				}
			}

			var tagList = CfgDataCollection.GetAchievementCfgData(true).GetAllAchievementTag();
			var infoToShow = new Queue<UnlockAchievementInfo>();
			foreach (var tag in tagList)
			{
				// fromStar counts reached entries of this tag in the snapshot, and toStar counts
				// them in the current state. For example, a snapshot count of 1 and a current
				// count of 3 queue one entry showing 1 to 3 stars.
				int fromStar = 0;
				var list = CfgDataCollection.GetAchievementCfgData(true).GetAchievementList(tag);
				for (int i = 0; i < list.Count; i++)
				{
					var id = list[i].id;
					int oldState = 0;
					if (!achievementsStateCache.TryGetValue(id, out oldState))
					{
						oldState = 0;
					}
					if (IsReachAchievement(oldState))
					{
						fromStar++;
					}
				}

				int toStar = GetStarNum(tag);
				if (toStar > fromStar)
				{
					UnlockAchievementInfo info = new UnlockAchievementInfo();
					info.name = LocalizeUtils.GetAchievementName(tag);
					info.fromStar = fromStar;
					// A tag with a single achievement is displayed as going straight to 3 stars
					// rather than to 1.
					if (list.Count == 1)
					{
						info.toStar = 3;
					}
					else
					{
						info.toStar = toStar;
					}
					infoToShow.Enqueue(info);
				}
			}
            //保留一个缓存 把成就收集状态更新至同步
			foreach (var kvp in this.achievementsState)
			{
				// The snapshot is brought up to date after the comparison, so the same increase is
				// not shown twice. Cached ids that are absent from the current state keep their
				// old value.
				achievementsStateCache[kvp.Key] = kvp.Value;
			}

			if (infoToShow.Count > 0)
			{
				// Queued entries are dropped when neither MonoSingleton<Han> nor
				// MonoSingleton<BattleManager> exists. Because the snapshot has already moved on,
				// they are not offered again.
				if (NeedPopAchievementUI())
				{
                    PageParam _PageTemp = new PageParam();
					// The whole queue is handed to the page under the key "info".
					_PageTemp["info"] = infoToShow;
     
					PageMgr.ShowBlockPage("PopPage_Achieve", _PageTemp);
				}
			}
		}

		private bool NeedPopAchievementUI()
		{
            XLua.DelegateBridge a = __Hotfix0_NeedPopAchievementUI;
            if (a != null)
            {
                return (bool)a.__Gen_Delegate_Imp67(this);
            }

            return MonoSingleton<Han>.Exist() || MonoSingleton<BattleManager>.Exist();
		}

		private bool IsReachAchievement(int achievementState)
		{
            XLua.DelegateBridge a = __Hotfix0_IsReachAchievement;
            if (a != null)
            {
                return (bool)a.__Gen_Delegate_Imp303(this, achievementState);
            }

            // Any other value, including 0 for unknown ids, means not reached.
            if (achievementState == STATE_Received || achievementState == STATE_WaitReceive)
			{
				return true;
			}

			return false;
		}

		public int GetWaitReceiveAchiCnt()
		{
            XLua.DelegateBridge a = __Hotfix0_GetWaitReceiveAchiCnt;
            if (a != null)
            {
                return (int)a.__Gen_Delegate_Imp57(this);
            }

            // Counting goes through CalcAchievementDetail, so an achievement whose counter has
            // just met its condition is promoted and counted in this same call.
            // CompareAchievements is not triggered.
            var wait_cnt = 0;
			var tagList = CfgDataCollection.GetAchievementCfgData(true).GetAllAchievementTag();
			foreach (var tag in tagList)
			{
				var list = CfgDataCollection.GetAchievementCfgData(true).GetAchievementList(tag);
				for (int i = 0; i < list.Count; i++)
				{
					var id = list[i].id;
					int state;
					int targetValue;
					int currentValue;
					float progress;
					CalcAchievementDetail(id, out state, out targetValue, out currentValue, out progress);
					if (state == STATE_WaitReceive)
					{
						wait_cnt++;
					}
				}
			}
			return wait_cnt;
		}

		private int GetAchievementCurrentValue(string achievementTag)
		{
            XLua.DelegateBridge a = __Hotfix0_GetAchievementCurrentValue;
            if (a != null)
            {
                return (int)a.__Gen_Delegate_Imp276(this, achievementTag);
            }

            int value = 0;
			// Unknown tags fall through and give 0, which leaves such achievements unreached
			// unless their condition is 0 or less.
			switch (achievementTag)
			{
				case "Start":
					value = CareerRecordMgr.Inst.GetTotalStar();
					break;
				case "Career":
					value = CareerRecordMgr.Inst.GetPerfectCareerStage();
					break;
				case "BossKill":
					value = CareerRecordMgr.Inst.GetCompleteBossCnt();
					break;
				case "PVP1Kill":
					value = ProfileMgr.GameEtcProfile.PVP1Kill;
					break;
				case "PVP2Kill":
					value = ProfileMgr.GameEtcProfile.PVP2Kill;
					break;
				case "PVPWinCount":
					value = ProfileMgr.GameEtcProfile.RankModeWinCnt;
					break;
				case "VSPoint":
					value = Singleton<UserProfile>.Inst.VSPoint;
					break;
				case "CritCount":
					value = ProfileMgr.GameEtcProfile.CritCount;
					break;
				case "TotleFlyTime":
					value = ProfileMgr.GameEtcProfile.TotleFlyTime;
					break;
				case "Exp":
					value = Singleton<UserProfile>.Inst.Exp;
					break;
				case "Tech":
					value = ProfileMgr.TechnologyProfile.GetFullTechCount();
					break;
				case "A":
					value = ProfileMgr.PlaneProfile.GetOwnedPlaneCount(PlaneCategory.A);
					break;
				case "S":
					value = ProfileMgr.PlaneProfile.GetOwnedPlaneCount(PlaneCategory.S);
					break;
				case "SurvivalMaxWave":
					value = ProfileMgr.GameEtcProfile.SurvivalMaxWave;
					break;
				case "X":
					value = ProfileMgr.PlaneProfile.GetOwnedPlaneCount(PlaneCategory.X);
					break;
				case "SurvivalKill":
					value = ProfileMgr.GameEtcProfile.SurvivalKill;
					break;
				case "Engine":
					value = ProfileMgr.EquipmentProfile.GetOwnedEquipmentMaxStar(EquipmentType.Engine);//引擎最高星级
					break;
				case "Airfoil":
					value = ProfileMgr.EquipmentProfile.GetOwnedEquipmentMaxStar(EquipmentType.Airfoil);//机翼最高星级
					break;
				case "Armor":
					value = ProfileMgr.EquipmentProfile.GetOwnedEquipmentMaxStar(EquipmentType.Armor);//装甲最高星级
					break;
				case "Mission":
					value = ProfileMgr.NavalBattleProfile.GetPassedMissionCntBysequence();
					break;
			}
			return value;
		}

		private void ReportAchievement()
		{
            XLua.DelegateBridge a = __Hotfix0_ReportAchievement;
            if (a != null)
            {
                a.__Gen_Delegate_Imp70(this); return;
            }

            try
			{
				// Walks the stored state of every configured achievement. Any exception from the
				// config lookup is logged with its stack trace and not rethrown.
				var tagList = CfgDataCollection.GetAchievementCfgData(true).GetAllAchievementTag();
				foreach (var tag in tagList)
				{
					var list = CfgDataCollection.GetAchievementCfgData(true).GetAchievementList(tag);
					for (int i = 0; i < list.Count; i++)
					{
						var achievement = list[i];
						int state = GetAchievementState(achievement.id);
						if (IsReachAchievement(state))
						{
						}
					}
				}
			}
			catch (Exception ex)
			{ 
				UnityEngine.Debug.LogError("调用社交成就第三方接口发生错误!");
				UnityEngine.Debug.LogError(ex.StackTrace);
			}
		}
	}

	/// <summary>
	/// Holds the data for one popup entry, built in CompareAchievements: a tag's localized name and
	/// its star counts before and after the change.
	/// </summary>
	public class UnlockAchievementInfo
	{
		public string name;

		public int fromStar;
		
		public int toStar;
	}
}

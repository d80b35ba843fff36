/*
 * Tracks, for each naval battle mission, the server time at which its reward resets. Each value is
 * kept both in memory and in the local user profile under "NB_rwd_rst_" plus the mission id.
 * LoadRewardResetTime rebuilds the in-memory table from the profile, and GetTimeDelayToResetReward
 * computes the time left. SetRewardTime restarts a mission's clock at server time plus six hours.
 */
using System.Collections.Generic;

public class NavalBattleRewardTimeMgr
{
	const int RESET_INTERVAL = 6;
	static NavalBattleRewardTimeMgr _inst = null;
	NavalBattleRewardTimeMgr (){ }
	
	public static NavalBattleRewardTimeMgr Inst{
		get{
			if(_inst == null) {
				_inst = new NavalBattleRewardTimeMgr();
			}
			return _inst;
		}
	}

	Dictionary<string, double> timeDic = new Dictionary<string, double> ();

	public void LoadRewardResetTime(){
		timeDic.Clear ();
		int missionCnt = DataMgrSingleton<NavalBattleDataMgr>.Inst.MissionCnt;
		double defaultTime = GetDefaultResetTime ();
		for (int missionID=1; missionID <= missionCnt; missionID++) {
			//有过挑战记录才需要检查
			bool passed = NavalBattleRecordMgr.Inst.IsMissionPassedCurrent(missionID);
			if(passed){
				string recordKey = GetRecordKey(missionID);
				string timeStr = MonoSingleton<LocalUserProfileManager>.inst.GetString(recordKey,string.Empty);

				//预创建，会被服务端覆盖
				timeDic[recordKey] = defaultTime;

				if(!string.IsNullOrEmpty(timeStr)){
					double time = 0;
					// A stored value that fails to parse leaves the default set just above in
					// memory, while the profile keeps the unreadable text.
					if(double.TryParse(timeStr,out time)){
						timeDic[recordKey] = time;
					}
				}
				else{
					MonoSingleton<LocalUserProfileManager>.inst.SetString(recordKey,defaultTime.ToString());
				}
			}
		}
	}

	/// <summary>
	/// 获取情况奖励计时，奖励时距离期望奖励时间还有多久
	/// </summary>
	public double GetTimeDelayToResetReward(int missionID){
		// This check uses IsMissionPassedIncludeOnce, while LoadRewardResetTime uses
		// IsMissionPassedCurrent, so a mission's entry may be created here on first query instead.
		bool passed = NavalBattleRecordMgr.Inst.IsMissionPassedIncludeOnce (missionID);
		double delay = 0d;
		string recordKey = GetRecordKey(missionID);

		if(passed){
			double time;
			if(!timeDic.TryGetValue(recordKey, out time)){
				time = GetDefaultResetTime();
				timeDic[recordKey] = time;
				MonoSingleton<LocalUserProfileManager>.inst.SetString(recordKey,time.ToString());
			}
			// The delay is the reset time minus the current server time, so it turns negative once
			// the reset time has passed.
			delay = time - MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
		}
		//传送门点通过后续的点是被块挡住的，不允许打开计时宝箱。
		else{
			delay = 0d;
		}
		return delay;
	}

	/// <summary>
	/// 请求服务器，将此关的奖励重置
	/// </summary>
	public void RequestServerResetReward(int missionID){
		MonoSingleton<Client>.inst.RequestWithoutMask("ResetNBReward", new object[]{missionID});
	}

	/// <summary>
	/// 设置当前时间为此关奖励的初始时间
	/// </summary>
	/// <param name="missionID">Mission I.</param>
	public void SetRewardTime(int missionID){
		string recordKey = GetRecordKey(missionID);
		double time = GetDefaultResetTime();
		timeDic[recordKey] = time;
		MonoSingleton<LocalUserProfileManager>.inst.SetString(recordKey,time.ToString());
	}

	string GetRecordKey(int missionID){
		return "NB_rwd_rst_"+missionID;
	}

	double GetDefaultResetTime(){
		// 6 * 60 * 60 = 21600 is added to ServerTime, which treats ServerTime as seconds.
		return MonoBehaviourSingleton<TimeManager>.inst.ServerTime + RESET_INTERVAL * 60 * 60;
	}
}

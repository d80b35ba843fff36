/*
 * Chooses between the two level race profiles, LevelRaceProfile for GameMode.LEVEL_RACE and
 * LevelRaceX2Profile for GameMode.LEVEL_RACE_X2, and forwards open-time, progress and pass queries
 * to the right one. When both profiles report being open, the first profile always wins. Methods
 * that take a GameMode fall back to a fixed answer for any other mode.
 */
using System.Linq;
using UnityEngine;
using MiniJSON;


namespace Dravinix
{
	/// <summary>
	/// 硬核挑战赛 组合辅助类
	/// </summary>
	public class LevelRaceProfileHelper
	{
		public static readonly LevelRaceType[] AllTypesArr = { LevelRaceType.B, LevelRaceType.A, LevelRaceType.S, LevelRaceType.X};

		#region 静态方法

		/// <summary>
		/// 计算开放时间,输出剩余开放时间 
		///		闯关赛优先
		/// </summary>
		/// <param name="_restTime">Rest time.</param>
		public static bool CalcOpenTimeOffset(out int _restTime)
		{
			int restTime_A;
			bool bIsOpen_A = ProfileMgr.LevelRaceProfile.CalcOpenTimeOffset(out restTime_A);
			int restTime_B = 0;
			bool bIsOpen_B = false;
			// The second profile is asked only while the first is closed; otherwise restTime_B
			// stays 0 and is never used.
			if (!bIsOpen_A)
			{

				bIsOpen_B = ProfileMgr.LevelRaceX2Profile.CalcOpenTimeOffset(out restTime_B);
			}

			var bIsOpenTime = bIsOpen_A || bIsOpen_B;
			// With both profiles closed, the smaller wait is reported: rest times of 3600 and 1200
			// give 1200.
			if(!bIsOpenTime)
			{
				//均未开放时间 输出最近的解锁时间
				_restTime = Mathf.Min(restTime_A, restTime_B);//取最近事件
			}
			else
			{
				//开放时间 输出开放中活动的剩余时间
				_restTime = bIsOpen_A ? restTime_A : restTime_B;
			}

			return bIsOpenTime;
		}

		/// <summary>
		/// 基于时间开启的模式.优先闯关
		/// </summary>
		public static GameMode GetOpenLevelRaceMode()
		{
			// The rest time is discarded; only the open flag matters here.
			int unused = 0;
			bool bOpen = ProfileMgr.LevelRaceProfile.CalcOpenTimeOffset(out unused);
			if(bOpen) return GameMode.LEVEL_RACE;
			// The priority matches CalcOpenTimeOffset, and GameMode.NULL means neither profile is
			// open.
			return ProfileMgr.LevelRaceX2Profile.CalcOpenTimeOffset(out unused) 
				? GameMode.LEVEL_RACE_X2	
				: GameMode.NULL;
		}
		
		/// <summary>
		/// 是否是即将开放
		/// </summary>
		/// <param name="levelRaceType"></param>
		/// <param name="raceType"></param>
		/// <returns></returns>
		public static bool IsComingSoon(GameMode levelRaceType, LevelRaceType raceType)
		{
			
			
			if(levelRaceType == GameMode.LEVEL_RACE)
			{
				return ProfileMgr.LevelRaceProfile.IsComingSoon(raceType);
			}
			else if(levelRaceType == GameMode.LEVEL_RACE_X2)
			{
				return ProfileMgr.LevelRaceX2Profile.IsComingSoon(raceType);
			}
			// Modes other than the two race modes count as coming soon.
			return true;
		}

		public static float CalcProgress()
		{
			var levelRaceMode = GetOpenLevelRaceMode();

			if(levelRaceMode == GameMode.LEVEL_RACE)
			{
				return ProfileMgr.LevelRaceProfile.CalcProgress();
			}
			else if(levelRaceMode == GameMode.LEVEL_RACE_X2)
			{
				return ProfileMgr.LevelRaceX2Profile.CalcProgress();
			}
			// Progress is 0 when neither profile is open.
			return 0f;
		}
		
		/// <summary>
		/// 总等级是否全部通过
		/// </summary>
		/// <param name="levelRaceMode"></param>
		/// <param name="raceType"></param>
		/// <returns></returns>
		public static bool IsFullPassed(GameMode levelRaceMode, LevelRaceType raceType)
		{
			if(levelRaceMode == GameMode.LEVEL_RACE)
			{
				return ProfileMgr.LevelRaceProfile.IsFullPassed(raceType);
			}
			else if(levelRaceMode == GameMode.LEVEL_RACE_X2)
			{
				return ProfileMgr.LevelRaceX2Profile.IsFullPassed(raceType);
			}
			// Other modes count as fully passed.
			return true;
		}
		
		/// <summary>
		/// 是否在指定奖池开放时间
		/// </summary>
		/// <param name="levelRaceMode"></param>
		/// <returns></returns>
		public static bool IsInOpenTime(GameMode levelRaceMode)
		{
			int arestTime = 0;
			if(levelRaceMode == GameMode.LEVEL_RACE)
			{
				return ProfileMgr.LevelRaceProfile.CalcOpenTimeOffset(out arestTime);
			}
			if(levelRaceMode == GameMode.LEVEL_RACE_X2)
			{
				return ProfileMgr.LevelRaceX2Profile.CalcOpenTimeOffset(out arestTime);
			}
			// Other modes are never in open time.
			return false;
		}
		
		#endregion
	}
}

/*
 * Tracks the daily share task: the last share time, a received flag, today's share count and a
 * lifetime total, all loaded from a profile dictionary. GetActivePeriodTaskState and
 * GetTodaySharedCount treat the stored count as today's only when the last share falls on the
 * current local day. ReceiveActivePeriodReward sends the claim request only in the CanReceive
 * state. On success it continues on the caller's synchronization context into
 * HandleAfter_ReceiveDailyShareRwd, which shows a fixed reward popup and logs analytics. Every
 * method is forwarded to its static XLua bridge when that bridge is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using LeanCloud.Realtime;
using XLua;

namespace Dravinix
{
    public class DailyShareProfile : IShareRwdProfile
    {
		/// <summary>
		/// Epoch seconds of the last share (key "tm"). The user zone offset is added before day
		/// comparisons.
		/// </summary>
		private double lastShareTime;
		/// <summary>
		/// Zero means today's share reward is unclaimed; any other value means it has been claimed.
		/// </summary>
		private int received;
		/// <summary>
		/// Shares counted on the day of lastShareTime (key "amt").
		/// </summary>
		private int count;
		/// <summary>
		/// Lifetime share count (key "tc"). It is returned as stored, with no day check.
		/// </summary>
		private int totalCount;

        public DailyShareProfile()
        {
			if (_c__Hotfix0_ctor != null)
			{
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
                return;
			}
        }

        public void LoadProfile(Dictionary<string, object> dict)
        {
			if (__Hotfix0_LoadProfile != null)
			{
                __Hotfix0_LoadProfile.__Gen_Delegate_Imp60(this, dict);
                return;
			}

			// All fields are zeroed first, so null input, or a throw before a key is read, leaves
			// the defaults.
			lastShareTime = 0;
			received = 0;
			count = 0;
			totalCount = 0;

			try
			{
				if (dict != null)
				{
					lastShareTime = dict.TryGetDouble("tm", 0);
					received = dict.TryGetInt("rcv", 0);
					count = dict.TryGetInt("amt", 0);
					totalCount = dict.TryGetInt("tc", 0);
				}
			}
			catch (Exception)
			{
			}
        }
        public RewardTaskState GetActivePeriodTaskState()
        {
			if (__Hotfix0_GetActivePeriodTaskState != null)
			{
                return __Hotfix0_GetActivePeriodTaskState.__Gen_Delegate_Imp901(this);
			}

			DateTime now = TimeManager.Inst.ClientTrustyNowTime;
			DateTime lastReceive = TimeManager.UNIX_START.AddSeconds(lastShareTime + Singleton<UserProfile>.Inst.Zone);
			// An old share day, or zero shares today, both give Unfinish. For example, count 2
			// from yesterday still reads as Unfinish.
			if (!TimeManager.IsSameDay(lastReceive, now) || count < 1)
			{
				return RewardTaskState.Unfinish;
			}
			else
			{
				// Reached only when at least one share happened today. The flag then decides
				// between claimable and claimed.
				if (received == 0)
				{
					return RewardTaskState.CanReceive;
				}
				else
				{
					return RewardTaskState.Received;
				}
			}
        }
        public int GetTodaySharedCount()
        {
			if (__Hotfix0_GetTodaySharedCount != null)
			{
                return __Hotfix0_GetTodaySharedCount.__Gen_Delegate_Imp57(this);
			}

			DateTime now = TimeManager.Inst.ClientTrustyNowTime;
			DateTime lastReceive = TimeManager.UNIX_START.AddSeconds(lastShareTime + Singleton<UserProfile>.Inst.Zone);
			// A count saved on an earlier day is reported as 0 rather than the stored value.
			if (!TimeManager.IsSameDay(lastReceive, now))
			{
				return 0;
			}
			else
			{
				return count;
			}
        }
        public void ReceiveActivePeriodReward()
        {
			if (__Hotfix0_ReceiveActivePeriodReward != null)
			{
                __Hotfix0_ReceiveActivePeriodReward.__Gen_Delegate_Imp70(this);
                return;
			}

			// The state gate keeps requests from going out when nothing is claimable. No local
			// field is changed here, so the state stays CanReceive until new profile data is
			// loaded.
			if (GetActivePeriodTaskState() == RewardTaskState.CanReceive)
			{
				// The continuation is scheduled on the current synchronization context, and a
				// faulted task rethrows when Result is read inside the try.
				Client.Request("ReceiveDailyShareRwd").ContinueWith(task =>
				{
					try
					{
						if (task.Result.Success)
						{
							HandleAfter_ReceiveDailyShareRwd();
						}
					}
					catch (Exception e)
					{
						Debug.LogError(e.StackTrace);
					}
				}, TaskScheduler.FromCurrentSynchronizationContext());
			}
        }
        private void HandleAfter_ReceiveDailyShareRwd()
        {
			if (__Hotfix0_HandleAfter_ReceiveDailyShareRwd != null)
			{
                __Hotfix0_HandleAfter_ReceiveDailyShareRwd.__Gen_Delegate_Imp70(this);
                return;
			}

			// The popup shows a fixed 100 gold and appears only while the daily active page is
			// open.
			if (PageMgr.IsPageActice("Task_DailyActivePage"))
			{
				ChestRewardResponseItem rewardItem = new ChestRewardResponseItem();
				rewardItem.resId = "gold";
				rewardItem.amount = 100;

				GA.GameAnalysis.ActivityTotalRwd(new List<ChestRewardResponseItem> { rewardItem });
				PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", new List<ChestRewardResponseItem> { rewardItem }));
			}
        }
        public int GetTotalSharedCount()
        {
			if (__Hotfix0_GetTotalSharedCount != null)
			{
                return __Hotfix0_GetTotalSharedCount.__Gen_Delegate_Imp57(this);
			}

			return totalCount;
        }

		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_LoadProfile;
		private static DelegateBridge __Hotfix0_GetActivePeriodTaskState;
		private static DelegateBridge __Hotfix0_GetTodaySharedCount;
		private static DelegateBridge __Hotfix0_ReceiveActivePeriodReward;
		private static DelegateBridge __Hotfix0_HandleAfter_ReceiveDailyShareRwd;
		private static DelegateBridge __Hotfix0_GetTotalSharedCount;
	}
}

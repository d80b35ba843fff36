/*
 * Tracks which daily time-window rewards were claimed today, using a bitmask keyed by period id
 * and a last-claim timestamp, both read from a profile dictionary. GetPeriodState compares the
 * trusted client time of day with each configured window's start offset and length, and clears the
 * mask first when the last claim was not today. ReceiveDailyPeriodRwd stamps the claim time and
 * sends the request. On success it continues on the caller's synchronization context into
 * HandleAfter_ReceiveDailyPeriodRwd, which shows the reward popup and logs analytics. Each method
 * first checks its static XLua bridge; when that is set, the call is forwarded and the C# body is
 * skipped.
 */
using GameFramework;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Dravinix;
using XLua;

namespace Dravinix
{
    public class DailyPeriodRwdProfile : Dravinix.IDailyPeriodRwdProfile
    {
		/// <summary>
		/// Seconds since the Unix epoch (key "tm"). The user's zone offset is added to it before
		/// any same-day check.
		/// </summary>
		private double lastReceiveTime;
		/// <summary>
		/// Bit n is set when the period whose id is n has been claimed (key "rcv").
		/// </summary>
		private int receiveMask;

        public DailyPeriodRwdProfile()
        {
			if (_c__Hotfix0_ctor != null)
			{
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
                return;
			}
        }

        public void LoadProfile(Dictionary<string, object> content)
        {
			if (__Hotfix0_LoadProfile != null)
			{
                __Hotfix0_LoadProfile.__Gen_Delegate_Imp60(this, content);
                return;
			}

			// Both fields are reset first, so null content leaves them at zero. A throw while
			// reading keeps whatever was assigned before it.
			lastReceiveTime = 0;
			receiveMask = 0;

			try
			{
				if (content != null)
				{
					lastReceiveTime = content.TryGetDouble("tm", 0);
					receiveMask = content.TryGetInt("rcv", 0);
				}
			}
			catch (Exception)
			{
			}
        }
        public DailyPeriodRwdState GetPeriodState(int periodId)
        {
			if (__Hotfix0_GetPeriodState != null)
			{
                return __Hotfix0_GetPeriodState.__Gen_Delegate_Imp900(this, periodId);
			}

			DateTime now = TimeManager.Inst.ClientTrustyNowTime;
			DailyPeriodRwdCfgItem period = CfgDataCollection.GetDailyPeriodRwdCfgData().GetPeriod(periodId);
			if (period == null)
			{
				return DailyPeriodRwdState.TimeNotArrived;
			}

			// The zone seconds are added to the epoch so that both times are compared as local
			// calendar days.
			DateTime lastReceive = TimeManager.UNIX_START.AddSeconds(lastReceiveTime + Singleton<UserProfile>.Inst.Zone);
			if (!TimeManager.IsSameDay(lastReceive, now))
			{
				// Clearing here makes yesterday's claims read as unclaimed. A state query
				// therefore also changes the stored fields.
				receiveMask = 0;
				lastReceiveTime = 0;
			}

			// Seconds since midnight; for example, 09:30:15 gives 32400 + 1800 + 15 = 34215.
			int timeOffset = now.Hour * 60 * 60 + now.Minute * 60 + now.Second;
			if (timeOffset < period.startOffset)
			{
				// 没开始时，直接显示“尚未开始”
				return DailyPeriodRwdState.TimeNotArrived;
			}

			// For example, id 3 gives 1 << 3 = 8. Ids 0 to 30 map to distinct positive bits, which
			// the > 0 test below relies on.
			int targetMask = 1 << (int)period.id;
			bool received = false;
			if ((receiveMask & targetMask) > 0)
			{
				received = true;
			}

			// The comparison is strict, so at exactly startOffset + sustain the window still
			// counts as open.
			if (timeOffset > period.startOffset + period.sustain)
			{
				// 已过期，已经领取【已完成】,没有领取【已过期】
				return received ? DailyPeriodRwdState.Received : DailyPeriodRwdState.Passed;
			}

			// 没领取【可领取】,已领取【已完成】
			return received ? DailyPeriodRwdState.Received : DailyPeriodRwdState.CanReceive;
        }
        public void ReceiveDailyPeriodRwd(int periodId)
        {
			if (__Hotfix0_ReceiveDailyPeriodRwd != null)
			{
                __Hotfix0_ReceiveDailyPeriodRwd.__Gen_Delegate_Imp58(this, periodId);
                return;
			}

			// The server timestamp is stored before the reply arrives, so the same-day check
			// treats today as the claim day at once.
			lastReceiveTime = TimeManager.Inst.ServerTimestamp;
			// The continuation runs on the calling thread's synchronization context, so popups are
			// raised there. Calling this from a thread without a context makes
			// FromCurrentSynchronizationContext throw.
			Client.Request("ReceiveDailyPeriodRwd", periodId).ContinueWith(task =>
			{
				try
				{
					// Reading Result rethrows a faulted request, and the catch below logs its
					// stack trace.
					if (task.Result.Success)
					{
						HandleAfter_ReceiveDailyPeriodRwd(periodId);
					}
				}
				catch (Exception e)
				{
					Debugger.LogError(e.StackTrace);
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
        }
        private void HandleAfter_ReceiveDailyPeriodRwd(int periodId)
        {
			if (__Hotfix0_HandleAfter_ReceiveDailyPeriodRwd != null)
			{
                __Hotfix0_HandleAfter_ReceiveDailyPeriodRwd.__Gen_Delegate_Imp58(this, periodId);
                return;
			}

			// The popup appears only while the daily active page is open, but the analytics call
			// at the end always runs.
			if (PageMgr.IsPageActice("Task_DailyActivePage"))
			{
				DailyPeriodRwdCfgItem period = CfgDataCollection.GetDailyPeriodRwdCfgData().GetPeriod(periodId);
				if (period != null)
				{
					string rwd = period.reward;
					// The reward is "resource:amount"; for example, "gold:50" gives resId "gold"
					// and amount 50.
					string[] rwdData = rwd.Split(':');

					ChestRewardResponseItem rewardItem = new ChestRewardResponseItem();
					rewardItem.resId = rwdData[0];
					rewardItem.amount = int.Parse(rwdData[1]);

					GA.GameAnalysis.ActivityTotalRwd(new List<ChestRewardResponseItem> { rewardItem });
					PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", new List<ChestRewardResponseItem> { rewardItem }));
				}
			}

			GA.GameAnalysis.GA_DailyPeriod(periodId);
        }

		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_LoadProfile;
		private static DelegateBridge __Hotfix0_GetPeriodState;
		private static DelegateBridge __Hotfix0_ReceiveDailyPeriodRwd;
		private static DelegateBridge __Hotfix0_HandleAfter_ReceiveDailyPeriodRwd;
	}
}

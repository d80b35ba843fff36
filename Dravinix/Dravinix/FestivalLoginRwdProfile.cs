/*
 * Tracks progress through a festival's daily login rewards: the festival id, the time of the last
 * claim in Unix seconds, and how many days have been claimed. GetActiveRewardDayIdx gives the next
 * day to claim and how long to wait. As a side effect, it resets progress when the active
 * festival's id differs from the stored one. ReceiveFestivalLoginRwd sends the claim. On success,
 * it reads that day's reward string from config to show a popup and log analytics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using XLua;

namespace Dravinix
{
    [Hotfix]
	public class FestivalLoginRwdProfile : IFestivalLoginRwdProfile
	{
        private int id;
        private double lastReceiveTime;
        private int receivedDayIdx;
	
		public FestivalLoginRwdProfile()
		{
		}

		public void LoadProfile(Dictionary<string, object> content)
        {
            this.id = 0;
            this.lastReceiveTime = 0;
            this.receivedDayIdx = 0;

            try
            {
                Dictionary<string, object> dict = content;
                if (dict != null)
                {
                    this.id = DataUtil.TryGetInt(dict, "id");
                    this.lastReceiveTime = DataUtil.TryGetDouble(dict, "tm");
                    this.receivedDayIdx = DataUtil.TryGetInt(dict, "day");
                }
            }
            catch (Exception e)
            {
            }

            // A negative day count from the save is raised to 0.
            if (this.receivedDayIdx < 0)
            {
                this.receivedDayIdx = 0;
            }
        }

        public int GetActiveRewardDayIdx(out double timeToWait)
        {
            timeToWait = 0;
            DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
            FestivalLoginCfgItem cfg = CfgDataCollection.GetFestivalLoginRwdCfgData().GetActiveFestival(nowTime);
            if (cfg == null)
            {
                // -1 means no festival is active.
                return -1;
            }

            if (cfg.id != this.id)
            {
                this.lastReceiveTime = 0;
                this.receivedDayIdx = 0;
            }

            // Days are numbered from 1: after claiming 2 days, day 3 is next.
            int theActiveRewardDayIdx = this.receivedDayIdx + 1;
            // The zone offset is added in seconds before the calendar-day comparison. A stored
            // time of 0 lands on the epoch, so a fresh profile never waits.
            DateTime lastReceiveTimeValue = TimeManager.UNIX_START.AddSeconds(this.lastReceiveTime + UserProfile.Inst.Zone);
            if (!TimeManager.IsSameDay(lastReceiveTimeValue, nowTime))
            {
                timeToWait = 0;
            }
            else
            {
                // Already claimed today, so the wait is the time left until tomorrow.
                timeToWait = TimeManager.Inst.SecondsToTomorrow;
            }

            return theActiveRewardDayIdx;
        }

        public void ReceiveFestivalLoginRwd(int dayIdx)
        {
            DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
            FestivalLoginCfgItem cfg = CfgDataCollection.GetFestivalLoginRwdCfgData().GetActiveFestival(nowTime);
            if (cfg == null)
            {
                return;
            }

            // The day index is passed through as given. The continuation runs on the captured
            // synchronization context.
            Client.Request("ReceiveFestivalLoginRwd", cfg.id, dayIdx).ContinueWith(task =>
            {
                try
                {
                    if (task.Result.Success)
                    {
                        this.HandleAfter_ReceiveFestivalLoginRwd(dayIdx);
                    }
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.LogError(e.StackTrace);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void HandleAfter_ReceiveFestivalLoginRwd(int dayIdx)
        {
            DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
            FestivalLoginCfgItem cfg = CfgDataCollection.GetFestivalLoginRwdCfgData().GetActiveFestival(nowTime);
            if (cfg == null)
            {
                return;
            }

            if (PageMgr.IsPageActice("Task_DailyActivePage"))
            {
                List<ChestRewardResponseItem> rewardList = new List<ChestRewardResponseItem>();

                // dayIdx is 1-based, so day 3 reads rewardList[2]. A string like "x:5,y:10"
                // becomes two items with amounts 5 and 10. A part without ":" or with a
                // non-numeric amount throws, and that exception is caught and logged by the
                // continuation.
                string[] strRewardArray = cfg.rewardList[dayIdx - 1].Split(',');
                for (int i = 0, icount = strRewardArray.Length; i < icount; ++i)
                {
                    string strReward = strRewardArray[i];
                    string[] strResArray = strReward.Split(':');

                    ChestRewardResponseItem item = new ChestRewardResponseItem();
                    item.resId = strResArray[0];
                    item.amount = Int32.Parse(strResArray[1]);
                    rewardList.Add(item);
                }

                GA.GameAnalysis.ActivityTotalRwd(rewardList);
                PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", rewardList));
            }


            // Sent whenever a festival is active, whether or not the popup was shown.
            GA.GameAnalysis.GA_ReceiveFestivalLoginRwd(cfg.id, dayIdx);
        }
	}
}

/*
 * Drives a daily sign-in track. It stores the last claimed day index (1-based), the reward scheme
 * and the claim time, and looks up the scheme's reward list in config. GetCurrentDayIdx works out
 * the next day to claim and whether today is still open. TryRefreshRefreshDailySignRwd asks the
 * server to restart once every day is claimed and a new day has begun. ReceiveDailySignRwd updates
 * the index and time locally, checks whether a plane reward is already owned, and sends the
 * request. On success, HandleAfterReceiveSuccess shows the popup, triggers the plane notice and
 * logs analytics. Each method defers to its static XLua bridge when that bridge is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dravinix;
using XLua;

namespace Dravinix
{
    public class DailySignRwdProfile : Dravinix.IDailySignRwdProfile
    {
		/// <summary>
		/// Number of days claimed so far, which is also the 1-based index of the last claimed day
		/// (key "day").
		/// </summary>
		private int receivedDayIdx;
		/// <summary>
		/// Index of the reward list in config (key "sch"). It is replaced on load by the config's
		/// VerifySchemeIdx result.
		/// </summary>
		private int rewardScheme;
		private double lastReceiveTime;

        public DailySignRwdProfile()
        {
			if (_c__Hotfix0_ctor != null)
			{
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
                return;
			}
        }

        public int RewardScheme
        {
            get
            {
				if (__Hotfix0_get_RewardScheme != null)
				{
                    return __Hotfix0_get_RewardScheme.__Gen_Delegate_Imp57(this);
				}

				return rewardScheme;
            }
        }
        public void LoadProfile(Dictionary<string, object> dict)
        {
			if (__Hotfix0_LoadProfile != null)
			{
                __Hotfix0_LoadProfile.__Gen_Delegate_Imp60(this, dict);
                return;
			}

			// Fields are zeroed before parsing, so null input leaves day 0, scheme 0 and no claim
			// time.
			receivedDayIdx = 0;
			rewardScheme = 0;
			lastReceiveTime = 0;

			try
			{
				if (dict != null)
				{
					receivedDayIdx = dict.TryGetInt("day", 0);
					rewardScheme = dict.TryGetInt("sch", 0);
					lastReceiveTime = dict.TryGetDouble("tm", 0);

					rewardScheme = CfgDataCollection.GetDailySignRwdCfgData().VerifySchemeIdx(rewardScheme);
				}
			}
			catch (Exception)
			{
			}
        }
        public int GetCurrentDayIdx(out bool canReceiveToday)
        {
			if (__Hotfix0_GetCurrentDayIdx != null)
			{
                return __Hotfix0_GetCurrentDayIdx.__Gen_Delegate_Imp902(this, out canReceiveToday);
			}

			canReceiveToday = false;

			// Completed track: with 7 rewards and receivedDayIdx 7, dayIdx 8 exceeds 7. The method
			// returns 7 and canReceiveToday stays false.
			int dayIdx = receivedDayIdx  + 1;
			
			// 从配置里拿每日签到的签到数量
			List<string> rewards = CfgDataCollection.GetDailySignRwdCfgData().GetRewardsWithScheme(rewardScheme);
			if (dayIdx > rewards.Count)
			{
				return rewards.Count;
			}

			dayIdx = receivedDayIdx;
			var now = TimeManager.Inst.ClientTrustyNowTime;
			var lastReceiveDate = TimeManager.UNIX_START.AddSeconds(lastReceiveTime + Singleton<UserProfile>.Inst.Zone);

			// With receivedDayIdx 3, a last claim yesterday returns 4 and true, while a claim
			// earlier today returns 3 and false.
			if (!TimeManager.IsSameDay(now, lastReceiveDate))
			{
				canReceiveToday = true;
				dayIdx = receivedDayIdx + 1;
			}

			return dayIdx;
        }
        public void TryRefreshRefreshDailySignRwd()
        {
			if (__Hotfix0_TryRefreshRefreshDailySignRwd != null)
			{
                __Hotfix0_TryRefreshRefreshDailySignRwd.__Gen_Delegate_Imp70(this);
                return;
			}

			// 从配置里拿每日签到的签到数量
			List<string> rewards = CfgDataCollection.GetDailySignRwdCfgData().GetRewardsWithScheme(rewardScheme);
			// While days remain on the track, no refresh is needed, whatever the date.
			if (receivedDayIdx < rewards.Count)
			{
				// 如果 idx没完就不用刷新
				return;
			}

			var now = TimeManager.Inst.ClientTrustyNowTime;
			var lastReceive = TimeManager.UNIX_START.AddSeconds(lastReceiveTime + Singleton<UserProfile>.Inst.Zone);

			// 过天的话，刷新重新领取
			if (!TimeManager.IsSameDay(now, lastReceive))
			{
				// Fire-and-forget: the reply is not awaited and no local field changes here.
				Client.Request("RefreshDailySignRwd");
			}
        }
        public void ReceiveDailySignRwd(int idx)
        {
			if (__Hotfix0_ReceiveDailySignRwd != null)
			{
                __Hotfix0_ReceiveDailySignRwd.__Gen_Delegate_Imp58(this, idx);
                return;
			}

			{
				// The index and time are set before the reply, so GetCurrentDayIdx reports today
				// as claimed at once.
				receivedDayIdx = idx;
				lastReceiveTime = TimeManager.Inst.ServerTimestamp;

				// Ownership is read before the request is sent, so it reflects the state before
				// this claim. The closure carries it into the success handler.
				var isConvert = false;
                // 领取前检查用户拥有此飞机
                {
					// idx is the 1-based day and the reward list is 0-based, hence idx - 1.
					string reward = CfgDataCollection.GetDailySignRwdCfgData().GetDailyReward(rewardScheme, idx - 1);
					if (reward.StartsWith("FJ_"))
					{
						// For example, "FJ_12:1" splits to "FJ_12", then to "12", giving planeId
						// 12.
						int planeId = int.Parse(reward.Split(':')[0].Split('_')[1]);
						isConvert = ProfileMgr.PlaneProfile.ContainsPlane(planeId);
					}
				}

				Client.Request("ReceiveDailySignRwd", idx).ContinueWith(t =>
				{
					try
					{
						if (t.Result.Success)
						{
							HandleAfterReceiveSuccess(idx, isConvert);
						}
					}
					catch (Exception e)
					{
						UnityEngine.Debug.LogError(e.StackTrace);
					}
				}, TaskScheduler.FromCurrentSynchronizationContext());
			}
        }

        public int GetReceiveDay()
        {
			if (__Hotfix0_GetReceiveDay != null)
			{
                return __Hotfix0_GetReceiveDay.__Gen_Delegate_Imp57(this);
			}

			return receivedDayIdx;
        }
		private void HandleAfterReceiveSuccess(int idx, bool isConvert)
		{
			if (__Hotfix0_HandleAfterReceiveSuccess != null)
			{
                __Hotfix0_HandleAfterReceiveSuccess.__Gen_Delegate_Imp75(this, idx, isConvert);
                return;
			}

			string rwd = CfgDataCollection.GetDailySignRwdCfgData().GetDailyReward(rewardScheme, idx - 1);
			var rwdTemp = rwd.Split(':');

			string rwdName = string.Empty;
			int rwdAmount = int.Parse(rwdTemp[1]);
			// This starts as the resource id. Unlisted types switch it to "none" and leave the
			// analytics label empty.
			string rwdGASwitch = rwdTemp[0];
			// 分析签到奖励数据
			switch (rwdTemp[0])
			{
				case "diamond":
					rwdName = string.Format("第{0}天-{1}钻", idx, rwdAmount);
					break;
				case "gold":
					rwdName = string.Format("第{0}天-{1}金币", idx, rwdAmount);
					break;
				case "powerFragment":
					rwdName = string.Format("第{0}天-{1}个", idx, rwdAmount);
					break;
				case "powerShard":
					rwdName = string.Format("第{0}天-{1}个能量碎片", idx, rwdAmount);
					break;
				case "powerCrystal":
					rwdName = string.Format("第{0}天-{1}个", idx, rwdAmount);
					break;
				default:
					rwdGASwitch = "none";
					break;
			}

			// 发放奖励
			ChestRewardResponseItem rewardItem = new ChestRewardResponseItem();
			rewardItem.resId = rwdTemp[0];
			rewardItem.amount = int.Parse(rwdTemp[1]);
			if (rewardItem.resId.StartsWith("FJ_"))
			{
				int planeId = 0;
				// TryParse means a malformed plane id skips the notice instead of throwing.
				if (int.TryParse(rewardItem.resId.Split('_')[1], out planeId))
				{
					Han.Inst.NotifyNewPlaneParticleReady(planeId, isConvert);
				}
			}

			// isConvert is passed to the popup as "Convert", together with the day's single reward
			// item.
			PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash( "rewardList", new List<ChestRewardResponseItem> { rewardItem }, "detail", "每日签到","Convert",isConvert));

			// The last argument is true only for scheme 0.
			GA.GameAnalysis.GA_DailySign(new ResCost(rwdGASwitch, rwdAmount), rwdName, idx, rewardScheme == 0);
		}

		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_get_RewardScheme;
		private static DelegateBridge __Hotfix0_LoadProfile;
		private static DelegateBridge __Hotfix0_GetCurrentDayIdx;
		private static DelegateBridge __Hotfix0_TryRefreshRefreshDailySignRwd;
		private static DelegateBridge __Hotfix0_ReceiveDailySignRwd;
		private static DelegateBridge __Hotfix0_GetReceiveDay;
		private static DelegateBridge __Hotfix0_HandleAfterReceiveSuccess;
	}
}

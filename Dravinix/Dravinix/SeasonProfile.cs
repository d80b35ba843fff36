/*
 * Holds the current season's start and end strings and their Unix-second values, plus pending solo
 * and team season reward amounts and a season point total. Each of these is set by its own Load
 * call. Claiming a reward sends an RPC and zeroes the local amount at once. On success it records
 * analytics and shows a diamond reward popup. SeasonLeftTime compares the end time with the server
 * clock.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dravinix;

namespace Dravinix
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using ObscuredTypes;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class SeasonProfile
    {
        public string StartAt { get; private set; }

        public string EndAt { get; private set; }

        public double StartAtUnixTime { get; private set; }

        public double EndAtUnixTime { get; private set; }

        public string LastSeasonStartAt { get; private set; }

        public ObscuredInt SeasonReward { get; private set; }

        public ObscuredInt TeamSeasonReward { get; private set; }

        public ObscuredInt SeasonVSPoint { get; private set; }

        public void LoadSeasonTime(IDictionary<string, object> dict)
        {
            // When the key is missing or is not a dictionary, earlier values are kept.
            if (dict.ContainsKey("SeasonTime"))
            {
                Dictionary<string, object> dictionarys = dict["SeasonTime"] as Dictionary<string, object>;
                if (dictionarys != null)
                {
                    this.StartAt = dictionarys["startAt"].ToString();
                    this.EndAt = dictionarys["endAt"].ToString();
                    // The strings hold clock times in the zone of
                    // TimeManager.PRCZoneOffsetSeconds. Subtracting that offset gives UTC before
                    // the epoch difference is taken.
                    this.StartAtUnixTime = (DateTime.Parse(this.StartAt).AddSeconds((double) (-TimeManager.PRCZoneOffsetSeconds)) - TimeManager.UNIX_START).TotalSeconds;
                    this.EndAtUnixTime = (DateTime.Parse(this.EndAt).AddSeconds((double) (-TimeManager.PRCZoneOffsetSeconds)) - TimeManager.UNIX_START).TotalSeconds;
                    // 1209600 is 14 days in seconds. The previous season start is taken as 14 days
                    // before this start, shifted back into the zone's clock time and formatted.
                    this.LastSeasonStartAt = TimeManager.UNIX_START.AddSeconds((double) (this.StartAtUnixTime - 1209600f)).AddSeconds((double) TimeManager.PRCZoneOffsetSeconds).ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
        }

        public void LoadSeasonReward(int reward)
        {
            this.SeasonReward = reward;
        }

        public void LoadTeamSeasonReward(int reward)
        {
            this.TeamSeasonReward = reward;
        }

        public void LoadSeasonPoint(int point)
        {
            this.SeasonVSPoint = point;
        }

        public bool HasSeasonReward() => 
            ((int) this.SeasonReward > 0);

        public bool HasTeamSeasonReward() => 
            ((int) this.TeamSeasonReward > 0);

        public void ReceiveSeasonReward()
        {
            if (this.HasSeasonReward())
            {
                // Captures the amount before zeroing it, so the success callback shows the real
                // amount.
                int reward = this.SeasonReward;
                AsyncJsonRPC.OnRequestSuccess(Client.Request("ReceivePlayerSeasonReward", new object[0]), t => this.HandleAfter_ReceiveSeasonReward(reward, false));
                // Zeroed right after the request is sent, without waiting for the reply. Repeat
                // calls then do nothing, and the amount stays 0 even if the request fails.
                this.SeasonReward = 0;
            }
        }

        public void ReceiveTeamSeasonReward()
        {
            if (this.HasTeamSeasonReward())
            {
                int reward = this.TeamSeasonReward;
                // Same capture-then-zero order as the solo reward, with the team flag set for the
                // callback.
                AsyncJsonRPC.OnRequestSuccess(Client.Request("ReceiveTeamSeasonReward", new object[0]), t => this.HandleAfter_ReceiveSeasonReward(reward, true));
                this.TeamSeasonReward = 0;
            }
        }

        /// <summary>
        /// isTeam selects only the analytics event. Both kinds pay out as diamonds.
        /// </summary>
        private void HandleAfter_ReceiveSeasonReward(int reward, bool isTeam)
        {
            if (!isTeam)
            {
                GA.GameAnalysis.GA_ReceiveSingleBox(reward);
            }
            else
            {
                GA.GameAnalysis.GA_ReceiveTeamSeasonReward(reward);
            }
            ChestRewardResponseItem item = new ChestRewardResponseItem {
                resId = "diamond",
                amount = reward
            };
            PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", new List<ChestRewardResponseItem> { item }));
        }

        /// <summary>
        /// Negative once the season has ended.
        /// </summary>
        public double SeasonLeftTime =>
            (this.EndAtUnixTime - TimeManager.Inst.ServerTimestamp);
    }
}

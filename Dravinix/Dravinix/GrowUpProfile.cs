/*
 * Tracks which growth levels have had their rewards claimed and decides each level's status from
 * config, player level and that claimed list. Load rebuilds the list from the save.
 * GetGrowUpPointStatus reads the list, and ReceiveGrowUpPointReward asks the server only when that
 * status is Achieve. On a successful reply the handler adds the level to the same list. Only while
 * the grow page is active does it turn the config reward into popup items and report diamond and
 * gold totals to analytics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
    public class GrowUpProfile : JsonProfile, IGrowUpProfile
    {

        /// <summary>
        /// Keyed by the level argument callers pass in; Load does not remove duplicates, and
        /// Contains treats one entry or several the same.
        /// </summary>
        List<int> recievedPoints = new List<int>();

        /// <summary>
        /// The save is a JSON list of claimed levels, either ints or strings; entries that fail
        /// parsing or are not positive are dropped.
        /// </summary>
        protected override void Load(string jsonContent)
        {
            // Cleared before parsing, so unreadable or non-list JSON leaves no claimed levels
            // rather than stale ones.
            recievedPoints.Clear();
            try
            {
                var list = Json.Deserialize(jsonContent) as List<object>;
                if (list != null)
                {
                    foreach (var obj in list)
                    {
                        // Stays 0 when TryParse fails, so the id > 0 check below drops the entry.
                        var id = 0;
                        // MiniJSON usually yields long for numbers, so the string parse path is
                        // what handles most entries.
                        if (obj is int)
                        {
                            id = (int)obj;
                        }
                        else
                        {
                            // E.g. a long 7 or the string "7" both give 7; "7.5" or "abc" fail and
                            // leave 0.
                            int.TryParse(obj.ToString(), out id);
                        }
                        if (id > 0)
                        {
                            recievedPoints.Add(id);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("解析存档数据出错:" + this.GetType());
                Debug.LogError(e.StackTrace);
            }
        }

        public GrowUpPointStatus GetGrowUpPointStatus(int level)
        {
            // A level with no config entry stays Lock, so it can never be claimed.
            var status = GrowUpPointStatus.Lock;
            var cfgItem = CfgDataCollection.GetGrowUpCfgData().GetGrowUpPoint(level);
            if (cfgItem != null)
            {
                var userLevel = (int)Singleton<UserProfile>.Inst.Level;
                // Locked by player level first; a claimed point above the current level still
                // reads Lock.
                if (userLevel < cfgItem.level)
                {
                    status = GrowUpPointStatus.Lock;
                }
                else if (recievedPoints.Contains(level))
                {
                    status = GrowUpPointStatus.Recieved;
                }
                else
                {
                    status = GrowUpPointStatus.Achieve;
                }
            }
            return status;
        }

        public void ReceiveGrowUpPointReward(int level)
        {
            var status = GetGrowUpPointStatus(level);
            // Lock and Recieved send nothing and give the caller no feedback.
            if (status == GrowUpPointStatus.Achieve)
            {
                Task<JsonRPCResult> task = Client.Request("ReceiveGrowUpPointReward", level);
                task.ContinueWith((t) =>
                {
                    // On a failed reply nothing is recorded, so the level still reads Achieve and
                    // can be requested again.
                    if (t.Result.Success)
                    {
                        HandleAfter_ReceiveGrowUpPointReward(level);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        void HandleAfter_ReceiveGrowUpPointReward(int level)
        {
            // Recorded locally right away so the status flips to Recieved even when the page is
            // closed.
            recievedPoints.Add(level);
            if (PageMgr.IsPageActice("Task_GrowPage"))
            {
                var cfgItem = CfgDataCollection.GetGrowUpCfgData().GetGrowUpPoint(level);
                if (cfgItem != null)
                {
                    if (!string.IsNullOrEmpty(cfgItem.reward))
                    {
                        List<ChestRewardResponseItem> rewardList = new List<ChestRewardResponseItem>();
                        // Reward config is "type:amount" pairs joined by ','; diamond and gold
                        // totals are reported once each.
                        var arr = cfgItem.reward.Split(',');
                        int diamondNum = 0;
                        int goldNum = 0;
                        for (int i = 0, len = arr.Length; i < len; ++i)
                        {
                            // E.g. "diamond:50,gold:100,card:2" gives three popup items,
                            // diamondNum 50 and goldNum 100; the card amount only appears in the
                            // popup.
                            var subArr = arr[i].Split(':');
                            var type = subArr[0];
                            var amount = int.Parse(subArr[1]);
                            var rewardItem = new ChestRewardResponseItem();
                            rewardItem.resId = subArr[0];
                            rewardItem.amount = int.Parse(subArr[1]);
                            if (type == "diamond")
                            {
                                diamondNum += amount;
                            }
                            if (type == "gold")
                            {
                                goldNum += amount;
                            }

                            rewardList.Add(rewardItem);
                        }
                        // A zero total skips the analytics call, so reports go out only for types
                        // actually in the reward.
                        if (diamondNum > 0)
                        {
                            GA.GameAnalysis.GiveData("diamond", diamondNum, "成长历程奖励");
                        }
                        if (goldNum > 0)
                        {
                            GA.GameAnalysis.GiveData("gold", goldNum, "成长历程奖励");
                        }

                        PageMgr.ShowPopPage("PopPage_ShowReward",
                            PageParam.Hash("rewardList", rewardList));
                    }
                }
            }
        }
    }
}

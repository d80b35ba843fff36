/*
 * Holds the player's activity score and the score boxes loaded from JSON under "tm", "sc" and
 * "box". Only boxes that have a config entry are kept, sorted by id. A box reward is claimed
 * through a ReceiveScoreBox RPC, sent only when the box is unclaimed and the score meets the
 * configured threshold. On success the continuation runs on the caller's synchronization context
 * and shows a reward popup, but only while the daily task page is active. TimeToNextRefresh gives
 * the seconds until the local midnight that follows the last refresh timestamp.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Dravinix;

namespace Dravinix
{
    using MiniJSON;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using XLua;

    [Hotfix]
    public class ScoreBoxProfile : JsonProfile, IScoreBoxProfile, IJsonProfile
    {
        /// <summary>
        /// Boxes with a config entry, in ascending id order once Load finishes.
        /// </summary>
        private List<ScoreBoxRecordDetail> allBox = new List<ScoreBoxRecordDetail>();
        private double lastRefreshTimestamp;

        protected override void Load(string jsonContent)
        {
            // Clear the old state first, so missing keys or bad JSON leave an empty list and a
            // score of 0.
            this.allBox.Clear();
            this.lastRefreshTimestamp = 0.0;
            this.Score = 0;
            // Any exception is swallowed. Boxes added before the failure stay in the list, and the
            // sort is skipped.
            try
            {
                Dictionary<string, object> dictionarys = Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (dictionarys != null)
                {
                    this.lastRefreshTimestamp = DataUtil.TryGetDouble(dictionarys, "tm", 0.0);
                    this.Score = DataUtil.TryGetInt(dictionarys, "sc", 0);
                    Dictionary<string, object> dictionary2 = DataUtil.TryGetDictionary(dictionarys, "box");
                    if (dictionary2 != null)
                    {
                        using (Dictionary<string, object>.Enumerator enumerator = dictionary2.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                // JSON object keys are strings, so each box id is parsed to an
                                // int; a non-numeric key throws into the catch.
                                int key = int.Parse(enumerator.Current.Key);
                                Dictionary<string, object> current = enumerator.Current.Value as Dictionary<string, object>;
                                ScoreBoxRecordDetail item = new ScoreBoxRecordDetail();
                                if (CfgDataCollection.GetScoreBoxCfgData(true).GetScoreBoxCfgDetail(key) != null)
                                {
                                    item.id = key;
                                    // "rcv" is the claimed flag; 0 means unclaimed.
                                    item.recieve = DataUtil.TryGetInt(current, "rcv", 0);
                                    this.allBox.Add(item);
                                }
                            }
                        }
                    }
                }
                // Sorts ascending by id, comparing by subtraction.
                this.allBox.Sort((x, y) => x.id - y.id);
            }
            catch (Exception)
            {
            }
        }

        public List<ScoreBoxRecordDetail> GetAllScoreBox() => 
            this.allBox;

        /// <summary>
        /// Linear scan; returns the first box with this id, or null.
        /// </summary>
        public ScoreBoxRecordDetail GetScoreBoxWithId(int boxId)
        {
            int index = 0;
            while (index < this.allBox.Count)
            {
                if (this.allBox[index].id == boxId)
                {
                    return this.allBox[index];
                }
                index++;
            }
            return null;
        }

        public double TimeToNextRefresh()
        {
            // Converts the last refresh timestamp to local clock time by adding the timezone
            // offset.
            DateTime time = TimeManager.UNIX_START.AddSeconds((double) (this.lastRefreshTimestamp + TimeManager.Inst.Timezone));
            // 0x15180 is 86400 seconds in a day, so this is the seconds left until the next local
            // midnight. Example: a refresh at 20:00:00 gives 86400-72000=14400.
            int num = 0x15180 - ((((time.Hour * 60) * 60) + (time.Minute * 60)) + time.Second);
            // The next midnight minus the current server time; negative once that midnight has
            // passed.
            return ((this.lastRefreshTimestamp + num) - TimeManager.Inst.ServerTimestamp);
        }

        public void ReceiveScoreBoxReward(int boxId)
        {
            ScoreBoxRecordDetail scoreBoxWithId = this.GetScoreBoxWithId(boxId);
            // Skips unknown boxes and boxes already claimed.
            if ((scoreBoxWithId != null) && (scoreBoxWithId.recieve == 0))
            {
                ScoreBoxCfgDetail scoreBoxCfgDetail = CfgDataCollection.GetScoreBoxCfgData(true).GetScoreBoxCfgDetail(boxId);
                if ((scoreBoxCfgDetail != null) && (this.Score >= scoreBoxCfgDetail.score))
                {
                    // The local recieve flag is not changed here, so a second call before any
                    // reload can send the request again.
                    Client.Request("ReceiveScoreBox", new object[] { boxId }).ContinueWith(delegate (Task<JsonRPCResult> task) {
                        if (task.Result.Success)
                        {
                            this.HandleAfter_ReceiveScoreBox(scoreBoxCfgDetail);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }

        private void HandleAfter_ReceiveScoreBox(ScoreBoxCfgDetail cfgItem)
        {
            // If the page is not active, nothing happens, including the analytics call.
            if (PageMgr.IsPageActice("Task_DailyPage"))
            {
                List<ChestRewardResponseItem> rewards = new List<ChestRewardResponseItem>();
                // Reward strings have the form "resId:amount,resId:amount", for example
                // "gold:100,gem:5".
                foreach (string str in cfgItem.reward.Split(new char[] { ',' }))
                {
                    string[] item = str.Split(new char[] { ':' });
                    ChestRewardResponseItem item2 = new ChestRewardResponseItem();
                    item2.resId = item[0];
                    item2.amount = int.Parse(item[1]);
                    rewards.Add(item2);
                    GA.GameAnalysis.GiveData(item[0], item2.amount, "每日任务活跃度宝箱奖励");
                }
                PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", rewards));
            }
        }

        /// <summary>
        /// Set only by Load.
        /// </summary>
        public int Score { get; private set; }
    }
}

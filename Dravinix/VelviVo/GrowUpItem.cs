/*
 * Holds the display state and tap handling for one reward row. Each bindable value sits in a
 * UIBinding property object that its public accessor reads and writes, while id, task state, fund
 * flag and reward id are plain fields. Click uses IsGrowFund and mRewardTaskState to claim through
 * the grow-fund or team-carnival profile, or to show a warning tip. OnTapRes and OnLongPress act
 * on the rewardId prefix: FJ_ and TZ_ rewards redirect to a preview page, and all others show or
 * hide a reward bubble. mainMessageItem is a separate serializable pair of message content and
 * send time.
 */
using System;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using Dravinix;
using XLua;

namespace VelviVo {
    /// <summary>
    /// Plain serializable record of a message's text and its send time as an int, with no behaviour
    /// of its own.
    /// </summary>
    [Serializable]
    [LuaCallCSharp]
    public class mainMessageItem {
        public string content;
        public int sendTime;
    }

    [Serializable]
    [LuaCallCSharp]
    public class GrowUpItem : ItemContext {
        /// <summary>
        /// Backing stores for the public properties below; reads and writes go through GetValue and
        /// SetValue, not direct fields.
        /// </summary>
        private readonly Property<string> _privateRewardIconProperty = new Property<string>();
        private readonly Property<string> _privateRewardNumProperty = new Property<string>();
        private readonly Property<string> _privateRewardTargetProperty = new Property<string>();
        private readonly FloatProperty _privateProgressBarProperty = new FloatProperty();
        private readonly Property<string> _privateProgressBarNumProperty = new Property<string>();
        private readonly Property<string> _privateBtnTextChangeProperty = new Property<string>();
        private readonly Property<string> _privateBtnBKGProperty = new Property<string>();
        private readonly Vector3Property _privateImageScaleProperty = new Vector3Property();
        private readonly Vector3Property _privateImageRotationProperty = new Vector3Property();
        private readonly BoolProperty _privateIsItemOutProperty = new BoolProperty();
        private readonly BoolProperty _privateIsRecieveProperty = new BoolProperty();
        /// <summary>
        /// Passed to both profiles' claim calls and used as the task key in the grow-fund config
        /// lookup.
        /// </summary>
        public int mId;

        public RewardTaskState mRewardTaskState;

        public string RewardIcon {
            get { return _privateRewardIconProperty.GetValue(); }
            set { _privateRewardIconProperty.SetValue(value); }
        }

        public string RewardNum {
            get { return _privateRewardNumProperty.GetValue(); }
            set { _privateRewardNumProperty.SetValue(value); }
        }

        public string RewardTarget {
            get { return _privateRewardTargetProperty.GetValue(); }
            set { _privateRewardTargetProperty.SetValue(value); }
        }

        public float ProgressBar {
            get { return _privateProgressBarProperty.GetValue(); }
            set { _privateProgressBarProperty.SetValue(value); }
        }

        public string ProgressBarNum {
            get { return _privateProgressBarNumProperty.GetValue(); }
            set { _privateProgressBarNumProperty.SetValue(value); }
        }

        public string BtnTextChange {
            get { return _privateBtnTextChangeProperty.GetValue(); }
            set { _privateBtnTextChangeProperty.SetValue(value); }
        }

        public string BtnBKG {
            get { return _privateBtnBKGProperty.GetValue(); }
            set { _privateBtnBKGProperty.SetValue(value); }
        }

        public Vector3 ImageScale {
            get { return _privateImageScaleProperty.GetValue(); }
            set { _privateImageScaleProperty.SetValue(value); }
        }

        public Vector3 ImageRotation {
            get { return _privateImageRotationProperty.GetValue(); }
            set { _privateImageRotationProperty.SetValue(value); }
        }

        public bool IsItemOut {
            get { return _privateIsItemOutProperty.GetValue(); }
            set { _privateIsItemOutProperty.SetValue(value); }
        }

        public bool IsRecieve {
            get { return _privateIsRecieveProperty.GetValue(); }
            set { _privateIsRecieveProperty.SetValue(value); }
        }

        public bool IsGrowFund;
        /// <summary>
        /// For FJ_ and TZ_ rewards this has the form prefix_number, for example "TZ_12", and the
        /// number after the first underscore is parsed as an id.
        /// </summary>
        public string rewardId;

        public override void Click() {
            if (IsGrowFund) {
                if (mRewardTaskState == RewardTaskState.CanReceive) {
                    ProfileMgr.GrowFundProfile.ReceiveReward(mId);
                }
                else if (mRewardTaskState == RewardTaskState.NotCompleted) {
                    var cfgData = CfgDataCollection.GetGrowFundCfgData(true);
                    var task = cfgData.GetTask(mId);
                    if (task.targetAmount <= ProfileMgr.GrowFundProfile.GetCurrentRechargeAmount()) {
                        MonoSingleton<TipsMar>.Inst.Create("LevelUpFundTip2", TipsType.Warning);
                    }
                    else {
                        MonoSingleton<TipsMar>.Inst.Create("LevelUpFundTip1", TipsType.Warning);
                    }
                }
            }
            else {
                // Team-carnival items react only when the reward can be received, and otherwise
                // ignore the click.
                if (mRewardTaskState == RewardTaskState.CanReceive) {
                    ProfileMgr.TeamCarnivalProfile.ReceiveTeamCarnivalReward(mId);
                }
            }
        }

        public void OnTapRes() {
            // Only FJ_ and TZ_ rewards respond to a tap. int.Parse throws if the text after the
            // first underscore is not an integer.
            if (rewardId.StartsWith("FJ_") || rewardId.StartsWith("TZ_")) {
                var pid = int.Parse(rewardId.Split('_')[1]);
                int cid = 0;
                // A TZ_ number is a coat id, so it becomes cid and the coat config supplies the
                // plane id. For FJ_ the number is already the plane id and cid stays 0.
                if (rewardId.StartsWith("TZ_")) {
                    var cfg = CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(pid);
                    cid = pid;
                    pid = cfg.plane;
                }

                // Leaves the lucky chest page first if it is open, then redirects.
                if (MonoSingleton<LuckyChestManager>.Inst.IsInLucky)
                    MonoSingleton<LuckyChestManager>.Inst.ExitLuckyChestPage();

                PageHepler.RedircetToBasePage("CloseUpPage", "MainPage", null, null,
                    "DailyFilexiblePage",
                    PageParam.Hash(new object[] {"planeId", pid, "coatId", cid}));
            }
        }

        /// <summary>
        /// FJ_ and TZ_ rewards are handled by OnTapRes, so long presses on them are ignored. An
        /// empty param array does nothing. param[0] must be a boxed int: 1 shows the bubble for
        /// this rewardId and any other value hides it.
        /// </summary>
        public void OnLongPress(object[] param) {
            if (rewardId.StartsWith("FJ_") || rewardId.StartsWith("TZ_"))
                return;

            if (param.Length > 0) {
                var mode = (int) param[0];
                if (mode == 1) {
                    MonoSingletonAC<BubbleManager>.Inst.Show("LuckyRewardBubble", BubbleDirection.Auto,
                        PageParam.Hash(new object[] {"rewardId", rewardId}));
                }
                else {
                    MonoSingletonAC<BubbleManager>.Inst.Hide("LuckyRewardBubble");
                }
            }
        }
    }
}

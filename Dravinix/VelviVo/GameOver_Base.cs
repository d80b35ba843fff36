/*
 * Base result page shown when a battle ends: it exposes bindable title, subtitle, reward rows,
 * button labels and flags to the view, and turns the battle result record into reward rows.
 * RefreshReward, a protected step for derived pages, fills rows in a fixed order (experience,
 * gold, diamond, fragment, shard, crystal), may fill the daily gold limit, and then starts
 * PlayRewardAnim. IsAnimationFinished is shared by that coroutine and FinishAnimation, so a new
 * animation waits for the previous one and a skip can end it. The two buttons either return to the
 * hangar or restart the same mode offline on a new random terrain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace VelviVo
{
    public abstract class GameOver_Base : AbstractPage
    {
        /// <summary>
        /// Every bindable value below follows the same pattern: a readonly binding field holds the
        /// value, and the public property reads it with GetValue and writes it with SetValue(value,
        /// false).
        /// </summary>
        protected readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
        public string Title
        {
            get { return _privateTitleProperty.GetValue(); }
            set { _privateTitleProperty.SetValue(value, false); }
        }

        protected readonly UIBinding.ColorProperty _privateTitleColorProperty = new UIBinding.ColorProperty();
        public Color TitleColor
        {
            get
            {
                return _privateTitleColorProperty.GetValue();
            }
            set
            {
                _privateTitleColorProperty.SetValue(value, false);
            }
        }

        protected readonly UIBinding.Property<string> _privateSubTitleProperty = new UIBinding.Property<string>();
        public string SubTitle
        {
            get { return _privateSubTitleProperty.GetValue(); }
            set { _privateSubTitleProperty.SetValue(value, false); }
        }

        protected readonly UIBinding.BoolProperty _privateShowGameDataProperty = new UIBinding.BoolProperty();
        public bool ShowGameData
        {
            get
            {
                return _privateShowGameDataProperty.GetValue();
            }
            set
            {
                _privateShowGameDataProperty.SetValue(value, false);
            }
        }

        protected readonly UIBinding.BoolProperty _privateIsVictoryProperty = new UIBinding.BoolProperty();
        public bool IsVictory
        {
            get
            {
                return _privateIsVictoryProperty.GetValue();
            }
            set
            {
                _privateIsVictoryProperty.SetValue(value, false);
            }
        }

        protected readonly UIBinding.Property<string> _privateRewardLimitProperty = new UIBinding.Property<string>();
        public string RewardLimit
        {
            get { return _privateRewardLimitProperty.GetValue(); }
            set { _privateRewardLimitProperty.SetValue(value, false); }
        }

        protected readonly UIBinding.BoolProperty _privateIsLimiteProperty = new UIBinding.BoolProperty();
        public bool IsLimite
        {
            get
            {
                return _privateIsLimiteProperty.GetValue();
            }
            set
            {
                _privateIsLimiteProperty.SetValue(value, false);
            }
        }


        /// <summary>
        /// Only a getter is exposed; the field is readonly, so the collection instance stays fixed
        /// and rows change through it.
        /// </summary>
        protected readonly UIBinding.Collection<GameOverRewardItemContext> _privateRewardList = new UIBinding.Collection<GameOverRewardItemContext>();
        public UIBinding.Collection<GameOverRewardItemContext> RewardList
        {
            get { return _privateRewardList; }
        }

        protected readonly UIBinding.Property<string> _privateBtn1LabelProperty = new UIBinding.Property<string>();
        public string Btn1Label
        {
            get { return _privateBtn1LabelProperty.GetValue(); }
            set { _privateBtn1LabelProperty.SetValue(value, false); }
        }

        protected readonly UIBinding.Property<string> _privateBtn2LabelProperty = new UIBinding.Property<string>();
        public string Btn2Label
        {
            get { return _privateBtn2LabelProperty.GetValue(); }
            set { _privateBtn2LabelProperty.SetValue(value, false); }
        }

        protected readonly UIBinding.Property<string> _privateRewardTipProperty = new UIBinding.Property<string>();
        public string RewardTip
        {
            get { return _privateRewardTipProperty.GetValue(); }
            set { _privateRewardTipProperty.SetValue(value, false); }
        }

        /// <summary>
        /// Unlike the other flags, this one is constructed with true, so the result button starts
        /// visible.
        /// </summary>
        protected readonly UIBinding.BoolProperty _privateResultBtnVisibleProperty = new UIBinding.BoolProperty(true);
        public bool ResultBtnVisible
        {
            get
            {
                return _privateResultBtnVisibleProperty.GetValue();
            }
            set
            {
                _privateResultBtnVisibleProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Icon scales for reward rows: bigScale for the diamond row and smallScale for fragment,
        /// shard and crystal rows, while experience uses Vector3.one and gold a fixed 0.7.
        /// </summary>
        public Vector3 bigScale = new Vector3(2f, 2f, 2f);
        public Vector3 smallScale = new Vector3(0.8f, 0.8f, 0.8f);
        public GameOverRewardItemAnimation[] AnimItems;
        /// <summary>
        /// Cleared while PlayRewardAnim runs, then set back when it ends or when FinishAnimation
        /// skips it; a new PlayRewardAnim waits each frame until this is true. NonSerialized keeps
        /// Unity from storing it, so it starts at true.
        /// </summary>
        [System.NonSerialized]
        public bool IsAnimationFinished = true;
        /// <summary>
        /// WinColor is compared against TitleColor in PlayRewardAnim to decide the extra
        /// career-mode delay.
        /// </summary>
        public static Color WinColor = Dravinix.UIDataUtils.ConvertColor(255f, 255f, 99f, 255f);
        public static Color LoseColor = Dravinix.UIDataUtils.ConvertColor(251f, 138f, 96f, 255f);
        public static Color DrawColor = UnityEngine.Color.white;

        /// <summary>
        /// Game modes in which RefreshReward leaves the daily gold limit (IsLimite and RewardLimit)
        /// untouched.
        /// </summary>
        private static List<Dravinix.GameMode> hideDailyMaxGold = new List<Dravinix.GameMode>()
        {
            Dravinix.GameMode.LEVEL_RACE, 
            Dravinix.GameMode.LEVEL_RACE_X2,
            Dravinix.GameMode.LABS_NAVAL_BATTLE,
            Dravinix.GameMode.PHOTON_FREE_FLIGHT,
            Dravinix.GameMode.PHOTON_PRACTICE_1V1, 
            Dravinix.GameMode.PHOTON_PRACTICE_2V2,
        };

        /// <summary>
        /// Ignored while the fight finish controller is still waiting; otherwise it records a
        /// tutorial step if the tutorial is running and then loads the hangar.
        /// </summary>
        public virtual void OnTapBtn1()
        {
            if (MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.IsWaitingPageFinish)
                return;
            if (MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork)
            {
                GA.GameAnalysis.GA_TutorialStep("从生存返回机库", 1);
            }
            Dravinix.Utils.LoadToHangar();
        }

        /// <summary>
        /// Replays the same game mode: it takes the profile snapshot first, picks a new random
        /// terrain for BattleContext.GameMode, leaves the Photon room, and starts offline mode with
        /// that mode and terrain. The terrain must be set before OfflineMode because it is passed
        /// in.
        /// </summary>
        public virtual void OnTapBtn2()
        {
            if (MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.IsWaitingPageFinish)
                return;
            Singleton<UserProfile>.Inst.TakeSnapshot();
            Dravinix.BattleContext.TerrainName = Dravinix.Utils.GenerateRandomTerrain(Dravinix.BattleContext.GameMode);
            PhotonNetwork.LeaveRoom(true);
            Photon.PhotonHelper.OfflineMode(Dravinix.BattleContext.GameMode, Dravinix.BattleContext.TerrainName, null);
        }

        /// <summary>
        /// Button labels are looked up by localization key once, when the page is created.
        /// </summary>
        public override void OnCreate()
        {
            this.Btn1Label = LanguageManager.GetValue("Back");
            this.Btn2Label = LanguageManager.GetValue("PlayAgain");
        }

        public override void OnBringIn()
        {
        }

        /// <summary>
        /// Stops this page's coroutines, including a running reward animation, before the base
        /// dismissal.
        /// </summary>
        public override void OnDismiss()
        {
            base.StopAllCoroutines();
            base.OnDismiss();
        }

        /// <summary>
        /// Each tap flips the game data panel between shown and hidden.
        /// </summary>
        public void OnTapResult()
        {
            ShowGameData = !ShowGameData;
        }

        /// <summary>
        /// Fills reward rows from the battle result record, starting at index rewardCnt; a missing
        /// key reads as 0. Each shown reward takes the item at the current index and then advances
        /// rewardCnt, so after the last row rewardCnt is the total row count. PlayRewardAnim uses
        /// that count to decide on the no-reward tip.
        /// </summary>
        protected void RefreshReward(UIBinding.Collection<GameOverRewardItemContext> rewardList, int rewardCnt = 0, bool needTimeGap = true)
        {
            var record = Dravinix.BattleStatusMgr.BattleResult;
            int curGold = Dravinix.DataUtil.TryGetInt(record, "#originGold", 0);
            int curExp = Dravinix.DataUtil.TryGetInt(record, "#originExp", 0);
            int premiumAddExp = Dravinix.DataUtil.TryGetInt(record, "#premiumAddExp", 0);
            int premiumAddGold = Dravinix.DataUtil.TryGetInt(record, "#premiumAddGold", 0);
            int vipAddGold = Dravinix.DataUtil.TryGetInt(record, "#vipAddGold", 0);
            int vipAddExp = Dravinix.DataUtil.TryGetInt(record, "#vipAddExp", 0);
            int matchAddGold = Dravinix.DataUtil.TryGetInt(record, "#matchAddGold", 0);
            int truncateGold = Dravinix.DataUtil.TryGetInt(record, "#truncateGold", 0);
            
            // 经验
            if (curExp != 0)
            {
                var exp = UIBinding.UIBindingHelper.GetItem(rewardCnt++, rewardList);
                exp.RewardIcon = Dravinix.UIDataUtils.GetExpIconName();
                exp.RewardAmount = "+" + curExp;
                exp.RewardExtraTip = string.Empty;
                
                // The extra tip sums premium and VIP experience, e.g. 10 and 5 give "+15"; a sum
                // of zero or less leaves it empty.
                int premiumExpTotal = premiumAddExp + vipAddExp;
                exp.RewardExtraTip = premiumExpTotal > 0 ? "+" + premiumExpTotal : string.Empty;
                exp.IconScale = UnityEngine.Vector3.one;
            }

            // 金币
            if (curGold != 0)
            {
                var gold = UIBinding.UIBindingHelper.GetItem(rewardCnt++, rewardList);
                gold.RewardIcon = Dravinix.UIDataUtils.GetCostSprite(Dravinix.CostType.gold, true);
                // A positive truncateGold means the gold hit the daily cap. The amount is then
                // replaced by the localized limit label inside a rich-text color tag, and no bonus
                // is shown.
                if (truncateGold > 0)
                {
                    gold.RewardAmount = "<color=#767B7FFF>" + LanguageManager.GetValue("DailyRewardLimit") + "</color>";
                    gold.RewardAmount = "<color=#767B7FFF>" + LanguageManager.GetValue("DailyRewardLimit") + "</color>";
                    gold.RewardExtraTip = string.Empty;
                }
                else
                {
                    gold.RewardAmount = "+" + curGold;
                    // The bonus tip adds premium, VIP and match gold, e.g. 20 + 10 + 5 shows
                    // "+35".
                    int premiumTotalGold = premiumAddGold + vipAddGold + matchAddGold;
                    gold.RewardExtraTip = premiumTotalGold > 0 ? "+" + premiumTotalGold : string.Empty;
                }
                gold.IconScale = new Vector3(0.7f, 0.7f, 0.7f);
            }

            // 钻石
            int addDiamond = Dravinix.DataUtil.TryGetInt(record, "diamond", 0);
            if (addDiamond != 0)
            {
                var diamond = UIBinding.UIBindingHelper.GetItem(rewardCnt++, rewardList);
                diamond.RewardIcon = Dravinix.UIDataUtils.GetCostSprite(Dravinix.CostType.diamond, true);
                // A positive value shows "+N" and a negative value shows the daily limit label;
                // zero already skipped the row.
                diamond.RewardAmount = (addDiamond > 0) ? ("+" + addDiamond) : ("<color=#767B7FFF>" + LanguageManager.GetValue("DailyRewardLimit") + "</color>");
                diamond.RewardExtraTip = string.Empty;
                diamond.IconScale = bigScale;
            }

            // 能量碎片
            int curFragment = Dravinix.DataUtil.TryGetInt(record, "powerFragment", 0);
            // Fragments, shards and crystals appear only for positive counts; zero or a negative
            // count skips the row.
            if (curFragment > 0)
            {
                var fragment = UIBinding.UIBindingHelper.GetItem(rewardCnt++, rewardList);
                fragment.RewardIcon = Dravinix.UIDataUtils.GetCostSprite(Dravinix.CostType.powerFragment, true);
                fragment.RewardAmount = "+" + curFragment;
                fragment.RewardExtraTip = string.Empty;
                fragment.IconScale = smallScale;
            }

            // 能量碎块
            int curShard = Dravinix.DataUtil.TryGetInt(record, "powerShard", 0);
            if (curShard > 0)
            {
                var shard = UIBinding.UIBindingHelper.GetItem(rewardCnt++, rewardList);
                shard.RewardIcon = Dravinix.UIDataUtils.GetCostSprite(Dravinix.CostType.powerShard, true);
                shard.RewardAmount = "+" + curShard;
                shard.RewardExtraTip = string.Empty;
                shard.IconScale = smallScale;
            }

            // 能量水晶
            int curCrystal = Dravinix.DataUtil.TryGetInt(record, "powerCrystal", 0);
            if (curCrystal > 0)
            {
                var crystal = UIBinding.UIBindingHelper.GetItem(rewardCnt++, rewardList);
                crystal.RewardIcon = Dravinix.UIDataUtils.GetCostSprite(Dravinix.CostType.powerCrystal, true);
                crystal.RewardAmount = "+" + curCrystal;
                crystal.RewardExtraTip = string.Empty;
                crystal.IconScale = smallScale;
            }

            // Outside the listed modes, the daily gold cap is shown as current/max, where current
            // is gold earned earlier today plus this battle's gold, capped at max. E.g. max 500,
            // earlier 450 and battle 100 give "500/500". IsLimite is only ever set to true here,
            // never back to false.
            if (!HideDailyMaxGold(Dravinix.BattleContext.GameMode))
            {
                IsLimite = true;
                int maxDaily = Dravinix.DataUtil.TryGetInt(record, "#maxDailyGold", 0);
                int currentHave = Dravinix.DataUtil.TryGetInt(record, "#rewardGoldThisDay", 0) + Dravinix.DataUtil.TryGetInt(record, "gold", 0);
                RewardLimit = Mathf.Min(currentHave, maxDaily) + "/" + maxDaily;
            }
            // The animation starts last, so it receives the final row count.
            StartCoroutine(PlayRewardAnim(rewardCnt, needTimeGap));
        }

        /// <summary>
        /// True for modes listed in hideDailyMaxGold.
        /// </summary>
        static bool HideDailyMaxGold(Dravinix.GameMode gameMode)
        {
            return hideDailyMaxGold.Contains(gameMode);
        }

        [InspectorButton]
        protected IEnumerator PlayRewardAnim(int count, bool needTimeGap = true)
        {
            // The no-reward tip is set before any waiting, so it updates at once even while an
            // earlier animation is still playing.
            this.RewardTip = (count == 0) ? LanguageManager.GetValue("NoReward") : string.Empty;

            // Polls once per frame until any earlier reward animation finishes or is skipped.
            while (!this.IsAnimationFinished)
                yield return null;

            if (needTimeGap)
                yield return Yielders.GetWaitForSecondsRealtime(0.1f);

            // The flag is cleared before the career delay, so a second call keeps waiting and
            // FinishAnimation can still cut in.
            this.IsAnimationFinished = false;
            // In career mode, a title color other than WinColor adds a 0.2 s realtime delay.
            if (Dravinix.GameModeHelper.IsCareerMode(Dravinix.BattleContext.GameMode) && this.TitleColor != GameOver_Base.WinColor)
                yield return Yielders.GetWaitForSecondsRealtime(0.2f);

            // Collects the animation components on child objects, inactive ones included, on every
            // run. All of them are reset first, then each plays to its end before the next one
            // starts.
            this.AnimItems = GetComponentsInChildren<GameOverRewardItemAnimation>(true);
            foreach (var anim in AnimItems)
                anim.SetToInit();
            foreach (var anim in AnimItems)
                yield return StartCoroutine(anim.Play());

            this.IsAnimationFinished = true;
        }

        

        /// <summary>
        /// Skips the reward animation and does nothing if none is running. Otherwise it stops every
        /// coroutine on this component, jumps each collected item to its completed state, and marks
        /// the animation finished so later PlayRewardAnim calls are not left waiting.
        /// </summary>
        [InspectorButton]
        private void FinishAnimation()
        {
            if (IsAnimationFinished)
                return;
            base.StopAllCoroutines();
            
            if (AnimItems != null)
            {
                foreach (var animation in AnimItems)
                {
                    animation.Complete();
                }
            }
            IsAnimationFinished = true;
        }
    }
}

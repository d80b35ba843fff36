/*
 * Builds the result screen for the level race modes. The title comes from the win/lose result and
 * the subtitle from the race type and step. A score against the level target is shown in X2 mode.
 * The second button's label depends on whether the event is open and not fully passed. One reward
 * row is added per positive currency in the result before the reward animation starts. Tapping
 * that button starts the next level offline, with the mission index and race type passed in the
 * room dictionary.
 */
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace VelviVo
{
	using Dravinix;
	public class GameOver_LevelRace : GameOver_Base 
	{
        /// <summary>
        /// Byte keys in the dictionary passed to OfflineMode; they carry the next mission index and
        /// the race type.
        /// </summary>
        const byte MissionIndexKey = 153;
        const byte LevelRaceTypeKey = 100;

        #region Data

        readonly Property<string> _privateGameTimeProperty = new Property<string>();
        public string GameTime
        {
            get
            {
                return _privateGameTimeProperty.GetValue();
            }
            set
            {
                _privateGameTimeProperty.SetValue(value);
            }
        }

        readonly Property<string> _privateScoreProperty = new Property<string>();
        public string Score
        {
            get
            {
                return _privateScoreProperty.GetValue();
            }
            set
            {
                _privateScoreProperty.SetValue(value);
            }
        }

        protected readonly BoolProperty _privateShowScoreProperty = new BoolProperty();
        public bool ShowScore
        {
            get
            {
                return _privateShowScoreProperty.GetValue();
            }
            set
            {
                _privateShowScoreProperty.SetValue(value);
            }
        }
        #endregion

        public override void OnCreate()
        {
            base.OnCreate();
            var status = BattleStatusMgr.BattleStatus as BattleStatus_LevelRace;
            var d = BattleStatusMgr.BattleResult;
            var gameMode = BattleContext.GameMode;
            var type = BattleContext.LevelRaceType;
            var curId = BattleContext.MissionIndex;

            // Any result other than Win is shown as a loss.
            var isWin = status.gameResult == GameResult.Win;
            Title = isWin ? LanguageManager.GetValue("Win") : LanguageManager.GetValue("Result_Lose");
            TitleColor = isWin ? WinColor : LoseColor;
            
            // The localized step text is formatted with the race type and the current mission
            // index.
            SubTitle = LanguageManager.GetValue("LevelRaceStep", type, curId);

            // LEVEL_RACE hides the score and LEVEL_RACE_X2 shows it. Any other mode leaves
            // ShowScore unchanged.
            if (gameMode == GameMode.LEVEL_RACE)
            {
                ShowScore = false;
            }
            else if (gameMode == GameMode.LEVEL_RACE_X2)
            {
                ShowScore = true;
                int curLevel = ProfileMgr.LevelRaceX2Profile.GetCurLevel(type);
                // The target is read from level curLevel after a win and from curLevel + 1 after a
                // loss. With curLevel 4, a loss shows level 5's target score.
                LevelRaceX2LevelData levelData = CfgDataCollection.GetLevelRaceX2CfgData().GetLevelRaceX2Data(type).GetLevelData(isWin ? curLevel : curLevel + 1);
                Score = status.score + "/" + levelData.targetScore;
            }

            bool isCurOpen = LevelRaceProfileHelper.IsInOpenTime(gameMode);
            bool isFinished = LevelRaceProfileHelper.IsFullPassed(gameMode, type);

            // Uses the same open-and-not-fully-passed check as OnTapBtn2. A win labels the button
            // with the next step (step 3 gives step 4), a loss with play again, and otherwise the
            // label is empty.
            bool isWillOpen = (isCurOpen && !isFinished);
            if (isWillOpen)
            {
                if(isWin)
                    Btn2Label = LanguageManager.GetAddColonValue("step") + (curId + 1);
                else
                    Btn2Label = LanguageManager.GetValue("PlayAgain");
            }
            else
            {
                Btn2Label = string.Empty;
            }

            GameTime = FightTimeMgr.Inst.GameTime.SecondToMinSecFormate();

            int limitHourPerc = 0;
            int limitGoldPerc = 0;
            int limitShardPerc = 0;
            int limitFragmentPerc = 0;
            int limitCrystalPerc = 0;
            int rewardCount = 0;

            // Each positive amount takes the next row index in the order diamond, exp, gold,
            // shard, fragment, crystal, and zero amounts are skipped. If only gold and crystal are
            // positive, they fill rows 0 and 1 and rewardCount ends at 2.
            int diamond = d.TryGetInt("diamond");
            if (diamond > 0)
            {
                var item = UIBindingHelper.GetItem<GameOverRewardItemContext>(rewardCount++, RewardList);
                item.RewardIcon = UIDataUtils.GetCostSprite(CostType.diamond, true);
                item.RewardAmount = "+" + diamond;
                item.RewardExtraTip = limitHourPerc > 0 ? "+" + limitHourPerc : string.Empty;
                // Diamond uses bigScale, exp uses unit scale, and the other currencies use
                // smallScale.
                item.IconScale = bigScale;
            }

            int exp = d.TryGetInt("exp");
            if (exp > 0)
            {
                var item = UIBindingHelper.GetItem<GameOverRewardItemContext>(rewardCount++, RewardList);
                item.RewardIcon = UIDataUtils.GetExpIconName();
                item.RewardAmount = "+" + exp;
                item.RewardExtraTip = string.Empty;
                item.IconScale = Vector3.one;
            }

            int gold = d.TryGetInt("gold");
            if (gold > 0)
            {
                var item = UIBindingHelper.GetItem<GameOverRewardItemContext>(rewardCount++, RewardList);
                item.RewardIcon = UIDataUtils.GetCostSprite(CostType.gold, true);
                item.RewardAmount = "+" + gold;
                item.RewardExtraTip = limitGoldPerc > 0 ? "+" + limitGoldPerc : string.Empty;
                item.IconScale = smallScale;
            }

            int shard = d.TryGetInt("powerShard");
            if (shard > 0)
            {
                var item = UIBindingHelper.GetItem<GameOverRewardItemContext>(rewardCount++, RewardList);
                item.RewardIcon = UIDataUtils.GetCostSprite(CostType.powerShard, true);
                item.RewardAmount = "+" + shard;
                item.RewardExtraTip = limitShardPerc > 0 ? "+" + limitShardPerc : string.Empty;
                item.IconScale = smallScale;
            }

            int fragment = d.TryGetInt("powerFragment");
            if (fragment > 0)
            {
                var item = UIBindingHelper.GetItem<GameOverRewardItemContext>(rewardCount++, RewardList);
                item.RewardIcon = UIDataUtils.GetCostSprite(CostType.powerFragment, true);
                item.RewardAmount = "+" + fragment;
                item.RewardExtraTip = limitFragmentPerc > 0 ? "+" + limitFragmentPerc : string.Empty;
                item.IconScale = smallScale;
            }

            int crystal = d.TryGetInt("powerCrystal");
            if (crystal > 0)
            {
                var item = UIBindingHelper.GetItem<GameOverRewardItemContext>(rewardCount++, RewardList);
                item.RewardIcon = UIDataUtils.GetCostSprite(CostType.powerCrystal, true);
                item.RewardAmount = "+" + crystal;
                item.RewardExtraTip = limitCrystalPerc > 0 ? "+" + limitCrystalPerc : string.Empty;
                item.IconScale = smallScale;
            }

            // rewardCount tells the animation how many of the rows were filled in this pass.
            StartCoroutine(PlayRewardAnim(rewardCount, true));
        }

        /// <summary>
        /// Ignored while the finish page controller is waiting, while the event is closed, or once
        /// all levels are passed.
        /// </summary>
        public override void OnTapBtn2()
        {
            if (FightFinishPageController.Inst.IsWaitingPageFinish)
                return;

            var curGameMode = BattleContext.GameMode;

            bool isCurOpen = LevelRaceProfileHelper.IsInOpenTime(curGameMode);
            if (isCurOpen)
            {
                var type = BattleContext.LevelRaceType;
                bool isFinished = LevelRaceProfileHelper.IsFullPassed(curGameMode, type);
                if (!isFinished)
                {
                    int nextId = 0;
                    switch (curGameMode)
                    {
                        case GameMode.LEVEL_RACE:
                            // The next level is the profile's current level plus one, clamped to
                            // [1, max]. A current level of 0 gives 1, and a current level already
                            // at the max stays at the max.
                            nextId = Mathf.Clamp(ProfileMgr.LevelRaceProfile.GetCurLevel(type) + 1, 1, CfgDataCollection.GetLevelRaceCfgData().GetMaxLevel(type));
                            break;
                        case GameMode.LEVEL_RACE_X2:
                            nextId = Mathf.Clamp(ProfileMgr.LevelRaceX2Profile.GetCurLevel(type) + 1, 1, CfgDataCollection.GetLevelRaceX2CfgData().GetMaxLevel(type));
                            break;
                    }
                    // In a mode outside the two race modes, nextId stays 0.
                    BattleContext.MissionIndex = nextId;
                    // Each new attempt gets a freshly generated random terrain for the mode.
                    BattleContext.TerrainName = Utils.GenerateRandomTerrain(BattleContext.GameMode);
                    // Takes a profile snapshot and disconnects before starting offline mode with
                    // the next level and the race type.
                    Singleton<UserProfile>.Inst.TakeSnapshot(); 
                    PhotonNetwork.Disconnect();
                    Photon.PhotonHelper.OfflineMode(BattleContext.GameMode, BattleContext.TerrainName, new Dictionary<byte, object>
                    {
                        { MissionIndexKey, nextId },
                        { LevelRaceTypeKey, type }
                    });
                }
            }
        }

    }
}

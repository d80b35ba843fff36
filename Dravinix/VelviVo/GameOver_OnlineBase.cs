/*
 * Sets up the shared online result: OnCreate runs the base setup, clears the second button label,
 * names the mode in the subtitle, then reads the online battle status. Title, color and IsVictory
 * come from the win/lose result in modes with camps, or from fightRank in modes without camps.
 * Without an online status the title is left as the base set it and Credit shows only the stored
 * reputation, clamped. The subclasses shown call base.OnCreate before filling their own fields, so
 * these values are already set.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using UIBinding;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Shared result screen for online modes: sets the title from the win/lose result or from the
    /// player's rank, and shows reputation after the match.
    /// </summary>
    public abstract class GameOver_OnlineBase : GameOver_Base
    {
        /// <summary>
        /// Backs Score; exposed both as the property object and as a plain string.
        /// </summary>
        readonly Property<string> _privateScoreProperty = new Property<string>();
        readonly IntProperty _privateCreditProperty = new IntProperty();      
        /// <summary>
        /// Stays null after OnCreate when the current status is not an online one.
        /// </summary>
        private BattleStatus_Online battleStatus;

        public Property<string> ScoreProperty
        {
            get
            {
                return _privateScoreProperty;
            }
        }
        
        public String Score
        { 
            get
            {
                return ScoreProperty.GetValue();
            }
            set
            {
                ScoreProperty.SetValue(value, false);
            }
        }

        public IntProperty CreditProperty { get { return _privateCreditProperty; } }

        public Int32 Credit
        { 
            get
            {
                return CreditProperty.GetValue();
            }
            set
            {
                CreditProperty.SetValue(value, false);
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // The second button gets an empty label on every online result screen.
            Btn2Label = string.Empty;
            SubTitle = LocalizeUtils.GetGameModeName(BattleContext.GameMode);
            
            battleStatus = BattleStatusMgr.BattleStatus as BattleStatus_Online;
            // Stays 0 when there is no online status, so no reputation change is added.
            int reputationRewards = 0;
            if (battleStatus != null)
            {   
                //一场游戏胜利和失败的奖励，
                reputationRewards = battleStatus.reputation;
                //排除SC/PVP模式(黑池及自由模式)， 其他模式使用胜负判定
                //在SC/PVP模式下显示分：玩家排名; 否则显示分：Win/Lose
                if (!GameModeHelper.IsNullCampMode(BattleContext.GameMode))
                {
                    // None counts as a victory with the generic game-over title; Lose and Planish
                    // leave IsVictory as the base set it, and a result with no case leaves title
                    // and color unchanged too.
                    switch (battleStatus.gameResult)
                    {
                        case GameResult.None:
                            Title = LanguageManager.GetValue("GAMEOVER");
                            TitleColor = WinColor;
                            IsVictory = true;
                            break;
                        case GameResult.Win:
                            Title = LanguageManager.GetValue("Result_Win");
                            TitleColor = WinColor;
                            IsVictory = true;
                            break;
                        case GameResult.Lose:
                            Title = LanguageManager.GetValue("Result_Lose");
                            TitleColor = LoseColor;
                            break;
                        case GameResult.Planish:
                            Title = LanguageManager.GetValue("Result_Planish");
                            TitleColor = DrawColor;
                            break;
                    }
                }
                else
                {
                    // Rank is passed into the localized text, e.g. rank 2 fills "Event_Rank" with
                    // 2.
                    Title = LanguageManager.GetValue("Event_Rank", battleStatus.fightRank);
                    // Ranks 1 to 3 count as a victory; any rank above 3 shows the loss color.
                    if (battleStatus.fightRank > 3)
                    {
                        TitleColor = LoseColor;
                        IsVictory = false;
                    }
                    else
                    {
                        TitleColor = WinColor;
                        IsVictory = true;
                    }
                }
            }
            
            // Reputation shown is the stored value plus this match's change, kept within 0..100;
            // e.g. 95 + 10 shows 100, and 3 - 5 shows 0.
            Credit = Mathf.Clamp(ProfileMgr.ReputationProfile.ReputationValue + reputationRewards, 0, 100);

            // Rewards are refreshed last, after title and credit are set.
            RefreshReward(RewardList, 0, true);
        }
    }
}

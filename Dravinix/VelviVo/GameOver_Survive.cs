/*
 * Fills the survival mode result screen. It is always styled as a victory, with the wave count and
 * the game time shown in minutes and seconds. While the tutorial runs, the replay button is hidden
 * and a tutorial analytics step is logged if at least one wave was completed. Rewards are
 * refreshed at the end.
 */
using UIBinding;

namespace VelviVo
{
    using Dravinix;
    public class GameOver_Survive : GameOver_Base
    {
        readonly Property<string> _privateGameTimeProperty = new Property<string>();
        readonly Property<string> _privateWaveResultProperty = new Property<string>();

        public string GameTime
        {
            get
            {
                return _privateGameTimeProperty.GetValue();
            }
            set
            {
                _privateGameTimeProperty.SetValue(value, false);
            }
        }

        public string WaveResult
        {
            get
            {
                return _privateWaveResultProperty.GetValue();
            }
            set
            {
                _privateWaveResultProperty.SetValue(value, false);
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            SubTitle = LocalizeUtils.GetGameModeName(BattleContext.GameMode);
            Title = LanguageManager.GetValue("GAMEOVER");
            TitleColor = WinColor;
            var battleResult = BattleStatusMgr.BattleResult;
            // A missing wave key yields 0, so seven waves show the completed label followed by 7.
            int wave = DataUtil.TryGetInt(battleResult, "wave", 0);
            WaveResult = LanguageManager.GetAddColonValue("WaveCompleted", AppendPos.Rear) + wave;
            GameTime = Utils.SecondToMinSecFormate(FightTimeMgr.Inst.GameTime);

            // Survival has no loss state here, so the screen is always marked as a victory.
            IsVictory = true;
            var isTutorialRunning = MonoSingletonAC<TutorialMgr>.Inst.IsWork;
            Btn1Label = LanguageManager.GetValue("Back");
            // An empty label is set while the tutorial runs, so no replay is offered during it.
            Btn2Label = isTutorialRunning?string.Empty : LanguageManager.GetValue("PlayAgain");
            
            // The tutorial step is recorded only when the tutorial is active and at least one wave
            // was cleared.
            if (MonoSingletonAC<TutorialMgr>.Inst.IsWork && wave > 0)
            {
                GA.GameAnalysis.GA_TutorialStep("单人生存模式完成波次", 1);
            }

            RefreshReward(RewardList, 0, true);
        }

        /// <summary>
        /// Empty override without a base call, so the base class's bring-in behaviour does not run
        /// for this screen.
        /// </summary>
        public override void OnBringIn()
        {

        }
    }
}

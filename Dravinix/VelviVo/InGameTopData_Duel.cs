/*
 * Backs the duel mode's top bar with three bound strings: kills on the left, the "mine:opponent"
 * score in the middle and the formatted time on the right. Init fills in fixed starting values.
 * After that, RefreshData rewrites all three, and each Update method rewrites just one label.
 */
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    public class InGameTopData_Duel : InGameTopData
    {
        private readonly UIBinding.Property<string> _privateLabelLeftProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateLabelRightProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateLabelMiddleProperty = new UIBinding.Property<string>();

        public string LabelLeft
        {
            get { return _privateLabelLeftProperty.GetValue(); }
            set { _privateLabelLeftProperty.SetValue(value, false); }
        }

        public string LabelRight
        {
            get { return _privateLabelRightProperty.GetValue(); }
            set { _privateLabelRightProperty.SetValue(value, false); }
        }

        public string LabelMiddle
        {
            get { return _privateLabelMiddleProperty.GetValue(); }
            set { _privateLabelMiddleProperty.SetValue(value, false); }
        }

        public override void Init(GameMode gameMode)
        {
            base.Init(gameMode);
            // These starting values are literals, not formatter output, and they stay on screen
            // until the first RefreshData or Update call replaces them.
            LabelLeft = LanguageManager.GetAddColonValue("Kill", AppendPos.Rear) + " 0";
            LabelMiddle = "0:0";
            LabelRight = "2:30";
        }

        public void RefreshData(int kill, int myScore, int oppoScore, float time)
        {
            LabelLeft = LanguageManager.GetAddColonValue("Kill", AppendPos.Rear) + kill;
            // The two scores are joined with a colon and no padding, so 3 and 12 give "3:12".
            LabelMiddle = myScore + ":" + oppoScore;
            LabelRight = Utils.SecondToMinSecFormate(time);
        }

        public void UpdateTime(float gameTime)
        {
            LabelRight = Utils.SecondToMinSecFormate(gameTime);
        }

        public void UpdateScore(int myScore, int oppoScore)
        {
            LabelMiddle = myScore + ":" + oppoScore;
        }

        /// <summary>
        /// Builds the same left-label text as RefreshData, so the kill count can be changed alone
        /// without touching the score or the time.
        /// </summary>
        public void UpdateKillCount(int killCnt)
        {
            LabelLeft = LanguageManager.GetAddColonValue("Kill", AppendPos.Rear) + killCnt;
        }
    }
}

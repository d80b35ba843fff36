
/*
 * Drives the left and right labels of a second level-race top bar: the left shows progress toward
 * a target score and the right shows the formatted time. Init adds nothing to the base setup, so
 * both labels stay unset until their Update methods run.
 */
namespace VelviVo
{
    using Dravinix;
    public class InGameTopData_LevelRace2 : InGameTopData
    {
        private readonly UIBinding.Property<string> _privateLabelLeftProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateLabelRightProperty = new UIBinding.Property<string>();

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

        public override void Init(GameMode gameMode)
        {
            base.Init(gameMode);
        }

        public void UpdateScore(int myScore, int targetScore)
        {
            // For example, a score of 120 against a target of 500 reads as the SCORE text, a
            // space, then "120/500".
            LabelLeft = LanguageManager.GetValue("SCORE") + " " + myScore + "/" + targetScore;
        }

        public void UpdateTime(float time)
        {
            LabelRight = Utils.SecondToMinSecFormate(time);
        }
    }
}


/*
 * Binds a single middle label for the level-race top bar. Init only runs the base setup, so the
 * label stays unset until UpdateTime writes the time formatted by Utils.SecondToMinSecFormate.
 */
namespace VelviVo
{
    using Dravinix;
    public class InGameTopData_LevelRace : InGameTopData
    {
        private readonly UIBinding.Property<string> _privateLabelMiddleProperty = new UIBinding.Property<string>();

        public string LabelMiddle
        {
            get { return _privateLabelMiddleProperty.GetValue(); }
            set { _privateLabelMiddleProperty.SetValue(value, false); }
        }

        public override void Init(GameMode gameMode)
        {
            base.Init(gameMode);
        }

        public void UpdateTime(float time)
        {
            LabelMiddle = Utils.SecondToMinSecFormate(time);
        }
    }
}

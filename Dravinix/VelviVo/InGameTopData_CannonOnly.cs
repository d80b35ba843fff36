/*
 * Holds the two top-bar strings for the cannon-only mode. The left one shows the localized Wave
 * text followed by "current/max". The right one shows the hit rate as a whole-number percentage.
 * Init resets them to wave 1/3 and 0%, and RefreshData rewrites both at once.
 */
using Dravinix;

namespace VelviVo
{
    public class InGameTopData_CannonOnly : InGameTopData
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
            UpdateWave(1, 3);
            UpdateHitRate(0.0f);
        }

        public void RefreshData(int currentWave, int maxWave, float rate)
        {
            UpdateWave(currentWave, maxWave);
            UpdateHitRate(rate);
        }

        public void UpdateWave(int currentWave, int maxWave)
        {
            LabelLeft = LanguageManager.GetValue("Wave") + " " + currentWave + "/" + maxWave;
        }

        public void UpdateHitRate(float hitRate)
        {
            // The rate is a fraction that is multiplied by 100 and cast to int, which truncates
            // rather than rounds: 0.756 gives 75, not 76.
            LabelRight = LanguageManager.GetAddColonValue("HitRate", AppendPos.Rear) + " " + (int)(hitRate * 100) + "%";
        }
    }
}

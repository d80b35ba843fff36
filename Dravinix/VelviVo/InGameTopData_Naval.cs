/*
 * Feeds the naval mode's top bar: a wave counter on the left, and on the right a formatted time
 * whose color is bound separately. UpdateTime writes the text and the color together, so every
 * time update also restates the color. HasCountdown is exposed for binding, but no method here
 * writes it, so it keeps its default until a caller sets it.
 */
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    public class InGameTopData_Naval : InGameTopData
    {
        private readonly UIBinding.Property<string> _privateLabelLeftProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateLabelRightProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateHasCountdownProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.ColorProperty _privateLabelRightColorProperty = new UIBinding.ColorProperty();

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

        public bool HasCountdown
        {
            get { return _privateHasCountdownProperty.GetValue(); }
            set { _privateHasCountdownProperty.SetValue(value, false); }
        }

        public Color LabelRightColor
        {
            get { return _privateLabelRightColorProperty.GetValue(); }
            set { _privateLabelRightColorProperty.SetValue(value, false); }
        }

        public override void Init(GameMode gameMode)
        {
            base.Init(gameMode);
            // The starting wave text is the literal " 1/3", which matches what UpdateWave2(1, 3)
            // would build.
            LabelLeft = LanguageManager.GetValue("Wave") + " 1/3";
        }

        public void UpdateWave2(int wave, int maxWave)
        {
            LabelLeft = LanguageManager.GetValue("Wave") + " " + wave + "/" + maxWave;
        }

        public void UpdateTime(float time, Color color)
        {
            LabelRight = Utils.SecondToMinSecFormate(time);
            LabelRightColor = color;
        }
    }
}

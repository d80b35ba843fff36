/*
 * Shows the current wave as a localized label in the top-middle text. Initialization starts it at
 * wave 1, and later calls pick a plain or an "of max" format.
 */
using VelviVo;
using Dravinix;

namespace VelviVo
{
    public class InGameTopData_Survive : InGameTopData
    {
        /// <summary>
        /// LabelTopMiddle property.
        /// </summary>
        private readonly UIBinding.Property<string> _privateLabelTopMiddleProperty =
            new UIBinding.Property<string>();

        /// <summary>
        /// LabelTopMiddle property.
        /// </summary>
        public string LabelTopMiddle
        {
            get { return _privateLabelTopMiddleProperty.GetValue(); }
            set { _privateLabelTopMiddleProperty.SetValue(value);}
        }

        //-----------------------------------------------------------------------------

        public override void Init(GameMode gameMode)
        {
            base.Init(gameMode);
            // This runs after base initialization, so the label reads wave 1 from the start.
            UpdateWave(1);
        }
        
        public void UpdateWave(int wave)
        {
            // For example, wave 2 gives the localized Wave text followed by " 2".
            LabelTopMiddle = LanguageManager.GetValue("Wave") + " " + wave;
        }

        public void UpdateWave2(int wave,int maxWave)
        {
            // For example, wave 3 with maxWave 10 gives the localized Wave text followed by "
            // 3/10".
            LabelTopMiddle = LanguageManager.GetValue("Wave") + " " + wave + "/" + maxWave;
        }
    }   
}

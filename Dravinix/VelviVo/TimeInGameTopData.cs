/*
 * Holds a middle text label and its color, which starts as white, for timed modes. UpdateTime
 * turns a time value into display text through TimeFormatter. The Update override does nothing, so
 * the label changes only when UpdateTime is called or a property is set directly.
 */
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    public class TimeInGameTopData : InGameTopData
    {
        /// <summary>
        /// LabelMiddle property.
        /// </summary>
        protected readonly UIBinding.Property<string> _privateLabelMiddleProperty =
            new UIBinding.Property<string>();

        /// <summary>
        /// LabelMiddleColor property.
        /// </summary>
        protected readonly ColorProperty _privateLabelMiddleColorProperty =
            new ColorProperty(Color.white);

        
        /// <summary>
        /// LabelMiddle property.
        /// </summary>
        public string LabelMiddle
        {
            get { return _privateLabelMiddleProperty.GetValue(); }
            set { _privateLabelMiddleProperty.SetValue(value);}
        }

        /// <summary>
        /// LabelMiddleColor property.
        /// </summary>
        public Color LabelMiddleColor
        {
            get { return _privateLabelMiddleColorProperty.GetValue(); }
            set { _privateLabelMiddleColorProperty.SetValue(value);}
        }
        
        //----------------------------------------------------------------

        public void UpdateTime(float time)
        {
            LabelMiddle = TimeFormatter.GameModeTimeFormate(time);
        }
        
        /// <summary>
        /// The base Update is not called, so nothing runs here each frame.
        /// </summary>
        protected override void Update()
        {
        }
    }   
}

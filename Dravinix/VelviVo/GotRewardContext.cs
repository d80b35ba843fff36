/*
 * Backs one entry in the reward popup's list. Each public property forwards to a UIBinding
 * property object, so the bound item view reads these values. Target carries the per-reward
 * display data. A long press shows or hides an info bubble for that reward.
 */
using UIBinding;

namespace VelviVo
{
    public class GotRewardContext : ItemContext
    {
        /// <summary>
        /// Filled per reward by the popup's loader with the resource id, icon, icon transform and
        /// plane flags; OnLongPress reads its resId.
        /// </summary>
        public LuckyRewardContext Target = new LuckyRewardContext();

        #region Properties
        public int Amt
        {
            get {return _privateAmtProperty.GetValue(); }
            set {_privateAmtProperty.SetValue(value, false);}
        }
        public bool Active
        {
            get {return _privateActiveProperty.GetValue(); }
            set {_privateActiveProperty.SetValue(value, false);}
        }
        public bool ShowContent
        {
            get {return _privateShowContentProperty.GetValue(); }
            set {_privateShowContentProperty.SetValue(value, false);}
        }
        public int ConvertNum
        {
            get {return _privateConvertNumProperty.GetValue(); }
            set {_privateConvertNumProperty.SetValue(value, false);}
        }
        public bool IsConver
        {
            get {return _privateIsConverProperty.GetValue(); }
            set {_privateIsConverProperty.SetValue(value, false);}
        }
        #endregion
        #region Properties
        private readonly IntProperty _privateAmtProperty  = new IntProperty();
        private readonly BoolProperty _privateActiveProperty  = new BoolProperty();
        private readonly BoolProperty _privateShowContentProperty  = new BoolProperty();
        private readonly IntProperty _privateConvertNumProperty  = new IntProperty();
        private readonly BoolProperty _privateIsConverProperty  = new BoolProperty();
        #endregion

    
        /// <summary>
        /// An empty param array does nothing. Code 1 opens the bubble with the reward id as
        /// parameter, and any other code closes the same bubble by name.
        /// </summary>
        public void OnLongPress(object[] param)
        {
            if (param.Length > 0)
            {
                var code = (int)param[0];
                if (code == 1)
                {
                    BubbleManager.Inst.Show("LuckyRewardBubble", BubbleDirection.Auto, PageParam.Hash("rewardId", Target.resId));
                }
                else
                {
                    BubbleManager.Inst.Hide("LuckyRewardBubble");
                }
            }
        }
    }
}

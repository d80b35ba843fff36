/*
 * Holds the selected tab index and the newbie-tab flag as bindable properties. It forwards each
 * tab tap to the callback set by SetCallBack.
 */
using System;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
    public class DailyFilexibleModel : AbstractMode
    {
        /// <summary>
        /// A value from 0 to 2 that selects a sub page name in DailyFilexiblePage.
        /// </summary>
        private readonly UIBinding.IntProperty _privateBtnActiveIndexProperty=new UIBinding.IntProperty();

        private readonly UIBinding.BoolProperty _privateIsNewbieOutProperty=new UIBinding.BoolProperty();

        private Action<int> mAction;
        
        public int BtnActiveIndex
        {
            get
            {
                return _privateBtnActiveIndexProperty.GetValue();
            }
            set
            {
                _privateBtnActiveIndexProperty.SetValue(value);
            }
        }

        public bool IsNewbieOut
        {
            get
            {
                return _privateIsNewbieOutProperty.GetValue();
            }
            set
            {
                _privateIsNewbieOutProperty.SetValue(value);
            }
        }

        public DailyFilexibleModel(DailyFilexiblePage pDailyFilexiblePage) : base(pDailyFilexiblePage)
        {
        }

        public void OnTapChooseIndex(object[] param)
        {
            // A tap without parameters is ignored. SetCallBack must be called before any tap,
            // because mAction is invoked directly.
            if (param.Length > 0)
            {
                BtnActiveIndex = (int)param[0];
                mAction(BtnActiveIndex);
            }
        }

        public void SetCallBack(Action<int> pAction)
        {
            mAction = pAction;
        }
    }
}

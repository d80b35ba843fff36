/*
 * Binds one reward slot's icon, count, scale, box state and rotation to the UI, and handles taps
 * and long presses on it by the prefix of rewardId. Ids starting with "FJ_" or "TZ_" open a
 * close-up of that clothing item when tapped and never show a bubble. Every other id does nothing
 * on tap and shows or hides a reward bubble on long press. rewardId must be set before either
 * handler runs, because both call StartsWith on it.
 */
using UIBinding;
using Dravinix;
using UnityEngine;

namespace VelviVo
{
    public class ExchangeItemBox : ItemContext
    {
        private readonly UIBinding.Property<string> _privateItemIconProperty = new UIBinding.Property<string>();

        private readonly UIBinding.Property<string> _privateItemNumProperty = new UIBinding.Property<string>();

        private readonly UIBinding.Vector3Property _privateItemScaleProperty = new UIBinding.Vector3Property();

        public string rewardId;

        private readonly UIBinding.BoolProperty _privateIsBoxOutProperty = new UIBinding.BoolProperty();

        private readonly UIBinding.Vector3Property _privateItemRotationProperty = new UIBinding.Vector3Property();
        public string ItemIcon
        {
            get
            {
                return this._privateItemIconProperty.GetValue();
            }
            set
            {
                this._privateItemIconProperty.SetValue(value, false);
            }
        }

        public string ItemNum
        {
            get
            {
                return this._privateItemNumProperty.GetValue();
            }
            set
            {
                this._privateItemNumProperty.SetValue(value, false);
            }
        }

        public UnityEngine.Vector3 ItemScale
        {
            get
            {
                return this._privateItemScaleProperty.GetValue();
            }
            set
            {
                this._privateItemScaleProperty.SetValue(value, false);
            }
        }

        public bool IsBoxOut
        {
            get
            {
                return this._privateIsBoxOutProperty.GetValue();
            }
            set
            {
                this._privateIsBoxOutProperty.SetValue(value, false);
            }
        }

        public UnityEngine.Vector3 ItemRotation
        {
            get
            {
                return this._privateItemRotationProperty.GetValue();
            }
            set
            {
                this._privateItemRotationProperty.SetValue(value, false);
            }
        }

        public void OnTapRes()
        {
            if (rewardId.StartsWith("FJ_") ||  rewardId.StartsWith("TZ_"))
            {
                PageMgr.HideAllPopPage();
                // The number after the first underscore is the id; for example, "FJ_5" gives
                // clothId 5. int.Parse throws if that part is not numeric.
                int clothId = int.Parse(rewardId.Split('_')[1]);
                int coatId = 0;
                // For "TZ_" the number is a coat id. "TZ_12" gives coatId 12, and clothId becomes
                // that coat's plane from the coat config. "FJ_" ids keep coatId 0.
                if (rewardId.StartsWith("TZ_"))
                {
                    var itemCfg = CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(clothId);
                    coatId = clothId;
                    clothId = itemCfg.plane;
                }

                // The close-up page is opened with the plane and coat ids, on top of the pages
                // named in the other arguments.
                PageHepler.RedircetToBasePage("CloseUpPage",
                     "MainPage",
                     null,
                     null,
                     "DailyFilexiblePage",
                     PageParam.Hash("planeId", clothId, "coatId", coatId));
            }
        }

        public void OnLongPress(System.Object[] param)
        {
            // Clothing rewards open the close-up on tap instead, so a long press on them shows no
            // bubble.
            if (rewardId.StartsWith("FJ_") || rewardId.StartsWith("TZ_"))
            {
                return;
            }
            if (param.Length > 0)
            {
                // param[0] must be a boxed int, or the cast throws. A value of 1 shows the bubble
                // for this rewardId, and any other value hides it. An empty array does nothing.
                int index = (int)param[0];
                if (index == 1)
                {
                    MonoSingletonAC<BubbleManager>.Inst.Show("LuckyRewardBubble", BubbleDirection.Auto, PageParam.Hash("rewardId",
                    rewardId));
                }
                else
                {
                    MonoSingletonAC<BubbleManager>.Inst.Hide("LuckyRewardBubble");
                }
            }
        }
    }

}

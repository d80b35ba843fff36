/*
 * A list item in a reward box pop-up. It holds the icon, count, scale, rotation and flags that the
 * UI binds to, and it handles taps and long presses. Tapping a plane or coat reward sends the
 * player through the shop to the gift reward page for that plane, first leaving the lucky chest
 * page if it is open. Long-pressing any other reward shows a detail bubble, and releasing hides
 * it. Both handlers read the reward kind and number from mId.
 */
using System;
using XLua;
using Dravinix;
using UnityEngine;

namespace VelviVo
{
    [Hotfix]
    public class PopPageBoxItem : UIBinding.ItemContext
    {

        /// <summary>
        /// Reward id, written as a prefix and a number joined by an underscore, for example "FJ_3"
        /// or "TZ_7".
        /// </summary>
        public string mId;
        public int mIndex;

        #region ui content
        public string ItemIcon
        {
            get { return _privateItemIconProperty.GetValue(); }
            set { _privateItemIconProperty.SetValue(value, false); }
        }
        private readonly UIBinding.Property<string> _privateItemIconProperty = new UIBinding.Property<string>();

        public string ItemNum
        {
            get { return _privateItemNumProperty.GetValue(); }
            set { _privateItemNumProperty.SetValue(value, false); }
        }
        private readonly UIBinding.Property<string> _privateItemNumProperty = new UIBinding.Property<string>();

        public Vector3 ItemScale
        {
            get { return _privateItemScaleProperty.GetValue(); }
            set { _privateItemScaleProperty.SetValue(value, false); }
        }
        private readonly UIBinding.Vector3Property _privateItemScaleProperty = new UIBinding.Vector3Property();

        public Vector3 ItemRotation
        {
            get { return _privateItemRotationProperty.GetValue(); }
            set { _privateItemRotationProperty.SetValue(value, false); }
        }
        private readonly UIBinding.Vector3Property _privateItemRotationProperty = new UIBinding.Vector3Property();

        public bool IsItemOut
        {
            get { return _privateIsItemOutProperty.GetValue(); }
            set { _privateIsItemOutProperty.SetValue(value, false); }
        }
        private readonly UIBinding.BoolProperty _privateIsItemOutProperty = new UIBinding.BoolProperty();

        public bool IsPlane
        {
            get { return _privateIsPlaneProperty.GetValue(); }
            set { _privateIsPlaneProperty.SetValue(value, false); }
        }
        private readonly UIBinding.BoolProperty _privateIsPlaneProperty = new UIBinding.BoolProperty();
        #endregion

        public void OnClick()
        {
            // Only the "FJ" and "TZ" prefixes react to a tap. For these, the part after the
            // underscore must parse as an int, or int.Parse throws.
            string[] ar = mId.Split('_');
            if (ar[0] == "FJ" || ar[0] == "TZ")
            {
                int pId = int.Parse(ar[1]);
                int coatId = 0;
                if (ar[0] == "TZ")
                {
                    // For a coat, the number is the coat id, and the page is opened for the plane
                    // that owns it. So "TZ_7" gives coatId 7 and pId taken from that coat's
                    // config, while "FJ_3" gives pId 3 and coatId 0.
                    CoatEtcInfo cData = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(pId);
                    coatId = pId;
                    pId = cData.plane;
                }
                // The lucky chest page is exited first whenever the player is in it.
                if (MonoSingleton<LuckyChestManager>.Inst.IsInLucky)
                {
                    MonoSingleton<LuckyChestManager>.Inst.ExitLuckyChestPage();
                }
                // The plane and coat ids, with Index 1, are passed as parameters to the pages
                // opened by the redirect.
                PageHepler.RedircetToBasePage("CloseUpPage", "HypermarketPage", null, "Shop_GiftPage", "PopPage_GiftRwdPage",
                  PageParam.Hash("Index", 1, "planeId", pId, "coatId", coatId));
            }
        }

        public  void OnLongPress(object[] param)
        {
            // Detail bubbles are shown only for rewards that are neither planes nor coats; the
            // check looks at both the flag and the "TZ_" prefix.
            if (!IsPlane && !mId.StartsWith("TZ_"))
            {
                if (param.Length > 0)
                {
                    // The first parameter gives the press phase and must be a boxed int. A value
                    // of 1 shows the bubble for this reward, and any other value hides it. An
                    // empty array does nothing.
                    int index = (int)param[0];
                    if (index == 1) //BeginLongTapShowDetail
                    {
                        MonoSingletonAC<BubbleManager>.Inst.Show("LuckyRewardBubble", BubbleDirection.Top, PageParam.Hash("rewardId", mId,
                            "bodyOffset", new Vector2(0, -20)));
                    }
                    else
                    {
                        MonoSingletonAC<BubbleManager>.Inst.Hide("LuckyRewardBubble");
                    }
                }
            }
        }

    }

}

/*
 * Bindable row for one reward in a reward list, holding the icon, name, count and icon transform
 * values that DailySignRewardPage sets. Rewards whose id starts with FJ_ or TZ_ respond to
 * PlaneInfo by hiding popups and redirecting to CloseUpPage. All other rewards respond to long
 * presses with a LuckyRewardBubble, and DailySignRewardPage.OnDismiss also calls HideLastBubble.
 */
using GameFramework;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using Dravinix;

namespace VelviVo
{
    public class DisplayBoxItem : ItemContext
    {
        /// <summary>
        /// Full reward id such as FJ_3 or X_7, split out of the page parameter; PlaneInfo and
        /// OnLongPress both branch on its prefix, so it must be set before either runs.
        /// </summary>
        public string rewardId;
        /// <summary>
        /// Name of the page that filled this row, passed to RedircetToBasePage in PlaneInfo.
        /// </summary>
        public string mPageName;

        #region ItemIcon(项物icon)

        private readonly Property<string> _privateItemIconProperty = new Property<string>();

        /// <summary>
        /// ItemIcon(项物icon)
        /// </summary>
        public string ItemIcon
        {
            get { return _privateItemIconProperty.GetValue(); }
            set { _privateItemIconProperty.SetValue(value, false); }
        }

        #endregion

        #region IsConvert(当物品超过100体力时，体力显示100，且显示累计值)

        /// <summary>
        /// DailySignRewardPage sets this to false for every row it fills.
        /// </summary>
        private readonly BoolProperty _privateIsConvertProperty = new BoolProperty();

        /// <summary>
        /// IsConvert(当物品超过100体力时，体力显示100，且显示累计值)
        /// </summary>
        public bool IsConvert
        {
            get { return _privateIsConvertProperty.GetValue(); }
            set { _privateIsConvertProperty.SetValue(value, false); }
        }

        #endregion

        #region ConvertAmt(累加额)

        private readonly IntProperty _privateConvertAmtProperty = new IntProperty();

        /// <summary>
        /// ConvertAmt(累加额)
        /// </summary>
        public int ConvertAmt
        {
            get { return _privateConvertAmtProperty.GetValue(); }
            set { _privateConvertAmtProperty.SetValue(value, false); }
        }

        #endregion

        #region ItemNum(项物数量)

        private readonly Property<string> _privateItemNumProperty = new Property<string>();

        /// <summary>
        /// ItemNum(项物数量)
        /// </summary>
        public string ItemNum
        {
            get { return _privateItemNumProperty.GetValue(); }
            set { _privateItemNumProperty.SetValue(value, false); }
        }

        #endregion

        #region ItemName(项物名称)

        private readonly Property<string> _privateItemNameProperty = new Property<string>();

        /// <summary>
        /// ItemName(项物名称)
        /// </summary>
        public string ItemName
        {
            get { return _privateItemNameProperty.GetValue(); }
            set { _privateItemNameProperty.SetValue(value, false); }
        }

        #endregion

        #region IconRotation(项物图标久角度)

        private readonly Vector3Property _privateIconRotationProperty = new Vector3Property();

        /// <summary>
        /// IconRotation(项物图标久角度)
        /// </summary>
        public Vector3 IconRotation
        {
            get { return _privateIconRotationProperty.GetValue(); }
            set { _privateIconRotationProperty.SetValue(value, false); }
        }

        #endregion

        #region IconScale(项物图标大小)

        private readonly Vector3Property _privateIconScaleProperty = new Vector3Property();

        /// <summary>
        /// IconScale(项物图标大小)
        /// </summary>
        public Vector3 IconScale
        {
            get { return _privateIconScaleProperty.GetValue(); }
            set { _privateIconScaleProperty.SetValue(value, false); }
        }

        #endregion

        /// <summary>
        /// 查看飞机和时装
        /// </summary>
        public void PlaneInfo()
        {
            // Any other prefix returns without doing anything.
            if (rewardId.StartsWith("FJ_") || rewardId.StartsWith("TZ_"))
            {
                PageMgr.HideAllPopPage();
                // The text after the first underscore must parse as an int: FJ_5 gives planeId 5
                // and coatId 0, while for TZ_12 the 12 read here moves into coatId below.
                int planeId = int.Parse(rewardId.Split('_')[1]);
                int coatId = 0;
                if (rewardId.StartsWith("TZ_"))
                {
                    //时装
                    Dravinix.CoatEtcInfo coatInfo = Dravinix.CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(planeId);
                    coatId = planeId;
                    // For a TZ_ reward the number is a coat id, so the plane shown is the one the
                    // coat config lists for that coat; TZ_12 ends with coatId 12 and planeId set
                    // to that coat's plane.
                    planeId = coatInfo.plane;
                }
                // The planeId and coatId pair goes to CloseUpPage in a PageParam hash, together
                // with mPageName.
                PageHepler.RedircetToBasePage("CloseUpPage", "MainPage", null, null, mPageName, PageParam.Hash("planeId", planeId, "coatId", coatId));
            }
            
        }

        /// <summary>
        /// 浮动提示
        /// </summary>
        /// <param name="param"></param>
        public void OnLongPress(object[] param)
        {
            if(rewardId.StartsWith("FJ_") || rewardId.StartsWith("TZ_"))
            {
                //飞机有点击事件,不能有长按
                return;
            }
            // An empty param array is ignored; param[0] must be a boxed int, where 1 shows the
            // bubble for this rewardId and any other value hides it.
            if (param.Length > 0)
            {
                int count = (int)param[0];
                if (count == 1)
                {
                    //显示
                    MonoSingletonAC<BubbleManager>.Inst.Show("LuckyRewardBubble", BubbleDirection.Auto, PageParam.Hash("rewardId", rewardId));
                }
                else
                {
                    //隐藏当前提示
                    MonoSingletonAC<BubbleManager>.Inst.Hide("LuckyRewardBubble");
                }
            }
        }
    }
}

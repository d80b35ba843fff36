/*
 * View model for the daily sign reward popup: a bindable list of DisplayBoxItem rows plus a title
 * and three flags, all filled in by DailySignRewardPage.InitPage when the page is brought in. Each
 * scalar property wraps a private property object, reading through GetValue and writing through
 * SetValue with false as the second argument. SureClick is the only action, and it closes the
 * popup through the base class.
 */
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using Dravinix;
namespace VelviVo
{
    /// <summary>
    /// 签到奖励界面
    /// </summary>
    public class DailySignRewardModel : AbstractMode
    {
        /// <summary>
        /// Forwards the owning page to the AbstractMode constructor.
        /// </summary>
        public DailySignRewardModel(DailySignRewardPage pDailySignRewardPage)
            : base(pDailySignRewardPage)
        {

        }

        #region ItemList(物品列表)

        /// <summary>
        /// Readonly, so one collection lives as long as the model; InitPage refills and trims it
        /// rather than replacing it.
        /// </summary>
        private readonly Collection<DisplayBoxItem> _privateItemList = new Collection<DisplayBoxItem>();

        /// <summary>
        /// ItemList(物品列表)
        /// </summary>
        public Collection<DisplayBoxItem> ItemList
        {
            get { return _privateItemList; }

        }

        #endregion

        #region Title(标题)

        private readonly Property<string> _privateTitleProperty = new Property<string>();

        /// <summary>
        /// Title(标题)
        /// </summary>
        public string Title
        {
            get { return _privateTitleProperty.GetValue(); }
            set { _privateTitleProperty.SetValue(value, false); }
        }

        #endregion

        #region IsImage(是否显示背景)

        private readonly BoolProperty _privateIsImageProperty = new BoolProperty();

        /// <summary>
        /// IsImage(是否显示背景)
        /// </summary>
        public bool IsImage
        {
            get { return _privateIsImageProperty.GetValue(); }
            set { _privateIsImageProperty.SetValue(value, false); }
        }

        #endregion

        #region IsShowTip(是否显示提示)

        /// <summary>
        /// Set by InitPage from the reward ids' prefixes; see there for which entry decides it.
        /// </summary>
        private readonly BoolProperty _privateIsShowTipProperty = new BoolProperty();

        /// <summary>
        /// IsShowTip(是否显示提示)
        /// </summary>
        public bool IsShowTip
        {
            get { return _privateIsShowTipProperty.GetValue(); }
            set { _privateIsShowTipProperty.SetValue(value, false); }
        }

        #endregion

        #region IsDailySign(是不是签到)

        private readonly BoolProperty _privateIsDailySignProperty = new BoolProperty();

        /// <summary>
        /// IsDailySign(是不是签到)
        /// </summary>
        public bool IsDailySign
        {
            get { return _privateIsDailySignProperty.GetValue(); }
            set { _privateIsDailySignProperty.SetValue(value, false); }
        }

        #endregion

        /// <summary>
        /// 确定点击
        /// </summary>
        public void SureClick()
        {
            // Confirming does nothing here beyond closing; no reward is granted in this method.
            OnTapClose();
        }
    }
}

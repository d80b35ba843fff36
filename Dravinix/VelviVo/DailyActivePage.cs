/*
 * Builds and runs the activity tab list. One ActivityInfo is created for each ActivityType value
 * from 0 to 12. Only those with a positive id that are listed in _tabPages become buttons, in the
 * same order, and the first button is selected. Selecting a button shows the gift-code sub page
 * for GiftCode, and otherwise shows one ExceptCouponPage that is kept and refreshed with the
 * chosen type. Every 3 seconds CheckStale rebuilds all infos and buttons when the local date
 * string has changed, while Update recomputes each button's red mark every frame.
 */
using System.Collections.Generic;
using Dravinix;
using UIMark;
using UnityEngine.UI;

namespace VelviVo
{
    public class DailyActivePage : AbstractPage<DailyActiveModel>
    {
        public ScrollRect rect;

        private ExceptCouponPage mExceptCouponPage;

        /// <summary>
        /// The button selected last, kept so that its BtnActive highlight can be turned off when a
        /// different button is selected.
        /// </summary>
        private DailyActiveBtn mLastClickBtn;

        /// <summary>
        /// Holds one ActivityInfo per type 0..12, rebuilt by SetBtnInfo and refreshed in place by
        /// TryRefreshStaleData.
        /// </summary>
        private List<ActivityInfo> _allActivityList = new List<ActivityInfo>();

        /// <summary>
        /// The shown subset of _allActivityList. Entry i feeds button i of BtnList in SetBtn.
        /// </summary>
        private List<ActivityInfo> mBtnList = new List<ActivityInfo>();

        // 限时活动标签页面对应的活动类型集合
        private readonly List<ActivityType> _tabPages = new List<ActivityType>
        {
            ActivityType.DailyFight, ActivityType.SumFight, ActivityType.FestivalLogin, ActivityType.BigFight,
            ActivityType.DailyCharge, ActivityType.SumCharge, ActivityType.DailyConsume, ActivityType.SumConsume,
            ActivityType.DailyPeriod, ActivityType.DailyShare, ActivityType.FestivalShare, ActivityType.FestivalExchange,
            ActivityType.GiftCode
        };

        /// <summary>
        /// Index 0 is the page for every type except GiftCode, and index 1 is the gift-code page.
        /// </summary>
        private string[] mPageName = new string[2]
        {
            "Task_SubExceptCouponPage",
            "Task_SubCouponPage"
        };

        /// <summary>
        /// The date as "yyyy-MM-dd", compared on each check to detect a day change.
        /// </summary>
        private string today;

        public override void OnCreate()
        {

        }

        public override void OnBringIn()
        {
            // Set before the first CheckStale runs, so opening the page is not counted as a new
            // day.
            today = TimeManager.Inst.ClientTrustyNowTime.ToString("yyyy-MM-dd");

            SetBtnInfo();
            SetBtn();

            base.StandardModel.BtnList.OnItemSelect += BtnList_OnItemSelect;
            BtnList_OnItemSelect(base.StandardModel.BtnList.GetItem(0));

            // 定时更新活动数据。
            InvokeRepeating("CheckStale", 3, 3);

            if (rect != null)
            {
                // In a ScrollRect, a vertical normalized position of 1 is the top of the list.
                rect.verticalNormalizedPosition = 1;
            }
        }

        private void Update()
        {
            // for red mark
            RefreshMark();
        }

        // for red mark
        private void RefreshMark()
        {
            // A button's mark is visible if its activity period has not been opened yet or if it
            // has a reward waiting. The type is turned into a string because that is the key form
            // StoreOa also uses.
            for (int i = 0, count = base.StandardModel.BtnList.Count; i < count; i++)
            {
                var item = base.StandardModel.BtnList.GetItem(i);
                var actType = item.actType + string.Empty;
                item.MarkVisible = MarkManager.Inst.IsNewOa(actType, item.periodId)
                                   || MarkManager.Inst.HasRewardToReceive(actType);
            }
        }

        private void CheckStale()
        {
            // 时间表活动跨天失效了
            var stale = TryRefreshStaleData();
            if (stale)
            {
                SetBtnInfo();
                SetBtn();
            }
        }

        /// <summary>
        /// Returns true only when the day changed, after re-running Init on every info. Otherwise
        /// each info refreshes itself if needed and false is returned, so the buttons are not
        /// rebuilt.
        /// </summary>
        bool TryRefreshStaleData()
        {
            bool stale = false;
            if (IsSwitchToNewDay())
            {
                foreach (var actInfo in _allActivityList)
                    actInfo.Init();
                stale = true;
            }
            else
            {
                foreach (var actInfo in _allActivityList)
                    actInfo.RefreshStaleIfNeed();
            }

            return stale;
        }

        bool IsSwitchToNewDay()
        {
            // Updates today as a side effect, so a date change is reported only once. At 23:59:58
            // the stored day matches and false is returned. At the next check after midnight the
            // new date differs, so true is returned and stored, and the following check returns
            // false again.
            var newDay = TimeManager.Inst.ClientTrustyNowTime.ToString("yyyy-MM-dd");
            if (newDay != today)
            {
                today = newDay;
                return true;
            }

            return false;
        }

        public override void OnDismiss()
        {
            // Dropping the reference makes the next selection show ExceptCouponPage again through
            // ShowTabPage.
            mExceptCouponPage = null;
            CancelInvoke("CheckStale");

            if (BubbleManager.Exist())
            {
                BubbleManager.Inst.HideLastBubble();
            }
        }

        private void BtnList_OnItemSelect(UIBinding.ItemContext itemContext)
        {
            if (itemContext == null)
            {
                return;
            }

            // 跳转活动页面
            var daBtn = itemContext as DailyActiveBtn;

            daBtn.BtnActive = true;

            if (daBtn.actType == ActivityType.GiftCode)
            {
                // The page reference is cleared so that the next non-gift selection shows
                // ExceptCouponPage again before refreshing it.
                ShowTabPage(mPageName[1]);

                // 只释放ExceptCouponPage,礼包兑换页面可以留着
                mExceptCouponPage = null;
            }
            else
            {
                if (mExceptCouponPage == null)
                {
                    // 逻辑上保证了在点击事件前完成这个初始化
                    mExceptCouponPage = ShowTabPage(mPageName[0]) as ExceptCouponPage;
                }

                // The same sub page is reused for every non-gift type and only refilled with the
                // selected type.
                mExceptCouponPage.RefreshPage(daBtn.actType);
            }

            if (mLastClickBtn != null && mLastClickBtn != daBtn)
            {
                mLastClickBtn.BtnActive = false;
            }

            mLastClickBtn = daBtn;
            // The selection is tracked through mLastClickBtn and BtnActive rather than the list's
            // SelectedItem.
            base.StandardModel.BtnList.SelectedItem = null;

            // Records this period as seen, which makes IsNewOa false for it in RefreshMark.
            MarkManager.Inst.StoreOa(daBtn.actType + string.Empty, daBtn.periodId);
        }

        void SetBtnInfo()
        {
            // 把所有活动初始化一遍
            int typeCount = 13;

            // Both lists are cleared so that a rebuild after a day change does not add duplicates.
            _allActivityList.Clear();
            mBtnList.Clear();
            for (int i = 0; i < typeCount; i++)
            {
                var type = (ActivityType)i;
                var actInfo = new ActivityInfo(type);
                _allActivityList.Add(actInfo);
            }

            foreach (var act in _allActivityList)
            {
                // 有些没有活动入口或者没实现，不需要添加进活动列表
                if (act.id > 0 && _tabPages.Contains(act.type))
                {
                    // The activity is kept only if it has a positive id and has a tab in
                    // _tabPages.
                    mBtnList.Add(act);
                }
            }
        }

        void SetBtn()
        {
            // 设置全部按钮
            for (int i = 0; i < mBtnList.Count; i++)
            {
                // The button is reused at the same index as its info in mBtnList.
                DailyActiveBtn daBtn = UIBinding.UIBindingHelper.GetItem<DailyActiveBtn>(i, base.StandardModel.BtnList);
                var actInfo = mBtnList[i];

                // 活动的数据
                daBtn.actType = actInfo.type;
                daBtn.periodId = actInfo.periodId;
                daBtn.actId = actInfo.id;
                daBtn.NameLabel = actInfo.title;
                daBtn.TimeLable = actInfo.theme;

                // 领取页面的角标
                if (!IsLimite(actInfo.type))
                {
                    daBtn.IconActive = true;
                    daBtn.BtnOutImage = "Tag_1";
                    daBtn.BtnText = LanguageManager.GetValue("LimitedTime");
                }
            }

            // 较小屏幕时如果领取奖励页面打开着，刷新时会变灰，这里简单的隐藏掉
            if (PageMgr.IsPageActice("ConfirmPage"))
            {
                PageMgr.Hide("ConfirmPage");
            }

            // After a rebuild the first button is selected again, which refreshes the shown sub
            // page.
            BtnList_OnItemSelect(base.StandardModel.BtnList.GetItem(0));

            //超出页签数目，且已形成实例的需要隐藏
            PageHepler.RemoveMoreoutItem(mBtnList.Count, StandardModel.BtnList);
        }

        // 由于每日活动的领取组件协议需要传入活动类型，所以增加了活动类型来判断该活动是否为非限时活动
        bool IsLimite(ActivityType type)
        {
            // True for DailyPeriod, DailyShare and GiftCode, and false for all other types.
            return type == ActivityType.DailyPeriod || type == ActivityType.DailyShare ||
                   type == ActivityType.GiftCode;
        }
    }
}

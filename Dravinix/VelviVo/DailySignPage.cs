/*
 * Shows the daily sign-in grid. InitPage fills one item per reward in the configured scheme from
 * the profile's current day and claim state. It runs on opening and again each time a
 * "UserProfileUpdated" message arrives. The listener is added in OnBringIn and removed in
 * OnDismiss. When today's reward is claimable, that item is remembered so that
 * OnReceiveTodayReward can mark it as taken and play the tick animation once.
 */
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using DG.Tweening;

namespace VelviVo
{
    using Dravinix;
    public class DailySignPage : AbstractPage<DailySignModel>
    {
        /// <summary>
        /// Set only when today's reward is unclaimed, and cleared after the animation runs.
        /// </summary>
        DailySignItem todayItem;

        [Header("对勾动画")]
        public Transform itemParent;
        /// <summary>
        /// The cell starts at this scale and shrinks to 1 over tweenTime seconds, following curve.
        /// </summary>
        public float startScale=3;
        public float tweenTime=0.5f;
        public AnimationCurve curve = AnimationCurve.Linear(0,0,1,1);

        public override void OnCreate()
        {

        }

        public override void OnBringIn()
        {
            InitPage();
            Messenger.AddListener("UserProfileUpdated", InitPage);

            //宾果只刷新宾果数据，登陆奖励页只刷新登陆奖励数据
            ProfileMgr.DailySignRwdProfile.TryRefreshRefreshDailySignRwd();
        }

        public override void OnDismiss()
        {
            if (PageMgr.IsPageActice("MainPage"))
            {
                var mainPage = PageMgr.GetPage("MainPage") as MainPage;
                mainPage.WelcomeNewPlane();
            }
            Messenger.RemoveListener("UserProfileUpdated", InitPage);
        }

        /// <summary>
        /// Called when the reward popup of today's claim closes: today's cell (child dayIdx - 1 of
        /// itemParent) shows its tick and shrinks from startScale back to its size.
        /// </summary>
        public void OnReceiveTodayReward()
        {
            if (todayItem == null)
            {
                return;
            }
            todayItem.IsGet = true;
            // dayIdx is 1-based, while child indexes start at 0.
            int index = todayItem.dayIdx - 1;
            if (itemParent != null && index < itemParent.childCount)
            {
                var cell = itemParent.GetChild(index);
                cell.localScale = Vector3.one * startScale;
                cell.DOScale(1f, tweenTime).SetEase(curve);
            }
            // Cleared so that a repeated call does nothing.
            todayItem = null;
        }

        void InitPage()
        {
            int idx = 0;
            int scheme = ProfileMgr.DailySignRwdProfile.RewardScheme;
            List<string> arr = CfgDataCollection.GetDailySignRwdCfgData(true).GetRewardsWithScheme(scheme);
            var isGet = false;
            // isGet holds the "can receive" flag, not whether the reward was already taken.
            var dayIdx = ProfileMgr.DailySignRwdProfile.GetCurrentDayIdx(out isGet);

            for (int i = 0; i < arr.Count; i++)
            {
                var str = arr[i];
                var day = i + 1;
                var item = UIBinding.UIBindingHelper.GetItem<DailySignItem>(idx, StandardModel.ItemList);
                // Each entry must be in "resource:amount" form. An entry of "R:5" gives resource R
                // and amount 5, and a missing or non-numeric amount makes int.Parse throw.
                var single = str.Split(new char[] { ':' });
                var _str = single[0];
                var num = int.Parse(single[1]);                
                item.mID = str;
                item.mStr = _str;
                item.RewardNum = num;
                //第一天签到出现飘屏领取对勾的情况，修改一下显示
                if (day == dayIdx && isGet)
                {
                    item.IsGet = false;
                    todayItem = item;
                }
                else
                    item.IsGet = day <= dayIdx;
                item.DayNum = day == dayIdx ? LanguageManager.GetValue("Today") : string.Format(LanguageManager.GetValue("DailyCount"), day);
                item.TodayColor = day == dayIdx ? Color.white : UIDataUtils.BLUE_TXT_COLOR;
                item.CanReceive = day == dayIdx && isGet;
                item.dayIdx = day;
                Vector3 rotation = Vector3.zero;
                Vector3 scale = Vector3.one;
                item.RewardIcon = UIDataUtils.GetRewardIcon(_str, ref rotation, ref scale);
                item.IconRotation = rotation;
                // Icons whose resource starts with "FJ_" use a fixed scale of 0.95 instead of the
                // scale from GetRewardIcon.
                if (_str.StartsWith("FJ_"))
                    item.IconScale = new Vector3(0.95f, 0.95f, 0.95f);
                else item.IconScale = scale;
                idx++;
            }
        }
    }
}

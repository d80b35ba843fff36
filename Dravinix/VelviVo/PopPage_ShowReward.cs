/*
 * Pops up a list of received rewards with an entrance animation. OnBringIn reads hasPlane and
 * rewardList from Param, links up with the lucky chest page, sizes the scroll area to the reward
 * count, then starts PlayAnim and fills the item contexts through LoadRewards. Active gates both
 * the delayed start of PlayAnim and the close tap. showInQueue and isTweening let a tap during the
 * one-by-one reveal skip the delays instead of closing. OnFinishDismiss clears shared state and
 * notifies the daily sign, helmet reward and lucky chest pages.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI.Extensions;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    public class PopPage_ShowReward : AbstractPage
    {
        #region 属性

        public bool Active
        {
            get { return _privateActiveProperty.GetValue(); }
            set { _privateActiveProperty.SetValue(value, false); }
        }

        public Vector2 BgSize
        {
            get { return _privateBgSizeProperty.GetValue(); }
            set { _privateBgSizeProperty.SetValue(value, false); }
        }

        public Vector2 ViewSize
        {
            get { return _privateViewSizeProperty.GetValue(); }
            set { _privateViewSizeProperty.SetValue(value, false); }
        }

        /// <summary>
        /// Item contexts are reused by index across openings. Entries past the current reward count
        /// are deactivated, not removed.
        /// </summary>
        public Collection<GotRewardContext> RewardList
        {
            get { return _privateRewardList; }
        }

        #endregion

        #region 生命周期

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // 初始化scroll位置
            if (scroll != null)
            {
                // A vertical normalized position of 1 is the top of the list.
                scroll.verticalNormalizedPosition = 1;
            }

            // CallLuckyPage gets !hasPlane, so a reward without a plane hides this page until the
            // chest opening animation ends.
            hasPlane = Param.ContainsKey("hasPlane") ? (bool)Param["hasPlane"] : false;

            // 呼出幸运箱子界面
            CallLuckyPage(!hasPlane);

            // 取出数据
            rewardList = Param.ContainsKey("rewardList") ? (List<ChestRewardResponseItem>)Param["rewardList"] : null;
            // With no rewardList, no sizing, animation or items happen.
            if (rewardList != null)
            {
                var cnt = rewardList.Count;
                RefreshViewSize(cnt);

                // StartCoroutine runs PlayAnim up to its first yield, setting showInQueue to true.
                // LoadRewards then overwrites showInQueue from needAnim before the reveal loop
                // runs, and the loop reads RewardList only after LoadRewards has filled it.
                StartCoroutine(PlayAnim());
                LoadRewards();
            }
        }

        public override void OnFinishBringIn()
        {
            base.OnFinishBringIn();
            UnitsAudioHelper.PlayeUIClip("Yougot");
        }

        public override void OnFinishDismiss()
        {
            // Stops PlayAnim and CheckIsChestAnimOver if either is still waiting.
            StopAllCoroutines();

            Param.Clear();
            if (rewardList != null)
            {
                // The list is the object taken from Param by cast, so clearing it empties that
                // stored list as well.
                rewardList.Clear();
            }

            CallDailySign();
            GoldHelTickAni();
            
            // fromLucky was set in CallLuckyPage; the chest page is reopened and the flag is reset
            // for the next opening.
            if (fromLucky)
            {
                LuckyChestManager.Inst.ShowLuckyChestPage();
                fromLucky = false;
            }

            hasPlane = false;
            showInQueue = false;
            isTweening = false;

            // 清掉语音
            if (MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }

            // The base dismiss runs last, after all local cleanup.
            base.OnFinishDismiss();
        }

        /// <summary>
        /// Reads detail, Convert and needAnim from Param. needAnim defaults to true, which hides
        /// each item's content until PlayAnim reveals it.
        /// </summary>
        private void LoadRewards()
        {
            var detail = Param.ContainsKey("detail") ? (string)Param["detail"] : string.Empty;
            var convert = Param.ContainsKey("Convert") ? (bool)Param["Convert"] : false;
            showInQueue = Param.ContainsKey("needAnim") ? (bool)Param["needAnim"] : true;

            // 发放物品
            int indx;
            GotRewardContext item;
            string resId;
            var rot = Vector3.zero;
            var scale = Vector3.one;
            int rewardKind = 0;
            var cnt = rewardList.Count;
            for (indx = 0; indx < cnt; indx++)
            {
                var sp = rewardList[indx];
                item = UIBindingHelper.GetItem<GotRewardContext>(indx, RewardList);
                item.IsConver = false;
                
                resId = sp.resId;
                // rot and scale are reset for each reward because GetRewardIcon takes them by ref
                // and may change them. The results are stored on Target below.
                rot = Vector3.zero;
                scale = Vector3.one;

                item.Target.resId = resId;
                // Resource ids containing "liveness" use kind 1; all others use 0.
                rewardKind = resId.Contains("liveness") ? 1 : 0;
                item.Target.Icon = UIDataUtils.GetRewardIcon(resId, ref rot, ref scale, rewardKind, true);
                item.Amt = sp.amount;
                item.ShowContent = !showInQueue;
                item.Active = true;

                // The level is the second underscore-separated field, so "FJ_12" gives 12. That
                // field must parse as an int.
                if (resId.StartsWith("FJ_"))
                {
                    // 飞机等级转化为金币或者钻石
                    var lvl = int.Parse(resId.Split('_')[1]);
                    // Conversion happens only for these two detail values with Convert true.
                    // ConvertNum is the numeric category times two, so category 3 gives 6. The
                    // amount is also logged as "coinL".
                    if (detail == "运营活动" || detail == "每日签到")
                    {
                        // 运营活动特殊处理 每日签到特殊处理
                        if (convert)
                        {
                            var category = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(lvl);
                            var cnum = (int)category * 2;
                            item.IsConver = true;
                            item.ConvertNum = cnum;
                            GA.GameAnalysis.GiveData("coinL", cnum, category  +  "级飞机转换来自"  +  detail);
                        }
                    }
                    
                    // The plane flag and category icon are set whether or not the plane was
                    // converted.
                    item.Target.IsPlane = true;
                    var category1 = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(lvl);
                    item.Target.CatIcon = UIDataUtils.GetPlaneCategoryIcon(category1, true);
                }
                else
                {
                    item.Target.IsPlane = false;
                }

                item.Target.IconEuler = rot;
                item.Target.IconScale = scale;
            }

            // Leftover contexts from an earlier, longer list are hidden.
            var max = RewardList.Count;
            if (cnt < max)
            {
                for (var indx1 = cnt; indx1 < max; ++indx1)
                {
                    var item1 = RewardList.GetItem(indx1);
                    item1.Active = false;
                }
            }
        }

        #endregion

        #region 动画

        /// <summary>
        /// When opened from the lucky chest, waits until Active turns true. The tweens use From()
        /// to animate in from the given values and SetUpdate(true) for unscaled time, matching the
        /// realtime waits.
        /// </summary>
        private IEnumerator PlayAnim()
        {
            showInQueue = true;
            isTweening = true;
            if (fromLucky)
            {                
                yield return new WaitUntil(() => Active);
            }

            // 播放底板动画
            if (mask != null)
            {
                mask.DOFade(0,  fadeInTime_mask).From().SetAutoKill().SetUpdate(true);
            }

            if (scroll != null)
            {
                scroll.transform.DOScale(startScale_scroll, fadeInTime_scroll).SetEase(scaleEase_scroll).From()
                    .SetAutoKill().SetUpdate(true);
                if (cg != null)
                    cg.DOFade(0,  fadeInTime_scroll).SetEase(fadeInEase_scroll).From().SetAutoKill().SetUpdate(true);
            }

            // Items start appearing only after the scroll fade-in has finished.
            yield return Yielders.GetWaitForSecondsRealtime(fadeInTime_scroll);


            // 依次出现物品
            var cnt = RewardList.Count;
            for (var indx = 0; indx < cnt; ++indx)
            {
                var item = RewardList.GetItem(indx);
                item.ShowContent = true;

                // Re-checked on each item, so a tap that clears showInQueue makes the remaining
                // items appear at once.
                if (showInQueue)
                    yield return Yielders.GetWaitForSecondsRealtime(rewardAppearInterval);
            }

            // Clearing both flags lets the next tap close the page.
            isTweening = false;
            showInQueue = false;
        }

        /// <summary>
        /// Counts 0–5 use size_1, 6–10 size_2, 11–15 size_3, and 16 or more size_4. For 16 or more,
        /// the view is 30 shorter and the content height is computed from five items per row at 150
        /// each. With 17 items, SpacingY 20 and paddings 10 and 10: 4 rows × 170 + 20 − 20 = 680.
        /// </summary>
        private void RefreshViewSize(int cnt)
        {
            var totalHeight = size_1.y;
            if (cnt < 6)
            {
                BgSize = size_1;
                ViewSize = size_1;
            }
            else if (cnt < 11)
            {
                BgSize = size_2;
                ViewSize = size_2;
                totalHeight = size_2.y;
            }
            else if (cnt < 16)
            {
                BgSize = size_3;
                ViewSize = size_3;
                totalHeight = size_3.y;
            }
            else
            {
                BgSize = size_4;
                ViewSize = size_4 - new Vector2(0, 30);

                var flow = scroll.content.GetComponent<FlowLayoutGroup>();
                totalHeight = (flow.SpacingY + 150) * Mathf.CeilToInt((cnt / 5f)) +
                              flow.padding.top + flow.padding.bottom - flow.SpacingY;
            }

            scroll.content.GetComponent<RectTransform>()
                .SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, totalHeight);
        }

        #endregion

        #region 衔接其他逻辑

        /// <summary>
        /// Only when the lucky chest page is shown does the page mark fromLucky and hide the other
        /// popups. With hideUi it stays inactive until the chest animation ends; otherwise it is
        /// active at once.
        /// </summary>
        private void CallLuckyPage(bool hideUi)
        {
            var page = PageMgr.GetPage("LuckyChestPage") as LuckyChestPage;
            if (page != null && page.Shown)
            {
                fromLucky = true;
                PageMgr.HideAllPopPage();
                if (hideUi)
                {
                    Active = false;
                    StartCoroutine(CheckIsChestAnimOver());
                }
                else
                {
                    Active = true;
                }
            }
            else
            {
                Active = true;
            }
        }

        /// <summary>
        /// Waits until the chest stops opening, then waitTime seconds in real time, before enabling
        /// the page.
        /// </summary>
        private IEnumerator CheckIsChestAnimOver()
        {
            yield return new WaitUntil(() => !LuckyChestManager.Inst.IsOpening);
            yield return Yielders.GetWaitForSecondsRealtime(waitTime);
            Active = true;
        }

        /// <summary>
        /// Plays the helmet page's tick animation only when that page is both active and shown.
        /// </summary>
        private void GoldHelTickAni()
        {
            if (!PageMgr.IsPageActice("Helmet_RewardPage"))
                return;

            var page = PageMgr.GetPage("Helmet_RewardPage") as Helmet_RewardPage;
            if (page != null && page.Shown)
            {
                page.OnPlayTickAni();
            }
        }

        private void CallDailySign()
        {
            var page = PageMgr.GetPage("DailySignPage") as DailySignPage;
            if (page != null && page.Shown)
            {
                page.OnReceiveTodayReward();
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// Ignored while Active is false. A tap during the queued reveal only cancels the remaining
        /// delays. A later tap unfocuses the current chest when opened from the lucky page, then
        /// hides the page, which leads to OnFinishDismiss.
        /// </summary>
        public void OnTapClose()
        {
            if (!Active)
                return;

            if (showInQueue && isTweening)
            {
                showInQueue = false;
                return;
            }
            
            if (fromLucky)
            {
                LuckyChestManager.Inst.FocusLuckyChest(LuckyChestManager.Inst.currentChestId, false);
            }
            Hide();
        }

        #endregion

        #region 私有数据

        private readonly BoolProperty _privateActiveProperty = new BoolProperty();
        private readonly Vector2Property _privateBgSizeProperty = new Vector2Property();
        private readonly Vector2Property _privateViewSizeProperty = new Vector2Property();
        private readonly Collection<GotRewardContext> _privateRewardList = new Collection<GotRewardContext>();
        #endregion

        #region 持有的数据

        /// <summary>
        /// All four sizes share a width of 1600. The heights grow with the count bands in
        /// RefreshViewSize.
        /// </summary>
        private readonly Vector2 size_1 = new Vector2(1600, 240);
        private readonly Vector2 size_2 = new Vector2(1600, 400);
        private readonly Vector2 size_3 = new Vector2(1600, 570);
        private readonly Vector2 size_4 = new Vector2(1600, 760);

        private bool hasPlane;
        private bool fromLucky;
        /// <summary>
        /// True while items are revealed one at a time; PlayAnim and LoadRewards set it, and
        /// OnTapClose clears it.
        /// </summary>
        private bool showInQueue;

        /// <summary>
        /// True from PlayAnim's start until its reveal loop ends.
        /// </summary>
        private bool isTweening;

        /// <summary>
        /// Extra realtime delay after the chest animation before this page becomes active.
        /// </summary>
        public float waitTime = 0.2f;

        [Header("遮罩动画")]
        public Image mask;
        public float fadeInTime_mask = 0.2f;

        [Header("底板动画")]
        public ScrollRect scroll;
        public CanvasGroup cg;
        public float fadeInTime_scroll = 0.25f;
        public AnimationCurve fadeInEase_scroll = AnimationCurve.Linear(0, 0, 1, 1);
        public float startScale_scroll = 1.5f;
        public AnimationCurve scaleEase_scroll = AnimationCurve.Linear(0, 0, 1, 1);

        [Header("物品动画")]
        public float rewardAppearInterval = 0.2f;

        /// <summary>
        /// Replaced in OnBringIn by the Param list, or by null when Param has none.
        /// </summary>
        public List<ChestRewardResponseItem> rewardList = new List<ChestRewardResponseItem>();

        #endregion
    }
}

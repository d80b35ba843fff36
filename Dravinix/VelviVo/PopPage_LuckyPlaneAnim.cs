/*
 * Plays a reveal animation for each plane found in a chest reward list, one plane per tap, and
 * then hands the whole reward list on to PopPage_ShowReward. OnBringIn resets the visuals and
 * copies every reward whose resId starts with "FJ_" into gotPlanes. If there is at least one, a
 * coroutine waits for LuckyChestManager to finish opening and then plays the first plane. Each
 * later tap calls Play again, which is ignored while a tween sequence runs. animNum counts down
 * the planes left, and OnFinishDismiss stops coroutines and empties gotPlanes so the next showing
 * starts from nothing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    public class PopPage_LuckyPlaneAnim : AbstractPage
    {

        #region overrides

        /// <summary>
        /// Hides every assigned particle system once at creation, skipping null slots, so that only
        /// the one PlayParticle picks for a category becomes visible later.
        /// </summary>
        public override void OnCreate()
        {
            foreach (var ps in particls)
            {
                if (ps != null)
                {
                    ps.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Clears isTweening so Play is not blocked by a sequence from an earlier showing. Active
        /// stays false until PlayAnim sets it, and the three animated groups stay hidden until Play
        /// activates them.
        /// </summary>
        public override void OnBringIn()
        {
            isTweening = false;
            Active = false;

            if (planeTrans != null)
            {
                planeTrans.gameObject.SetActive(false);
            }
            if (convertTrans != null)
            {
                convertTrans.gameObject.SetActive(false);
            }
            if (continuetrans != null)
            {
                continuetrans.gameObject.SetActive(false);
            }

            // Cleared so a name from the previous showing is not displayed before the first Play.
            PlaneName = string.Empty;

            // Both params are optional, and a missing key yields null. The list keeps every
            // reward, not only planes, because the whole list is forwarded at the end.
            var rewList = Param.ContainsKey("rewardList") ? (List<ChestRewardResponseItem>) Param["rewardList"] : null;
            detail = Param.ContainsKey("detail") ? (string)Param["detail"] : null;
            
            if (rewList != null)
            {
                foreach (var rep in rewList)
                {
                    // Only rewards with an "FJ_" resId are animated here; the others are skipped
                    // but still reach PopPage_ShowReward through Param.
                    if (rep.resId.StartsWith("FJ_"))
                    {
                        //已经获得的飞机
                        gotPlanes.Add(rep);
                    }
                }

                // With 3 planes, animNum starts at 3 and the following calls to Play show indices
                // 0, 1 and 2. The next call, at animNum 0, opens the reward popup. With no planes
                // nothing starts and Active stays false.
                if (gotPlanes.Count > 0)
                {
                    animNum = gotPlanes.Count;
                    CallLuckyPage(true);
                }
            }
        }

        public override void OnFinishDismiss()
        {
            StopAllCoroutines();
            gotPlanes.Clear();
            base.OnFinishDismiss();
        }
        #endregion
        /// <summary>
        /// Proceeds only when LuckyChestPage exists and is Shown. It then calls
        /// PageMgr.HideAllPopPage and, when hideUi is true, starts the reveal coroutine.
        /// </summary>
        private void CallLuckyPage(bool hideUi)
        {
            LuckyChestPage page = PageMgr.GetPage("LuckyChestPage") as LuckyChestPage;
            if (page != null && page.Shown)
            {
                PageMgr.HideAllPopPage();
                if (hideUi)
                {
                    StartCoroutine(PlayAnim());
                }
            }
        }
        /// <summary>
        /// Checks IsOpening every frame and continues only once it is false, so the first plane
        /// appears after the chest opening has finished.
        /// </summary>
        IEnumerator PlayAnim()
        {
            yield return new WaitUntil(() =>
            {
                return !MonoSingleton<LuckyChestManager>.Inst.IsOpening;
            });

            Active = true;
            Play();
        }
        void Play()
        {
            // Keeps a tap during a running sequence from starting the next plane on top of the
            // current one.
            if (isTweening)
            {
                return;
            }


            // Once every plane has been shown, passes the original full reward list, hasPlane true
            // and detail to PopPage_ShowReward, then hides this page.
            if (animNum <= 0)
            {
                PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", Param["rewardList"],"hasPlane",true , "detail", detail));
                Hide();
                return;
            }
            isTweening = true;
            // Counts from the front of the list. With 3 planes, animNum 3, 2 and 1 give indices 0,
            // 1 and 2.
            int rewardIdx = gotPlanes.Count - animNum;
            var reward = gotPlanes[rewardIdx];

            int planeId = 0;
            // Reads the plane id from the text after the first underscore, so "FJ_12" gives 12.
            // All of the setup below, including the decrement of animNum, runs only when that
            // parse succeeds.
            if (int.TryParse(reward.resId.Split('_')[1], out planeId))
            {
                //粒子效果根据飞机类型，播放相应的粒子效果
                PlayParticle(planeId);

                //白边飞机
                Icon = UIDataUtils.GetPlaneTexture(CfgDataCollection.GetCoatCfgData().GetDefaultCoat(planeId));
                // The same config category lookup also picks the particle effect in PlayParticle.
                CatIcon = UIDataUtils.GetPlaneCategoryIcon(CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(planeId));
                PlaneName = LocalizeUtils.GetPlaneName(planeId);
                // extra == 1 marks a plane that is turned into a resource. extraMsg is split on
                // ':' so that its first part picks the icon and its second part is the amount,
                // which is also parsed as an int for the analytics call.
                bool isExtra = reward.extra == 1;
                if (isExtra)
                {
                    //转化为金币
                    PlaneTip = LanguageManager.GetValue("AlreadyOwnPlane");
                    var arr = reward.extraMsg.Split(':');
                    ConvertIcon = UIDataUtils.GetResIcon(arr[0]);
                    ConvertNum = arr[1];
                    var cat = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(planeId);
                    GA.GameAnalysis.GiveData("coinL", int.Parse(ConvertNum), cat + "级飞机转换来自幸运宝箱抽奖");
                }
                else
                {
                    // A new plane gets its tip text wrapped in a rich-text colour tag.
                    PlaneTip = "<color=#E7E24CFF>" + LanguageManager.GetValue("NewPlane") + "</color>";
                }
                // The sequence is built in order: the plane pops in, then the conversion group if
                // the plane is a duplicate, then the tap-to-continue prompt.
                var sequence = DOTween.Sequence();

                //飞机特效闪光
                if (planeTrans != null)
                {
                    planeTrans.gameObject.SetActive(true);
                    UnitsAudioHelper.PlayeUIClip("ChestPlane");
                    // From() with 0 makes scale and alpha grow from 0 up to their current values.
                    // Join runs the fade together with the scale over duration_plane.
                    sequence.Append(planeTrans.transform.DOScale(0, duration_plane).SetEase(ease_plane).From());
                    sequence.Join(planeTrans.DOFade(0, duration_plane).SetEase(ease_plane).From());
                }
                // Tracks the time used for the gaps. With the 0.2 defaults and a duplicate, the
                // plane runs 0 to 0.2, a 0.2 gap follows, and the conversion runs 0.4 to 0.6. A
                // 0.4 gap then puts the prompt at 1.0 to 1.2. Without a duplicate the prompt runs
                // 0.4 to 0.6.
                var curseTime = duration_plane;
                if (convertTrans != null)
                {
                    if (isExtra)
                    {
                        convertTrans.gameObject.SetActive(true);
                        sequence.AppendInterval(curseTime);
                        sequence.Append(convertTrans.transform.DOScale(0, duration_convert).SetEase(ease_convert).From());
                        sequence.Join(convertTrans.DOFade(0, duration_convert).SetEase(ease_convert).From());
                        curseTime += duration_convert;
                    }
                    else
                    {
                        // Hidden for a new plane so that a conversion shown for an earlier
                        // duplicate does not stay on screen.
                        convertTrans.gameObject.SetActive(false);
                    }
                }
                if (continuetrans != null)
                {
                    continuetrans.gameObject.SetActive(true);
                    sequence.AppendInterval(curseTime);
                    sequence.Append(continuetrans.transform.DOScale(0, duration_continue).SetEase(ease_continue).From());
                    sequence.Join(continuetrans.DOFade(0, duration_continue).SetEase(ease_continue).From());
                }

                // SetUpdate(true) runs the sequence on unscaled time, so it plays even when
                // Time.timeScale is 0. OnComplete re-enables taps by clearing isTweening.
                sequence.SetUpdate(true).SetAutoKill(true).OnComplete(() =>
                {
                    isTweening = false;
                });

                // The count drops when the sequence starts, not when it ends. The isTweening guard
                // is what stops taps from skipping ahead.
                animNum--;
            }
        }

        /// <summary>
        /// Each tap advances to the next plane, or closes once none are left. Taps are ignored
        /// while a sequence plays.
        /// </summary>
        public void OnTapClose()
        {
            if (isTweening)
            {
                return;
            }
            Play();
        }
        //播放缩放动画
        void PlayScaleAnim()
        {
            // Builds the scale and fade tweens once with auto-kill off and reuses them by
            // restarting them on later calls, rewinding first if they are still playing.
            if (planeTrans != null)
            {
                planeTrans.gameObject.SetActive(true);

                if (scaleTween_plane != null)
                {
                    if (scaleTween_plane.IsPlaying())
                    {
                        scaleTween_plane.Rewind();
                    }
                    scaleTween_plane.Restart();
                }
                else
                {
                    scaleTween_plane = planeTrans.transform.DOScale(0f, duration_plane).SetEase(ease_plane).SetUpdate(true).SetAutoKill(false).From();
                }

                // The fade is applied only when a CanvasGroup component is found on the plane
                // object.
                var canvasGroup = planeTrans.GetComponent<CanvasGroup>();
                if (canvasGroup != null)
                {
                    if (alphaTween_plane != null)
                    {
                        if (alphaTween_plane.IsPlaying())
                        {
                            alphaTween_plane.Rewind();
                        }
                        alphaTween_plane.Restart();
                    }
                    else
                    {
                        alphaTween_plane = canvasGroup.DOFade(0, duration_plane).SetEase(ease_plane).SetUpdate(true).SetAutoKill(false).From();
                    }
                }
            }
        }
        /// <summary>
        /// Stops and hides the active category particle and hides the plane group.
        /// </summary>
        void StopAnim()
        {
            if (currentParticle != null)
            {
                currentParticle.Stop();
                currentParticle.gameObject.SetActive(false);
            }
            if (planeTrans != null)
            {
                planeTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Switches the effect only when the category changes, so consecutive planes of the same
        /// category keep the running effect without restarting it.
        /// </summary>
        void PlayParticle(int planeId)
        {
            var cat = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(planeId);
            if (cat != currentCat)
            {
                if (currentParticle != null)
                {
                    currentParticle.Stop();
                    currentParticle.gameObject.SetActive(false);
                }

                // Category value 1 maps to particls[0], so the array must be ordered by category
                // value with one slot for each category.
                int idx = (int)cat - 1;
                currentCat = cat;
                currentParticle = particls[idx];
                if (currentParticle != null)
                {
                    currentParticle.gameObject.SetActive(true);
                    currentParticle.Play();
                }
            }
        }

        /// <summary>
        /// Every bound value is a UIBinding property that the page's UI reads. Setters go through
        /// SetValue.
        /// </summary>
        private readonly UIBinding.Property<string> _privateIconProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> IconProperty
        {
            get
            {
                return _privateIconProperty;
            }
        }
        public string Icon
        {
            get
            {
                return IconProperty.GetValue();
            }

            set
            {
                IconProperty.SetValue(value);
            }
        }
        private readonly UIBinding.Property<string> _privatePlaneTipProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> PlaneTipProperty
        {
            get
            {
                return _privatePlaneTipProperty;
            }
        }
        public string PlaneTip
        {
            get
            {
                return PlaneTipProperty.GetValue();
            }

            set
            {
                PlaneTipProperty.SetValue(value);
            }
        }
        private readonly UIBinding.Property<string> _privateCatIconProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> CatIconProperty
        {
            get
            {
                return _privateCatIconProperty;
            }
        }

        public string CatIcon
        {
            get
            {
                return CatIconProperty.GetValue();
            }

            set
            {
                CatIconProperty.SetValue(value);
            }
        }
        private readonly UIBinding.Property<string> _privatePlaneNameProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> PlaneNameProperty
        {
            get
            {
                return _privatePlaneNameProperty;
            }
        }

        public string PlaneName
        {
            get
            {
                return PlaneNameProperty.GetValue();
            }

            set
            {
                PlaneNameProperty.SetValue(value);
            }
        }
        /// <summary>
        /// Turned on only after the chest opening has finished, in PlayAnim.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateActiveProperty = new UIBinding.BoolProperty();
        public bool Active
        {
            get
            {
                return _privateActiveProperty.GetValue();
            }

            set
            {
                _privateActiveProperty.SetValue(value);
            }
        }
        private readonly UIBinding.Property<string> _privateConvertIconProperty = new UIBinding.Property<string>();
        public string ConvertIcon
        {
            get
            {
                return _privateConvertIconProperty.GetValue();
            }

            set
            {
                _privateConvertIconProperty.SetValue(value);
            }
        }
        private readonly UIBinding.Property<string> _privateConvertNumProperty = new UIBinding.Property<string>();       
        public string ConvertNum
        {
            get
            {
                return _privateConvertNumProperty.GetValue();
            }

            set
            {
                _privateConvertNumProperty.SetValue(value);
            }
        }
        #region fields

        /// <summary>
        /// Planes from the current reward list in list order. Filled in OnBringIn and cleared in
        /// OnFinishDismiss.
        /// </summary>
        private List<ChestRewardResponseItem> gotPlanes = new List<ChestRewardResponseItem>();
        [Header("飞机动画")]
        public CanvasGroup planeTrans;
        public float duration_plane = 0.2f;
        public AnimationCurve ease_plane = AnimationCurve.Linear(0, 0, 1, 1);
        private Tween scaleTween_plane;
        private Tween alphaTween_plane;
        [Header("转化动画")]
        public CanvasGroup convertTrans;
        public float duration_convert = 0.2f;
        public AnimationCurve ease_convert = AnimationCurve.Linear(0, 0, 1, 1);
        private Tween scaleTween_convert;
        private Tween alphaTween_convert;

        [Header("点击继续动画")]
        public Text continuetrans;
        public float duration_continue = 0.2f;
        public AnimationCurve ease_continue = AnimationCurve.Linear(0, 0, 1, 1);
        private Tween scaleTween_continue;
        private Tween alphaTween_continue;

        public float interval = 0.5f;
        public float keepTime = 1;

        /// <summary>
        /// Indexed by plane category minus one.
        /// </summary>
        public ParticleSystem[] particls;
        private ParticleSystem currentParticle;
        /// <summary>
        /// Starts at the enum's default value, so the first plane of any other category always
        /// activates its effect.
        /// </summary>
        PlaneCategory currentCat;
        string detail = string.Empty;

        /// <summary>
        /// Number of planes still to reveal. Play reads it both to stop and to find the index of
        /// the next plane.
        /// </summary>
        int animNum;
        /// <summary>
        /// True from the start of a plane's sequence until its OnComplete runs.
        /// </summary>
        bool isTweening;
        #endregion

    }
}

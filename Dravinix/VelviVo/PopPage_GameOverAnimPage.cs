/*
 * A game-over pop-up that shows a localized hint and animates its canvas group in and out. When
 * brought in, it looks up the text key from the "txt" param. The group then fades in while
 * shrinking from the configured scale to 1. Tapping close reverses this, fading out and growing
 * back to that scale. A coroutine hides the page once the fade-out time has passed.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using XLua;

namespace VelviVo
{
    [Hotfix]
    public class PopPage_GameOverAnimPage : AbstractPage
    {
        public string Hint
        {
            get { return _privateHintProperty.GetValue(); }
            set { _privateHintProperty.SetValue(value, false); }
        }
        private readonly UIBinding.Property<string> _privateHintProperty = new UIBinding.Property<string>();

        public CanvasGroup cg;
        public float fadeInTime = 0.5f;
        public Ease fadeInEase;
        public float fadeOutTime = 0.2f;
        public Ease fadeOutEase;
        public float scale = 1.2f;

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // The "txt" param holds a language key, and the key is looked up rather than shown as
            // given.
            Hint = LanguageManager.GetValue(Param.ContainsKey("txt") ? Param["txt"].ToString() : string.Empty);
            FadeIn();
        }

        void FadeIn()
        {
            if (cg != null)
            {
                // Completing and killing tweens on the group ends any running fade before alpha is
                // reset.
                DOTween.Kill(cg, true);
                cg.alpha = 0;
                cg.transform.localScale = new Vector3(scale, scale, scale);
                // SetUpdate(true) runs the tweens on unscaled time, so they play even when
                // Time.timeScale is 0.
                cg.DOFade(1, fadeInTime).SetEase(fadeInEase).SetUpdate(true).SetAutoKill();
                cg.transform.DOScale(1, fadeInTime).SetEase(fadeInEase).SetUpdate(true).SetAutoKill();
            }
        }

        void FadeOut()
        {
            if (cg != null)
            {
                DOTween.Kill(cg, true);
                cg.alpha = 1;
                cg.transform.localScale = Vector3.one;
                cg.DOFade(0, fadeOutTime).SetEase(fadeOutEase).SetUpdate(true).SetAutoKill();
                cg.transform.DOScale(scale, fadeOutTime).SetEase(fadeOutEase).SetUpdate(true).SetAutoKill();
            }
        }

        public void OnTapClose()
        {
            // Stopping earlier coroutines keeps repeated taps from queuing more than one delayed
            // Hide.
            StopAllCoroutines();
            StartCoroutine(HideAfterTween());
        }

        IEnumerator HideAfterTween()
        {
            FadeOut();
            // The realtime wait matches the unscaled fade-out, so Hide runs when the fade ends
            // even while the game is paused.
            yield return Yielders.GetWaitForSecondsRealtime(fadeOutTime);
            Hide();
        }
    }
}

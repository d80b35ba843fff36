/*
 * Drives a full-screen fade by animating the alpha of one UI sprite between 0 and 1 with
 * coroutines. The coroutines are timed on Time.realtimeSinceStartup, so fades keep running when
 * the game's time scale changes. Every animated fade first stops the running coroutines, so a new
 * fade replaces the old one instead of both writing alpha. ToBlack, ToTransparent and the delayed
 * FadeoutThenFadein pulse use needTime, while StartFade stores the caller's duration in
 * fadeNeedTime before starting its coroutine.
 */
using System.Collections;
using UnityEngine;

public class FadeControl : MonoSingleton<FadeControl> {
    public UISprite sprite;

    private const float DEFAULT_NEED_TIME = 1f;
    /// <summary>
    /// needTime is never reassigned in this class, so ToBlack, ToTransparent and the pulse always
    /// last one second.
    /// </summary>
    private float needTime = DEFAULT_NEED_TIME;
    /// <summary>
    /// StartFade writes this just before starting FadeEnumCoroutine, which reads it on every frame.
    /// </summary>
    private float fadeNeedTime = DEFAULT_NEED_TIME;

    public void ToBlack() {
        StopAllCoroutines();
        StartCoroutine("FadeEnum", true);
    }

    private IEnumerator FadeEnum(bool toBlack) {
        float beginTime = Time.realtimeSinceStartup;
        float passTime = 0;
        sprite.enabled = true;
        if (toBlack) {
            sprite.alpha = 0;
            // Alpha is updated after each frame's wait, and Mathf.Lerp clamps t, so an overshoot
            // on the last frame still ends at exactly 1. For example, with needTime 1 and 0.5 s
            // passed, alpha is 0.5.
            while (Time.realtimeSinceStartup - beginTime < needTime) {
                yield return null;
                passTime = Time.realtimeSinceStartup - beginTime;
                sprite.alpha = Mathf.Lerp(0, 1, passTime / needTime);
            }
        }
        else {
            sprite.alpha = 1;
            while (Time.realtimeSinceStartup - beginTime < needTime) {
                yield return null;
                passTime = Time.realtimeSinceStartup - beginTime;
                sprite.alpha = Mathf.Lerp(1, 0, passTime / needTime);
            }
        }
        // Only the fade to transparent disables the sprite, so a fade to black stays black.
        if (!toBlack) sprite.enabled = false;
    }

    public void ToTransparent() {
        StopAllCoroutines();
        StartCoroutine("FadeEnum", false);
    }

    public void FadeoutThenFadein(float delay) {
        // Cancelling first means repeated calls restart the delay instead of queueing several
        // pulses.
        CancelInvoke("_FadeoutThenFadein");
        Invoke("_FadeoutThenFadein", delay);
    }

    private void _FadeoutThenFadein() {
        StopAllCoroutines();
        StartCoroutine("FadeoutThenFadeinEnum");
    }
    
    private IEnumerator FadeoutThenFadeinEnum() {
        float beginTime = Time.realtimeSinceStartup;
        float passTime = 0;
        // The one-second needTime is split evenly: 0.5 s fading to black, then 0.5 s fading back
        // to clear.
        float fadeoutNeedTime = needTime / 2;
        float fadeintNeedTime = needTime / 2;
        sprite.enabled = true;
        sprite.alpha = 0;
        while (Time.realtimeSinceStartup - beginTime < fadeoutNeedTime) {
            yield return null;
            passTime = Time.realtimeSinceStartup - beginTime;
            sprite.alpha = Mathf.Lerp(0, 1, passTime / fadeoutNeedTime);
        }
        // Holds full black for one frame, then resets the clock so the clearing half is timed from
        // this point.
        yield return null;
        sprite.alpha = 1;
        beginTime = Time.realtimeSinceStartup;
        passTime = 0;
        while (Time.realtimeSinceStartup - beginTime < fadeintNeedTime) {
            yield return null;
            passTime = Time.realtimeSinceStartup - beginTime;
            sprite.alpha = Mathf.Lerp(1, 0, passTime / fadeintNeedTime);
        }
        sprite.alpha = 0;
        sprite.enabled = false;
    }

    public void Fadein() {
        StartFade(false, DEFAULT_NEED_TIME);
    }

    public void Fadein(float time) {
        StartFade(false, time);
    }

    public void Fadeout() {
        StartFade(true, DEFAULT_NEED_TIME);
    }

    public void Fadeout(float time) {
        StartFade(true, time);
    }

    private void StartFade(bool fadeout, float time) {
        StopAllCoroutines();
        fadeNeedTime = time;
        StartCoroutine("FadeEnumCoroutine", fadeout);
    }

    private IEnumerator FadeEnumCoroutine(bool fadeout) {
        // Waits one frame before reading the clock, so timing starts on the frame after StartFade.
        yield return null;
        float beginTime = Time.realtimeSinceStartup;
        float passTime = 0;
        sprite.enabled = true;
        if (fadeout) {
            sprite.alpha = 0;
            while (Time.realtimeSinceStartup - beginTime < fadeNeedTime) {
                yield return null;
                passTime = Time.realtimeSinceStartup - beginTime;
                sprite.alpha = Mathf.Lerp(0, 1, passTime / fadeNeedTime);
            }
        }
        else {
            sprite.alpha = 1;
            while (Time.realtimeSinceStartup - beginTime < fadeNeedTime) {
                yield return null;
                passTime = Time.realtimeSinceStartup - beginTime;
                sprite.alpha = Mathf.Lerp(1, 0, passTime / fadeNeedTime);
            }
            sprite.enabled = false;
        }
    }

    /// <summary>
    /// This and SetToTransparent jump straight to a state without animating and do not stop a
    /// running fade coroutine, which keeps writing alpha on later frames.
    /// </summary>
    public void SetToBlack() {
        sprite.enabled = true;
        sprite.alpha = 1;
    }

    public void SetToTransparent() {
        sprite.alpha = 0;
        sprite.enabled = false;
    }

    public override void Release() {
    }
}

using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Tweens a value from From to To when its AbstractPage shows, and back when it hides; subclasses
/// apply the value (alpha, scale ...).
/// </summary>
public abstract class DoTweenPageTweener : MonoBehaviour
{
    public Vector3 From;
    public Vector3 To;
    public float Delay;
    public float Duration;
    public AnimationCurve Ease;

    Vector3 _value;
    Tween _tween;

    protected abstract void UpdateValue(Vector3 newValue);

    /// <summary>
    /// Plays forward (From to To) or back, then calls done. A new Play drops the one running.
    /// </summary>
    public void Play(bool forward, Action done)
    {
        if (_tween != null)
        {
            _tween.Kill();
        }
        _value = forward ? From : To;
        UpdateValue(_value);
        _tween = DOTween.To(() => _value, v => { _value = v; UpdateValue(v); }, forward ? To : From, Duration)
            .SetDelay(Delay).OnComplete(() => done());
        if (Ease != null)
        {
            _tween.SetEase(Ease);
        }
    }
}

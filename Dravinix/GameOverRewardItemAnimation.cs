/*
 * Plays a reward item's entrance: it starts at twice its size and fully transparent, then scales
 * to normal size and fades in over 0.4 seconds with DOTween, ignoring Unity's time scale. Awake
 * puts the item into that start state. Play runs the tweens as a coroutine that ends when scaling
 * finishes, and Complete snaps both tweens to their end. DoTween runs the same motion but reports
 * through a callback instead.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameOverRewardItemAnimation : MonoBehaviour
{
    public CanvasGroup CanvasGroup;

    private Tweener _scaleTween;
    private Tweener _alphaTween;
    private float _duration = 0.4f;

    /// <summary>
    /// Start scale used by SetToInit, Play and DoTween; every tween ends at Vector3.one.
    /// </summary>
    private Vector3 _initScale = Vector3.one * 2f;
    /// <summary>
    /// Only Play's scale tween uses this curve; DoTween keeps DOTween's default ease.
    /// </summary>
    public AnimationCurve scaleEase = AnimationCurve.Linear(0f, 0f, 1f, 1);

    private void Awake()
    {
        SetToInit();
    }

    /// <summary>
    /// Unity calls this in the editor when the component loads or is edited, so the field is filled
    /// from this GameObject without manual assignment.
    /// </summary>
    private void OnValidate()
    {
        CanvasGroup = GetComponent<CanvasGroup>();
    }

    public void SetToInit()
    {
        if (CanvasGroup != null)
        {
            CanvasGroup.alpha = 0;
        }
        transform.localScale = _initScale;
    }
    
    [InspectorButton]
    public IEnumerator Play()
    {
        Dravinix.UnitsAudioHelper.PlayeUIClip("RewardAnim");
        var isCompleted = false;
        transform.localScale = _initScale;
        // SetUpdate(true) makes the tween run on unscaled time, so it still plays while
        // Time.timeScale is zero.
        _scaleTween = transform.DOScale(Vector3.one, _duration).SetEase(scaleEase).SetUpdate(true)
            .OnComplete(() => { isCompleted = true; });

        if (CanvasGroup != null)
        {
            CanvasGroup.alpha = 0;
            _alphaTween = CanvasGroup.DOFade(1, _duration).SetUpdate(true);
        }

        // The coroutine ends only when the scale tween's OnComplete fires, which Complete also
        // triggers.
        while (!isCompleted)
        {
            yield return Yielders.EndOfFrame;
        }
    }

    /// <summary>
    /// Only the tweens stored by Play are finished here; when none is stored, the end values are
    /// set directly. DoTween's tweens are not stored, so this does not finish them.
    /// </summary>
    public void Complete()
    {
        if (_scaleTween != null)
        {
            _scaleTween.Complete();
        }
        else
        {
            transform.localScale = Vector3.one;
        }

        
        if (_alphaTween != null)
        {
            _alphaTween.Complete();
        }
        else
        {
            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = 1.0f;
            }
        }
    }

    public void DoTween(Action onCompleteCallback)
    {
        transform.localScale = _initScale;

        DOTween.To(() => transform.localScale, x=> transform.localScale = x, Vector3.one, _duration).SetUpdate(true)
            .OnComplete(() =>
            {
                if (onCompleteCallback != null)
                {
                    onCompleteCallback();
                }
            });

        if (CanvasGroup != null)
        {
            CanvasGroup.alpha = 0;
            DOTween.To(() => CanvasGroup.alpha, x => CanvasGroup.alpha = x, 1, _duration).SetUpdate(true);
        }
    }
    
}

/*
 * Animates the float properties of a ShinyEffect (location, width, softness, brightness, rotation,
 * highlight) with one tween per enabled channel. A master tween drives them, and its length is the
 * longest channel delay plus duration. Awake finds the ShinyEffect and calls CreateTween. The
 * master tween's onPlay, and for infinite loops its onStepComplete, call RePlayPro, which zeroes
 * Process and restarts every enabled channel tween, building each one only when it is missing or
 * inactive. The DO* methods act through DOTween's static calls on tweens targeted at this
 * GameObject or matched by id, and DOPlayNext steps through the object's ABSAnimationComponents
 * with the shared _playCount cursor.
 */
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    [AddComponentMenu("DOTween/ShinyEffect DOTween Animation")]
    public class ShinyEffectDOTweenAnimation : ABSAnimationComponent
    {
        /// <summary>
        /// Settings for one animated ShinyEffect property: m_Use switches the channel on, m_Value
        /// is its end value, delay is added to the component delay, and m_EaseCurve is the ease.
        /// </summary>
        [Serializable]
        public class FloatValue
        {
            /// <summary>
            /// Built lazily on first replay and then reused by Restart, so later edits to m_Value,
            /// duration or curve take no effect until this is null or killed.
            /// </summary>
            public Tween tween;
            [SerializeField] public bool m_Use = false;
            [SerializeField] public float m_Value = 0;
            [SerializeField] public float delay = 0;
            [SerializeField] public float duration = 1f;

            [SerializeField]
            public AnimationCurve m_EaseCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        }

        [Serializable]
        public class DOTweenValueAnimation
        {
            [SerializeField] public FloatValue Location = new FloatValue();
            [SerializeField] public FloatValue Width = new FloatValue();
            [SerializeField] public FloatValue Softness = new FloatValue();
            [SerializeField] public FloatValue Brightness = new FloatValue();
            [SerializeField] public FloatValue Rotation = new FloatValue();
            [SerializeField] public FloatValue Highlight = new FloatValue();
        }

        [SerializeField] [InspectorReadOnly] public ShinyEffect shinyEffect;

        [SerializeField] public DOTweenValueAnimation valueAnimation = new DOTweenValueAnimation();
        [SerializeField] public int loops = 1;
        [SerializeField] public float delay = 0;
        /// <summary>
        /// Filled in by GetDurationTime and used as both the master tween's length and its end
        /// value.
        /// </summary>
        [InspectorReadOnly] [SerializeField] public float duration;
        [SerializeField] public string id = string.Empty;
        [SerializeField] public LoopType loopType;
        [SerializeField] public bool autoKill;
        [SerializeField] public bool autoPlay = true;
        [NonSerialized] private bool _tweenCreated;
        /// <summary>
        /// Advanced by the master tween's setter and zeroed on each replay, so it shows the elapsed
        /// seconds of the current run.
        /// </summary>
        [InspectorReadOnly] [SerializeField] public float Process = 0;
        [SerializeField] public GameObject TargetGO;
        [SerializeField] public string AudioClip;

        /// <summary>
        /// Cursor into this GameObject's ABSAnimationComponents for DOPlayNext; -1 means the next
        /// call starts from the first component, and every rewind or restart method resets it to
        /// -1.
        /// </summary>
        private int _playCount = -1;

        public ShinyEffectDOTweenAnimation()
        {
        }

        /// <summary>
        /// Returns the longest delay plus duration among the enabled channels and stores it in
        /// duration; with no channel enabled the result is 0. For example, Location lasting 1 s
        /// after a 0.5 s delay and Width lasting 1.2 s with no delay give 1.5. The component-level
        /// delay is not part of this sum, although each channel tween adds it to its own delay.
        /// </summary>
        public float GetDurationTime()
        {
            duration = 0;
            if (valueAnimation.Location.m_Use)
            {
                duration = Mathf.Max(duration, valueAnimation.Location.duration + valueAnimation.Location.delay);
            }

            if (valueAnimation.Width.m_Use)
            {
                duration = Mathf.Max(duration, valueAnimation.Width.duration + valueAnimation.Width.delay);
            }

            if (valueAnimation.Softness.m_Use)
            {
                duration = Mathf.Max(duration, valueAnimation.Softness.duration + valueAnimation.Softness.delay);
            }

            if (valueAnimation.Brightness.m_Use)
            {
                duration = Mathf.Max(duration, valueAnimation.Brightness.duration + valueAnimation.Brightness.delay);
            }

            if (valueAnimation.Rotation.m_Use)
            {
                duration = Mathf.Max(duration, valueAnimation.Rotation.duration + valueAnimation.Rotation.delay);
            }

            if (valueAnimation.Highlight.m_Use)
            {
                duration = Mathf.Max(duration, valueAnimation.Highlight.duration + valueAnimation.Highlight.delay);
            }

            return duration;
        }

        public bool isActive
        {
            get { return isActiveAndEnabled; }
        }

        void Awake()
        {
            // Returns early when the tween was already built but the ShinyEffect reference is
            // gone.
            if (_tweenCreated && !shinyEffect) return;
            if (shinyEffect == null)
            {
                // Without an explicit target the ShinyEffect is looked up on this GameObject, and
                // TargetGO keeps that choice as the master tween's target.
                if (TargetGO == null) TargetGO = gameObject;
                shinyEffect = TargetGO.GetComponent<ShinyEffect>();
                if (shinyEffect == null) enabled = false;
            }

            CreateTween();
            _tweenCreated = true;
        }

        public void CreateTween()
        {
            // The setter ignores the interpolated value and adds the frame's Time.deltaTime, so
            // Process counts elapsed seconds instead of following the ease; the end value and the
            // length are both GetDurationTime(), for example 1.5 and 1.5 s.
            tween = DOTween.To(() => Process, pNewValue => { Process += Time.deltaTime; },
                    GetDurationTime(), GetDurationTime())
                .SetAutoKill(autoKill)
                .SetLoops(loops, loopType)
                .SetTarget(TargetGO);
            if (!string.IsNullOrEmpty(id))
            {
                tween.SetId(id);
            }

            // Each has* flag either hooks its UnityEvent to the tween or, when off, drops the
            // event reference so it is not kept.
            if (hasOnStart)
            {
                if (onStart != null) tween.OnStart(onStart.Invoke);
            }
            else
            {
                onStart = null;
            }

            if (hasOnPlay)
            {
                if (onPlay != null) tween.OnPlay(onPlay.Invoke);
            }
            else
            {
                onPlay = null;
            }

            if (hasOnUpdate)
            {
                if (onUpdate != null) tween.OnUpdate(onUpdate.Invoke);
            }
            else
            {
                onUpdate = null;
            }

            if (hasOnStepComplete)
            {
                if (onStepComplete != null) tween.OnStepComplete(onStepComplete.Invoke);
            }
            else
            {
                onStepComplete = null;
            }

            if (hasOnComplete)
            {
                if (onComplete != null) tween.OnComplete(onComplete.Invoke);
            }
            else
            {
                onComplete = null;
            }

            if (hasOnRewind)
            {
                if (onRewind != null) tween.OnRewind(onRewind.Invoke);
            }
            else
            {
                onRewind = null;
            }

            // With infinite loops, each completed loop restarts the channels again; onStepComplete
            // is the hook used for that case.
            if (loops == -1)
            {
                tween.onStepComplete += () => { RePlayPro(); };
            }

            // The channels restart from their start values each time the master tween enters the
            // playing state, so a resume after a pause also restarts them. With a finite loop
            // count above one, no step hook is added, so later loops do not restart them.
            tween.onPlay += () => { RePlayPro(); };

            // Clearing the field on kill lets OnDestroy and DORestart see the master tween as
            // gone.
            tween.onKill += () => { tween = null; };

            // With autoPlay off the tween waits paused. No channel starts until something plays
            // it, because RePlayPro hangs on onPlay.
            if (autoPlay) tween.Play();
            else tween.Pause();

            if (hasOnTweenCreated) if (onTweenCreated != null) onTweenCreated.Invoke();
        }

        private void RePlayPro()
        {
            Process = 0;
            CreateAndRestartValueAnimation();
        }

        /// <summary>
        /// Each enabled channel tweens its ShinyEffect property to m_Value after the component
        /// delay plus the channel delay (0.2 + 0.5 gives 0.7 s), easing by the channel's curve. A
        /// tween is built paused, and only when it is missing or no longer active; Restart then
        /// runs it. With autoKill on, a finished channel tween is killed, so the next replay builds
        /// a new one.
        /// </summary>
        private void CreateAndRestartValueAnimation()
        {
            if (valueAnimation.Location.m_Use)
            {
                if (valueAnimation.Location.tween == null || !valueAnimation.Location.tween.IsActive())
                {
                    valueAnimation.Location.tween =
                        DOTween.To(() => shinyEffect.location, pNewValue => { shinyEffect.location = pNewValue; },
                                valueAnimation.Location.m_Value, valueAnimation.Location.duration)
                            .SetAutoKill(autoKill)
                            .SetDelay(delay + valueAnimation.Location.delay)
                            .SetEase(valueAnimation.Location.m_EaseCurve)
                            .Pause<TweenerCore<Single, Single, FloatOptions>>();
                }

                valueAnimation.Location.tween.Restart();
            }

            if (valueAnimation.Width.m_Use)
            {
                if (valueAnimation.Width.tween == null || !valueAnimation.Width.tween.IsActive())
                {
                    valueAnimation.Width.tween =
                        DOTween.To(() => shinyEffect.width, pNewValue => { shinyEffect.width = pNewValue; },
                                valueAnimation.Width.m_Value, valueAnimation.Width.duration)
                            .SetAutoKill(autoKill)
                            .SetDelay(delay + valueAnimation.Width.delay)
                            .SetEase(valueAnimation.Width.m_EaseCurve)
                            .Pause<TweenerCore<Single, Single, FloatOptions>>();
                }

                valueAnimation.Width.tween.Restart();
            }

            if (valueAnimation.Softness.m_Use)
            {
                if (valueAnimation.Softness.tween == null || !valueAnimation.Softness.tween.IsActive())
                {
                    valueAnimation.Softness.tween =
                        DOTween.To(() => shinyEffect.softness, pNewValue => { shinyEffect.softness = pNewValue; },
                                valueAnimation.Softness.m_Value,
                                valueAnimation.Softness.duration)
                            .SetAutoKill(autoKill)
                            .SetDelay(delay + valueAnimation.Softness.delay)
                            .SetEase(valueAnimation.Softness.m_EaseCurve)
                            .Pause<TweenerCore<Single, Single, FloatOptions>>();
                }

                valueAnimation.Softness.tween.Restart();
            }

            if (valueAnimation.Brightness.m_Use)
            {
                if (valueAnimation.Brightness.tween == null || !valueAnimation.Brightness.tween.IsActive())
                {
                    valueAnimation.Brightness.tween =
                        DOTween.To(() => shinyEffect.brightness, pNewValue => { shinyEffect.brightness = pNewValue; },
                                valueAnimation.Brightness.m_Value, valueAnimation.Brightness.duration)
                            .SetAutoKill(autoKill)
                            .SetDelay(delay + valueAnimation.Brightness.delay)
                            .SetEase(valueAnimation.Brightness.m_EaseCurve)
                            .Pause<TweenerCore<Single, Single, FloatOptions>>();
                }

                valueAnimation.Brightness.tween.Restart();
            }

            if (valueAnimation.Rotation.m_Use)
            {
                if (valueAnimation.Rotation.tween == null || !valueAnimation.Rotation.tween.IsActive())
                {
                    valueAnimation.Rotation.tween =
                        DOTween.To(() => shinyEffect.rotation, pNewValue => { shinyEffect.rotation = pNewValue; },
                                valueAnimation.Rotation.m_Value, valueAnimation.Rotation.duration)
                            .SetAutoKill(autoKill)
                            .SetDelay(delay + valueAnimation.Rotation.delay)
                            .SetEase(valueAnimation.Rotation.m_EaseCurve)
                            .Pause<TweenerCore<Single, Single, FloatOptions>>();
                }

                valueAnimation.Rotation.tween.Restart();
            }

            // Highlight is the last channel, so returning early here skips nothing else.
            if (!valueAnimation.Highlight.m_Use)
                return;
            if (valueAnimation.Highlight.tween == null || !valueAnimation.Highlight.tween.IsActive())
            {
                valueAnimation.Highlight.tween =
                    DOTween.To(() => shinyEffect.highlight, pNewValue => { shinyEffect.highlight = pNewValue; },
                            valueAnimation.Highlight.m_Value, valueAnimation.Highlight.duration)
                        .SetAutoKill(autoKill)
                        .SetDelay(delay + valueAnimation.Highlight.delay)
                        .SetEase(valueAnimation.Highlight.m_EaseCurve)
                        .Pause<TweenerCore<Single, Single, FloatOptions>>();
            }

            valueAnimation.Highlight.tween.Restart();
        }

        void OnDestroy()
        {
            // Only the master tween is killed here; the channel tweens are not touched.
            if (tween != null)
            {
                if (tween.IsActive())
                    tween.Kill();
            }

            tween = null;
        }

        /// <summary>
        /// These control methods reach tweens whose target is this GameObject. The master tween has
        /// that target while TargetGO is left at its default. Channel tweens have no target and
        /// follow the master only through RePlayPro.
        /// </summary>
        override public void DOPlay()
        {
            DOTween.Play(gameObject);
        }

        override public void DOPlayBackwards()
        {
            DOTween.PlayBackwards(gameObject);
        }

        override public void DOPlayForward()
        {
            DOTween.PlayForward(gameObject);
        }

        override public void DOPause()
        {
            DOTween.Pause(gameObject);
        }

        override public void DOTogglePause()
        {
            DOTween.TogglePause(gameObject);
        }

        override public void DORewind()
        {
            _playCount = -1;
            // Every animation component on the object is rewound, last first, skipping those whose
            // tween was never set up; Rewind(true) also rewinds the delay.
            var components = gameObject.GetComponents<ABSAnimationComponent>();
            for (int i = components.Length - 1; i > -1; --i)
            {
                var anim = components[i];
                if (anim.tween == null || !anim.tween.IsInitialized()) continue;
                anim.tween.Rewind(true);
            }
        }

        override public void DORestart(bool fromHere = false)
        {
            _playCount = -1;
            // With no master tween the call logs (at log priority above 1) and returns without
            // restarting any other tween on the object.
            if (tween == null)
            {
                if (Debugger.logPriority > 1) Debugger.LogNullTween(tween);
                return;
            }

            DOTween.Restart(gameObject);
        }

        override public void DOComplete()
        {
            DOTween.Complete(gameObject);
        }

        override public void DOKill()
        {
            // Kills every tween targeted at this GameObject, including those of other components,
            // and drops the reference.
            DOTween.Kill(gameObject);
            tween = null;
        }

        /// <summary>
        /// The ById methods without All limit the match to tweens on this GameObject, while the All
        /// versions match the id across every tween.
        /// </summary>
        public void DOPlayById(string id)
        {
            DOTween.Play(gameObject, id);
        }

        public void DOPlayAllById(string id)
        {
            DOTween.Play(id);
        }

        public void DOPauseAllById(string id)
        {
            DOTween.Pause(id);
        }

        public void DOPlayBackwardsById(string id)
        {
            DOTween.PlayBackwards(gameObject, id);
        }

        public void DOPlayBackwardsAllById(string id)
        {
            DOTween.PlayBackwards(id);
        }

        public void DOPlayForwardById(string id)
        {
            DOTween.PlayForward(gameObject, id);
        }

        public void DOPlayForwardAllById(string id)
        {
            DOTween.PlayForward(id);
        }

        public void DOPlayNext()
        {
            // Plays the next tween after the cursor, skipping null components and tweens that are
            // missing, playing or complete, and stops at the first one started. For example, with
            // three components and the cursor at -1, if the first is complete the second plays and
            // the cursor stays at 1. Once the cursor reaches the last index nothing happens until
            // a rewind or restart resets it.
            var acs = GetComponents<ABSAnimationComponent>();
            while (_playCount < acs.Length - 1)
            {
                _playCount++;
                var anim = acs[_playCount];
                if (anim == null || anim.tween == null || anim.tween.IsPlaying() || anim.tween.IsComplete())
                    continue;
                anim.tween.Play();
                break;
            }
        }

        public void DORewindAndPlayNext()
        {
            _playCount = -1;
            DOTween.Rewind(gameObject);
            DOPlayNext();
        }

        public void DORewindAllById(string id)
        {
            _playCount = -1;
            DOTween.Rewind(id);
        }

        public void DORestartById(string id)
        {
            _playCount = -1;
            // Unlike the other per-object calls, this one matches tweens on TargetGO rather than
            // on this GameObject.
            DOTween.Restart(TargetGO, id);
        }

        public void DORestartAllById(string id)
        {
            _playCount = -1;
            DOTween.Restart(id);
        }

        public List<Tween> GetTweens()
        {
            // The list has one entry per component and can hold nulls for components without a
            // tween.
            var result = new List<Tween>();
            var anims = GetComponents<ABSAnimationComponent>();
            foreach (var abs in anims)
            {
                result.Add(abs.tween);
            }

            return result;
        }
    }

    public static class UserShortcutExtensions
    {
        /// <summary>
        /// property is a shader property id; the method returns null when the material lacks it, so
        /// callers must check before chaining.
        /// </summary>
        public static Tweener DOFloat(this Material target, float endValue, int property, float duration)
        {
            if (!target.HasProperty(property)) return null;
            return DOTween.To(() => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration)
                .SetTarget(target);
        }
    }
}

// Stand-in for DOTween's DG.Tweening.Tween and Tweener: timing, delay, loops, easing and callbacks of a tween.
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public TweenCallback onPlay, onRewind, onUpdate, onStepComplete, onComplete, onKill;
        internal TweenCallback onStart;
        public object id, target;
        internal float duration, delay, elapsed, delayElapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal bool autoKill = true, independent, playing = true, backwards, started, startFired, playFired, complete, active = true;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }
        int LoopsDone(float at) { return duration <= 0 ? 0 : Mathf.Min((int)(at / duration), loops < 0 ? int.MaxValue : loops); }

        // Takes the start values (the first time the tween runs).
        internal virtual void Startup() { started = true; }
        // Sets the animated value at fraction t of loop number `loop`.
        internal abstract void Apply(float t, int loop);

        // One frame of the tween manager.
        internal void Step(float dt)
        {
            if (!active || !playing) return;
            // A tween whose target object was destroyed is killed.
            if (target is Object o && o == null) { DoKill(false); return; }
            if (!backwards && delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (!started) Startup();
            if (!startFired) { startFired = true; if (onStart != null) onStart(); }
            if (!playFired) { playFired = true; if (onPlay != null) onPlay(); }
            if (active && playing) Goto(elapsed + (backwards ? -dt : dt));
        }

        internal void Goto(float to)
        {
            float full = FullDuration;
            to = Mathf.Clamp(to, 0, full);
            int before = LoopsDone(elapsed);
            elapsed = to;
            Render();
            for (int l = before; l < LoopsDone(to); l++) if (onStepComplete != null) onStepComplete();
            if (onUpdate != null) onUpdate();
            if (backwards ? to <= 0 : to >= full)
            {
                playing = false;
                // Reaching the start while playing backwards only stops the tween here. DOTween
                // also fires OnRewind at that moment.
                if (backwards || complete) return;
                complete = true;
                if (onComplete != null) onComplete();
                if (autoKill) DoKill(false);
            }
            else complete = false;
        }

        internal void Render()
        {
            int loop = duration > 0 ? (int)(elapsed / duration) : 0;
            float t = duration > 0 ? elapsed / duration - loop : 1;
            if (loops > 0 && loop >= loops) { loop = loops - 1; t = 1; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            Apply(t, loop);
        }

        internal void Reset(bool includeDelay)
        {
            elapsed = 0; playing = false; backwards = false; complete = false;
            if (includeDelay) delayElapsed = 0;
            if (started) Render();
        }

        internal void SetPlaying(bool play, bool back)
        {
            if (!active) return;
            if (play && (!playing || backwards != back)) playFired = false;
            backwards = back;
            playing = play && (back ? elapsed > 0 : !complete);
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete) DoComplete();
            active = playing = false;
            if (onKill != null) onKill();
        }

        internal void DoComplete()
        {
            if (!active || loops < 0) return;
            if (!started) Startup();
            backwards = false;
            delayElapsed = delay;
            Goto(FullDuration);
        }
    }

    public abstract class Tweener : Tween
    {
        // Makes the tween go from its end value to the target's current value.
        internal abstract void SetFrom();
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1);
    }
}

// Stand-in for DOTween's DG.Tweening.Sequence: runs appended, joined and inserted tweens and callbacks on one timeline.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Insert takes any tween at any time. DOTween instead logs an error and skips a null, killed
    /// or already nested tween, and refuses additions once the sequence has started.
    /// </summary>
    public sealed class Sequence : Tween
    {
        struct Item { public float at; public Tween tween; public TweenCallback callback; }

        readonly List<Item> items = new List<Item>();
        float lastAt, pos;
        int lastLoop;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) { return Insert(duration, t); }
        public Sequence Join(Tween t) { return Insert(lastAt, t); }
        public Sequence AppendInterval(float interval) { lastAt = duration; duration += interval; return this; }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = lastAt = duration, callback = callback });
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Detach(t);
            t.autoKill = false;
            t.playing = true;
            items.Add(new Item { at = lastAt = atPosition, tween = t });
            duration = Mathf.Max(duration, atPosition + Span(t));
            return this;
        }

        static float Span(Tween t) { return t.delay + (t.loops < 0 ? t.duration : t.FullDuration); }

        // Moves every nested tween whose span was crossed since the last position (taking its start value when first reached) and fires crossed callbacks.
        internal override void Apply(float t, int loop)
        {
            float to = t * duration, from = pos;
            if (loop != lastLoop) { if (loopType != LoopType.Yoyo) from = 0; lastLoop = loop; }
            float lo = Mathf.Min(from, to), hi = Mathf.Max(from, to);
            pos = to;
            bool forward = to >= from;
            for (int n = 0; n < items.Count; n++)
            {
                Item i = items[forward ? n : items.Count - 1 - n];
                if (i.tween != null)
                {
                    if (i.at + Span(i.tween) < lo || i.at > hi || !i.tween.active) continue;
                    Tween c = i.tween;
                    float local = Mathf.Clamp(to - i.at - c.delay, 0, c.loops < 0 ? c.duration : c.FullDuration);
                    if (!c.started) c.Startup();
                    if (forward && !c.startFired && to > i.at + c.delay) { c.startFired = true; if (c.onStart != null) c.onStart(); }
                    c.Goto(local);
                }
                else if (forward && (from < i.at || from == 0 && i.at == 0) && i.at <= to && (to > from || t >= 1) && i.callback != null) i.callback();
            }
        }
    }
}

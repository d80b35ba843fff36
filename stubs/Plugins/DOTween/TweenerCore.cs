// Stand-in for DOTween's DG.Tweening.Core.TweenerCore and its getter/setter delegates: a tween of one value through a plugin.
using System;
using DG.Tweening.Plugins.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T1 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal ABSTweenPlugin<T1, T2, TPlugOptions> plugin;

        internal TweenerCore(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            this.plugin = plugin; this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration;
        }

        internal override void Startup()
        {
            startValue = getter();
            started = true;
        }

        internal override void Apply(float t, int loop)
        {
            setter(plugin.Evaluate(this, EaseCurves.Evaluate(ease, easeCurve, t)));
        }

        internal override void SetFrom()
        {
            T1 current = getter();
            // The swap casts through object, so it throws InvalidCastException unless T1 and T2
            // are the same type, whereas DOTween's plugins convert between the start and end value
            // types.
            startValue = (T1)(object)endValue;
            endValue = (T2)(object)current;
            started = true;
            Render();
        }

        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
        {
            startValue = newStartValue is T1 v ? v : (T1)Convert.ChangeType(newStartValue, typeof(T1));
            if (newDuration > 0) duration = newDuration;
            started = true;
            elapsed = 0;
            complete = false;
            return this;
        }
    }
}

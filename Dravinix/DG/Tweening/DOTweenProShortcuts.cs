/*
 * Adds DOSpiral shortcuts for Transform and Rigidbody that build SpiralPlugin tweens, passing the
 * spiral axis as the tween's end value and copying mode, speed, frequency, depth and snapping into
 * the plugin options; each tween targets the object it moves.
 */
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenProShortcuts
    {
        static DOTweenProShortcuts()
        {
            SpiralPlugin plugin = new SpiralPlugin();
        }

        public static Tweener DOSpiral(this Transform target, float duration, Vector3? axis = null,
            SpiralMode mode = SpiralMode.Expand, float speed = 1, float frequency = 10, float depth = 0,
            bool snapping = false)
        {
            // A speed near zero is replaced by 1, and a missing or zero axis falls back to
            // Vector3.forward.
            if (Mathf.Approximately(speed, 0)) speed = 1;
            if (axis == null || axis == Vector3.zero) axis = Vector3.forward;
            // The Transform version moves localPosition, so the spiral is relative to the parent.
            var tween = DOTween.To(SpiralPlugin.Get(), () => target.localPosition, x => target.localPosition = x,
                (Vector3) axis, duration).SetTarget(target);
            tween.plugOptions.mode = mode;
            tween.plugOptions.speed = speed;
            tween.plugOptions.frequency = frequency;
            tween.plugOptions.depth = depth;
            tween.plugOptions.snapping = snapping;
            return tween;
        }

        public static Tweener DOSpiral(this Rigidbody target, float duration, Vector3? axis = null,
            SpiralMode mode = SpiralMode.Expand, float speed = 1, float frequency = 10, float depth = 0,
            bool snapping = false)
        {
            if (Mathf.Approximately(speed, 0)) speed = 1;
            if (axis == null || axis == Vector3.zero) axis = Vector3.forward;
            // The Rigidbody version reads the world position and writes through MovePosition,
            // which keeps the movement inside physics.
            var tween = DOTween.To(SpiralPlugin.Get(), () => target.position, target.MovePosition, (Vector3) axis,
                duration).SetTarget(target);
            tween.plugOptions.mode = mode;
            tween.plugOptions.speed = speed;
            tween.plugOptions.frequency = frequency;
            tween.plugOptions.depth = depth;
            tween.plugOptions.snapping = snapping;
            return tween;
        }
    }
}

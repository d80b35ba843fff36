// Stand-in for Unity's UnityEngine.Gradient: colour and alpha keys blended over 0..1.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }

        public Color Evaluate(float time)
        {
            Color c = Blend(colorKeys.Length, i => colorKeys[i].time, i => (Vector4)colorKeys[i].color, time);
            c.a = Blend(alphaKeys.Length, i => alphaKeys[i].time, i => new Vector4(alphaKeys[i].alpha, 0f, 0f, 0f), time).x;
            return c;
        }

        // Linear blend between the keys on both sides of t (keys in time order).
        static Vector4 Blend(int n, Func<int, float> timeOf, Func<int, Vector4> valueOf, float t)
        {
            if (n == 0) return Vector4.one;
            if (t <= timeOf(0)) return valueOf(0);
            for (int i = 1; i < n; i++)
                if (t <= timeOf(i)) return Vector4.Lerp(valueOf(i - 1), valueOf(i), (t - timeOf(i - 1)) / (timeOf(i) - timeOf(i - 1)));
            return valueOf(n - 1);
        }
    }
}

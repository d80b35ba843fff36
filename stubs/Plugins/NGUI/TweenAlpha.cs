// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float value { set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
    public override void SetCurrentValueToStart() { value = from; }
    public override void SetCurrentValueToEnd() { value = to; }
}

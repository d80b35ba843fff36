/*
 * Collects tuning values for UI tweens in one asset: popup scale, fade and slide, button press and
 * release, chat items and the in-game lock frame. Each group pairs a duration or delay with an
 * AnimationCurve, plus start and end values where the tween needs them, so timing can be changed
 * without touching code.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AnimationParams.asset", menuName = "AnimationParams", order = 2100)]
public class AnimationParams : ScriptableObject
{
    [Header("弹窗缩放")]
    [Space]
    public float PageScaleTweenDelay;
    public float PageScaleTweenDuration = 0.2f;
    /// <summary>
    /// Keyframes (0,0) with tangent 2 and (1,1) with tangent 0 make the tween start fast and ease
    /// into its end value.
    /// </summary>
    public AnimationCurve PageScaleTweenEase = new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f));
    /// <summary>
    /// Popups start at 110% size and shrink to 100%.
    /// </summary>
    public Vector3 PageScaleFrom = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 PageScaleTo = Vector3.one;

    [Header("弹窗透明")]
    [Space]
    public float PageAlphaTweenDelay;
    public float PageAlphaTweenDuration = 0.2f;
    public AnimationCurve PageAlphaTweenEase = new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f));
    /// <summary>
    /// Alpha is stored as a Vector3, like the scale values, rather than as a single float.
    /// </summary>
    public Vector3 PageAlphaFrom = Vector3.zero;
    public Vector3 PageAlphaTo = Vector3.one;

    [Header("弹窗右入")]
    [Space]
    public float PageSlideTweenDelay;
    public float PageSlideTweenDuration = 0.5f;
    public AnimationCurve PageSlideTweenEase = AnimationCurve.Linear(0, 0, 1, 1);

    public float ComponentChangeTo = -2f;
    public AnimationCurve ComponentChangeCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public float ComponentChangeDuration = 1f;

    [Space]
    public float InvincibleTo = -3f;
    public AnimationCurve InvincibleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    [Space]
    [Header("小按钮按下")]
    public Vector3 ButtonDownScale = new Vector3(0.96f, 0.96f, 0.96f);
    public float ButtonDownDuration = 0.05f;
    public AnimationCurve ButtonDownCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    [Space]
    [Header("小按钮弹起")]
    public float ButtonUpDuration = 0.15f;
    /// <summary>
    /// The middle key reaches 3 at t=0.5 before settling at 1 by t=1, so the release overshoots
    /// past its resting value.
    /// </summary>
    public AnimationCurve ButtonUpCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(0.5f, 3f, 0.02159632f, 0.02159632f), new Keyframe(1f, 1f, 0f, 0f));

    [Header("大按钮按下")]
    [Space]
    public Vector3 ButtonDownScale_Big = new Vector3(0.98f, 0.98f, 0.98f);

    [Space]
    [Header("大按钮弹起")]
    public AnimationCurve ButtonUpCurve_Big = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(0.5f, 2f, 0.02159632f, 0.02159632f), new Keyframe(1f, 1f, 0f, 0f));

    [Space]
    public float ChatItemScaleDuration = 0.5f;
    public AnimationCurve ChatItemScaleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    /// <summary>
    /// Flag that lets chat item animation be switched off from the asset.
    /// </summary>
    public bool ChatItemAnimationEnable = true;

    //游戏内锁定框动画曲线
    [Header("游戏内锁定框动画曲线")]
    [Space]
    public AnimationCurve LockRectEase_Scale = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public AnimationCurve LockRectEase_Fade = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public AnimationCurve LockRectEase_Move = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public AnimationCurve LockRectEase_Rotate = AnimationCurve.Linear(0f, 0f, 1f, 1f);
}

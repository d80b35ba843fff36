/*
 * Makes a UI image blink as a point on a radar and gives the time until a sweep reaches it. One
 * paused tween is created once and reused: PlayTween restarts it, and its completion moves the
 * image to a new random spot and clears isPlaying. ResetPos places the image within a 160 radius
 * and sets PlayTime from the point's angle and rotateSpeed, which is 30 unless Init set it first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameFramework;

public class RadarPointTwinkling : MonoBehaviour {
    public Image Image;
    public AnimationCurve easeType = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.33f, 0.8f), new Keyframe(0.66f, 0.2f), new Keyframe(1, 1));
    private bool isPlaying = false;
    public bool IsPlaying {
        get {
            return isPlaying;
        }
    }

    private float playTime = 0f;
    public float PlayTime {
        get {
            return playTime;
        }
    }

    private Tweener tween;
    private float rotateSpeed;
    private static DG.Tweening.Core.DOGetter<float> alm;
    void Start () {
        CreateTweenAni();
    }

    void OnEnable() {
        // 默认值
        if (rotateSpeed == 0) {
            rotateSpeed = 30;
        }
        ResetPos();
    }

    void OnDisable() {
        if (tween == null)
            return;

        if (tween.IsPlaying()) {
            tween.Complete();
        }
        tween.Pause();
    }

    private void CreateTweenAni() {
        if (tween != null)
            return;

        // The getter always starts at 1 and the setter writes only alpha, so over 2 seconds the
        // curve shapes alpha from 1 to 0. AutoKill off keeps the tween alive for Restart, and
        // SetUpdate(true) makes it ignore Time.timeScale.
        tween = DOTween.To(
            () => 1,
            (x) => { var c = Image.color; c.a = x; Image.color = c; },
            0, 2)
            .SetEase(easeType)
            .SetAutoKill(false)
            .SetUpdate(true)
            .OnComplete(()=> {
                ResetPos();
                isPlaying = false;
            });
        tween.Pause();
    }
    //======================================
    // 动画：闪烁
    //======================================
    public void Init(float speed = 1f) {
        rotateSpeed = speed;
        // 防止除0
        if (rotateSpeed == 0) {
            // ResetPos divides by rotateSpeed.
            rotateSpeed = 0.00001f;
        }
    }

    public void PlayTween() {
        if (isPlaying)
            return;

        CreateTweenAni();

        if (tween != null) {
            isPlaying = true;
            tween.Restart();
        }
    }
    //======================================
    // 计算出生点与目标
    //======================================
    public void ResetPos() {
        Image.rectTransform.anchoredPosition =  160 * Random.insideUnitCircle;
        // For example, an angle of 90 at speed 30 gives (360 - 90) / 30 = 9 seconds.
        playTime = (360 - GetAngle()) / rotateSpeed;
    }
    //得到与正下方的夹角(0-360)
    public float GetAngle() {
        Vector2 dir = Image.rectTransform.anchoredPosition;
        //与正下方角度(0-180)
        var angle0 = Vector3.Angle(Vector2.down, dir);
        //左右判断
        var angle1 = Vector3.Dot(Vector3.forward, Vector3.Cross(Vector2.down, dir)) < 0 ? -1 : 1;
        //校正
        return MathUtil.PruneAngleTo_0_360(MathUtil.PruneAngleTo_0_360(angle0*angle1) -16.4f);
    }
}

/*
 * On start, fades the image in from transparent and shrinks this object from StartScale to its
 * current scale. Each tween has its own delay, duration and ease, and both ignore time scale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BattleLoadingVSAnimation : MonoBehaviour {

    [Header("淡入")]
    public Image img;
    public float FadeDelay = 0.5F;
    public float FadeDuration = 0.5F;
    public Ease FadeEase = Ease.InQuad;

    [Header("缩放")]
    public float ScaleDelay = 0.5F;
    public float StartScale = 3F;
    public float ScaleDuration = 0.5F;
    public Ease ScaleEase = Ease.InQuad;

	void Start ()
    {
        //初始化动画
		if(img != null)
        {
            // From() treats the given value as the start, so alpha tweens from 0 back to the
            // image's current alpha.
            img.DOFade(0F, FadeDuration).From().SetDelay(FadeDelay).SetUpdate(true)
                .SetEase(FadeEase);
        }

        transform.DOScale(StartScale, ScaleDuration).From().SetDelay(ScaleDelay).SetUpdate(true)
            .SetEase(ScaleEase);
    }
}

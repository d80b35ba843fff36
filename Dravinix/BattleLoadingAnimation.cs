/*
 * On start, slides the assigned RectTransform's anchored X to zero over Duration with the chosen
 * ease. In the editor it defaults to this object's RectTransform.
 */
using UnityEngine;
using DG.Tweening;

public class BattleLoadingAnimation : MonoBehaviour {

    public RectTransform RectTransform;
    public float Duration = 1F;
    public Ease Ease = Ease.OutQuad;

    void Start ()
    {
		if(RectTransform != null)
        {
            // SetUpdate(true) makes the tween ignore Time.timeScale.
            RectTransform.DOAnchorPosX(0F, Duration).SetUpdate(true).SetEase(Ease);
        }
	}

    private void OnValidate()
    {
        if(RectTransform == null)
        {
            RectTransform = GetComponent<RectTransform>();
        }
    }
}

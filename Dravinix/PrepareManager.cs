/*
 * Destroys go when the assigned animator raises AnimationFinished, subscribing only while this
 * component is enabled.
 */
using UnityEngine;

public class PrepareManager : MonoBehaviour {

    public CameraPathBezierAnimator animator;
    public GameObject go;

    void OnEnable()
    {
        animator.AnimationFinished += AnimationFinished;
    }

    void OnDisable()
    {
        animator.AnimationFinished -= AnimationFinished;
    }

    void AnimationFinished()
    {
        Destroy(go);
    }
}

// Stand-in for Camera Path Animator's CameraPathBezierAnimator: plays a camera path for its animation time and reports the end.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
    public delegate void AnimationFinishedEventHandler();

    public event AnimationFinishedEventHandler AnimationFinished;
    public float animationTime = 10f;
    public bool playOnStart = true;

    bool mPlaying;
    float mElapsed;

    void Start() { mPlaying = playOnStart; }

    void Update()
    {
        if (!mPlaying) return;
        mElapsed += Time.deltaTime;
        if (mElapsed < animationTime) return;
        mPlaying = false;
        if (AnimationFinished != null) AnimationFinished();
    }
}

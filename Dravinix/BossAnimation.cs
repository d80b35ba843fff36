/*
 * Plays one boss entrance clip, chosen at random, with the movie camera attached, then restores
 * normal play. Awake registers the ResourcePool clips, starts the chosen one, parents the movie
 * camera under this object so it follows the animation, and sets IsInMovie. Update polls until the
 * clip stops. It then hides the movie camera, clears IsInMovie, resets the Fighter child's local
 * pose and disables itself, which ends the check.
 */
using UnityEngine;
using Dravinix;

/// <summary>
/// Boss开场、玩家开场2个动画控制
/// </summary>
public class BossAnimation : MonoBehaviour
{
    private Animation anim;

    private Transform modelTransform;

    void Awake()
    {
        anim = GetComponent<Animation>();
        modelTransform = transform.FindChild("Fighter");

        AnimationClip[] animLst = MonoSingleton<ResourcePool>.inst.BossAnimations;
        // Integer Random.Range excludes its upper bound, so the index lies in 0..Length-1. An
        // empty array throws here.
        AnimationClip theAnimationlIst = animLst[Random.Range(0, animLst.Length)];
        foreach (AnimationClip w in animLst)
        {
            anim.AddClip(w, w.name);
        }
        anim.AddClip(theAnimationlIst, theAnimationlIst.name);
        anim.clip = theAnimationlIst;
        anim.Play();

        Camera myCamera = MonoBehaviourSingleton<CameraManager>.inst.movieCamera;
        myCamera.transform.parent = transform;

        BattleManager.Inst.IsInMovie = true;

        MonoBehaviourSingleton<CameraManager>.inst.ShowMovieCamera(true);
        MonoSingleton<FadeControl>.inst.ToTransparent();
    }

    void Update()
    {
        if (anim.isPlaying == false)
        {
            // Without a CameraManager nothing is reset, and the check repeats on the next frame.
            if(MonoBehaviourSingleton<CameraManager>.Exist())
            {
                MonoBehaviourSingleton<CameraManager>.inst.UnShowMovieCamera(true);
                BattleManager.Inst.IsInMovie = false;
                enabled = false;
                MonoSingleton<FadeControl>.inst.ToTransparent();
                modelTransform.localPosition = Vector3.zero;
                modelTransform.localRotation = Quaternion.identity;
            }
        }
    }
}

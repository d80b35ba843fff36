/*
 * Plays queued camera clips loaded by name from Resources under Animation/Drama, driving the movie
 * camera through an Actor child of this object. A caller fills the queue with a PrepareAnimQueue
 * overload. Each PlayNext then dequeues one name, places this object at the bound transform or the
 * origin, parents the movie camera under Actor, marks the battle as in a movie and starts the
 * clip. A coroutine fires fade and message events at times taken from the clip's
 * DramaAnimClipAttr, broadcasting each as DramaAnimEvt. When the clip ends or Skip's fade-out
 * finishes, an empty queue ends the movie, and MovieCameraAnimFinishClip is broadcast either way.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using Dravinix;

public class MovieCameraAnimator : MonoBehaviour
{
    private Animation _animation;
    /// <summary>
    /// Fetched lazily; an Animation component is added if the object has none.
    /// </summary>
    private Animation MyAnimation
    {
        get
        {
            if (_animation == null)
            {
                _animation = gameObject.GetComponent<Animation>();
                if (_animation == null)
                {
                    _animation = gameObject.AddComponent<Animation>();
                }
            }
            return _animation;
        }
    }

    private Transform _actor;
    /// <summary>
    /// Finds or creates the Actor child, at zero local pose, under which PlayNext parents the movie
    /// camera.
    /// </summary>
    private Transform Actor
    {
        get
        {
            if (_actor == null)
            {
                _actor = transform.Find("Actor");
                if (_actor == null)
                {
                    GameObject go = new GameObject("Actor");
                    _actor = go.transform;
                    _actor.parent = transform;
                    _actor.localPosition = Vector3.zero;
                    _actor.localRotation = Quaternion.identity;
                }
            }
            return _actor;
        }
    }

    private Transform trans;

    #region MonoSingleton

    private static MovieCameraAnimator _inst;

    /// <summary>
    /// On first access with no instance, creates a new game object carrying this component.
    /// </summary>
    public static MovieCameraAnimator Inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = new GameObject("MovieCameraAnimator");
                _inst = go.AddComponent<MovieCameraAnimator>();
            }
            return _inst;
        }
    }

    #endregion

    void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
        }
        else
        {
            // A second instance destroys its own game object, so the first one stays the
            // singleton.
            Destroy(gameObject);
        }

        trans = transform;
    }

    void OnDestory()
    {
        if (_inst == this)
        {
            _inst = null;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return MyAnimation.isPlaying;
        }
    }

    void Update()
    {
        // While a clip plays, this object follows the bound transform's position each frame but
        // keeps the rotation set when the clip started.
        if (MyAnimation.isPlaying)
        {
            FollowBindTrans();
        }
    }

    Queue<string> clipQueue = new Queue<string>();

    /// <summary>
    /// Each overload discards any names still queued and copies in the new ones; a clip already
    /// playing is left alone.
    /// </summary>
    public void PrepareAnimQueue(Queue<string> clipQueue)
    {
        this.clipQueue.Clear();
        foreach (var item in clipQueue)
        {
            this.clipQueue.Enqueue(item);
        }
    }

    public void PrepareAnimQueue(List<string> clipList)
    {
        clipQueue.Clear();
        foreach (var item in clipList)
        {
            clipQueue.Enqueue(item);
        }
    }

    public void PrepareAnimQueue(string clipName)
    {
        clipQueue.Clear();
        clipQueue.Enqueue(clipName);
    }

    Transform bindTrans;

    private void FollowBindTrans()
    {
        if (bindTrans != null)
        {
            trans.position = bindTrans.position;
        }
    }

    public void PlayNext(Transform bindTrans)
    {
        if (clipQueue.Count > 0)
        {
            this.bindTrans = bindTrans;

            if (this.bindTrans == null)
            {
                trans.position = new Vector3(0, 0, 0);
                trans.rotation = Quaternion.identity;
            }
            else
            {
                trans.position = bindTrans.position;
                trans.rotation = bindTrans.rotation;
            }

            // The name is dequeued even if no clip loads, so a missing clip is skipped rather than
            // retried.
            string clipName = clipQueue.Dequeue();

            AnimationClip clip = GetAnimationClip(clipName);
            if (clip != null)
            {
                // Stopping the coroutines too keeps the previous clip's WaitAnimFinish from
                // running its end-of-movie steps and finish broadcast.
                if (MyAnimation.isPlaying)
                {
                    MyAnimation.Stop();
                    StopAllCoroutines();
                }

                Transform movieCameraTrans = CameraManager.Inst.movieCamera.transform;
                movieCameraTrans.parent = Actor;
                movieCameraTrans.localPosition = Vector3.zero;
                movieCameraTrans.localRotation = Quaternion.identity;

                BattleManager.Inst.IsInMovie = true;
                CameraManager.Inst.ShowMovieCamera(true);

                MyAnimation.AddClip(clip, clipName);
                MyAnimation.clip = clip;
                MyAnimation.Play();

                StartCoroutine(WaitAnimFinish(clip.name));
            }
            else
            {
                Debug.LogWarning(clipName + " is not config ");
            }
        }
    }

    public void PlayNext()
    {
        PlayNext(null);
    }

    public bool HasNext()
    {
        // True only when the front name loads as a clip; the queue is unchanged, but the resource
        // is loaded on each call.
        bool rst = false;

        if (clipQueue.Count > 0)
        {
            string clipName = clipQueue.Peek();
            AnimationClip clip = GetAnimationClip(clipName);
            if (clip != null)
            {
                rst = true;
            }
        }

        return rst;
    }

    public void Skip()
    {
        // Stops the running WaitAnimFinish so its events and end steps do not run alongside the
        // skip sequence.
        StopAllCoroutines();
        StartCoroutine(WaitSkipFinish());
    }

    IEnumerator WaitSkipFinish()
    {
        // Needs a clip set by an earlier PlayNext; the fade timing comes from that clip's
        // attributes.
        string clipName = MyAnimation.clip.name;
        DramaAnimClipAttr clipAttr = DramaAnimationClipMgr.Inst.GetDramaAnimClipAttr(clipName);

        DramaAnimEvtType[] evts = { DramaAnimEvtType.StartFadeout, DramaAnimEvtType.FinishFadeout };
        float[] evtTime = new float[evts.Length];

        evtTime[0] = 0;
        evtTime[1] = clipAttr.fadoutSustain;

        float startTime = Time.time;
        int idx = 0;
        // Uses wall time since Skip and fires at most one event per frame: with fadoutSustain 0.5,
        // the fade-out starts on the first frame and FinishFadeout is broadcast once 0.5 s have
        // passed.
        while (idx < evtTime.Length)
        {
            if (Time.time - startTime >= evtTime[idx])
            {
                if (evts[idx] == DramaAnimEvtType.StartFadein)
                {
                    FadeControl.Inst.Fadein(clipAttr.fadeinSustain);
                }
                else if (evts[idx] == DramaAnimEvtType.StartFadeout)
                {
                    FadeControl.Inst.Fadeout(clipAttr.fadoutSustain);
                }

                Messenger<DramaAnimEvtType>.Broadcast("DramaAnimEvt", evts[idx]);

                ++idx;
            }
            yield return null;
        }

        MyAnimation.Stop();

        if (clipQueue.Count <= 0)
        {
            CameraManager.Inst.UnShowMovieCamera(true);
            BattleManager.Inst.IsInMovie = false;
            FadeControl.Inst.Fadein(1);
        }

        Messenger.Broadcast("MovieCameraAnimFinishClip");
    }

    IEnumerator WaitAnimFinish(string clipName)
    {
        // Event times are measured in clip time from normalizedTime times length, not in wall
        // time.
        AnimationState animState = MyAnimation[clipName];

        DramaAnimClipAttr clipAttr = DramaAnimationClipMgr.Inst.GetDramaAnimClipAttr(clipName);

        DramaAnimEvtType[] evts = { DramaAnimEvtType.StartFadein, DramaAnimEvtType.FinishFadein,
                                   DramaAnimEvtType.StartDisplayMsg,
                                    DramaAnimEvtType.StartFadeout, DramaAnimEvtType.FinishFadeout };
        bool[] evtFlag = new bool[evts.Length];
        float[] evtTime = new float[evts.Length];

        evtTime[0] = clipAttr.startFadein;
        // Example: startFadein 0, fadeinSustain 1, startDisplayMsg 2, startFadeout 4 and
        // fadoutSustain 0.5 give event times 0, 1, 2, 4 and 4.5 seconds into the clip.
        evtTime[1] = clipAttr.startFadein + clipAttr.fadeinSustain;

        evtTime[2] = clipAttr.startDisplayMsg;

        evtTime[3] = clipAttr.startFadeout;
        evtTime[4] = clipAttr.startFadeout + clipAttr.fadoutSustain;

        while (MyAnimation.isPlaying)
        {
            float curTimeInClip = animState.normalizedTime * animState.length;

            for (int i = 0; i < evts.Length; ++i)
            {
                // Each event fires once and several may fire in one frame; any whose time lies
                // past the clip's end never fires, because the loop stops with the animation.
                if (evtFlag[i] == false && curTimeInClip >= evtTime[i])
                {
                    evtFlag[i] = true;

                    if (evts[i] == DramaAnimEvtType.StartFadein)
                    {
                        FadeControl.Inst.Fadein(clipAttr.fadeinSustain);
                    }
                    else if (evts[i] == DramaAnimEvtType.StartFadeout)
                    {
                        FadeControl.Inst.Fadeout(clipAttr.fadoutSustain);
                    }

                    Messenger<DramaAnimEvtType>.Broadcast("DramaAnimEvt", evts[i]);
                }
            }

            yield return null;
        }

        // Only when no names remain does this hide the movie camera, clear IsInMovie and call
        // Fadein(1); otherwise the camera stays up for the next PlayNext.
        if (clipQueue.Count <= 0)
        {
            CameraManager.Inst.UnShowMovieCamera(true);
            BattleManager.Inst.IsInMovie = false;
            FadeControl.Inst.Fadein(1);
        }

        Messenger.Broadcast("MovieCameraAnimFinishClip");
    }

    AnimationClip GetAnimationClip(string clipName)
    {
        // Returns null when nothing is found at that path or the asset is not an AnimationClip.
        AnimationClip clip = Resources.Load("Animation/Drama/" + clipName) as AnimationClip;

        return clip;
    }
}

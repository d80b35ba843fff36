/*
 * Runs a camera movie made of clips loaded by MovieType. Init replaces the movie camera's
 * Animation component, loads one clip per MovieInfo and starts the first. Play reparents the
 * camera and switches between the movie camera and the normal view. Update detects the end of each
 * clip and plays the next one. AnimationEnd detaches the camera, broadcasts "MovieEnd" and hides
 * the movie camera.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MovieInfo
{
    public Transform parentTrans;
    public MovieType movieType;
    public MovieInfo(Transform parentTrans, MovieType movieType)
    {
        this.parentTrans = parentTrans;
        this.movieType = movieType;
    }
}

public class MovieAnimationPlayer : MonoSingleton<MovieAnimationPlayer>
{
    public MovieInfo[] movieInfos;
    private bool lastFrameIsPlaying = false;
    private int index = 0;
    private List<string> clipNames = new List<string>();

    void Start()
    {

    }

    void Update()
    {
        if (!animation)
        {
            return;
        }
        if (!animation.isPlaying && lastFrameIsPlaying)
        {
            index += 1;
            if (index < clipNames.Count)
            {
                Play(index);
            }
            else
            {
                AnimationEnd();
            }
        }
        lastFrameIsPlaying = animation.isPlaying;
    }


    public bool Init(MovieInfo[] movieInfos)
    {
        index = 0;
        this.movieInfos = movieInfos;
        // Returns false without changing the camera when the first entry is null, so
        // EnableMovieCamera starts nothing.
        if (movieInfos[0] == null)
        {
            return false;
        }
        if (MonoSingleton<CameraManager>.inst.movieCamera.gameObject.animation != null)
        {
            // DestroyImmediate removes the old component at once rather than at frame end, so a
            // fresh Animation component can be added on the next line in the same frame.
            DestroyImmediate(MonoSingleton<CameraManager>.inst.movieCamera.gameObject.animation);
        }
        MonoSingleton<CameraManager>.inst.movieCamera.gameObject.AddComponent<Animation>();
        clipNames = new List<string>();
        for (int i = 0; i < movieInfos.Length; i++)
        {
            if (movieInfos[i] == null)
            {
                // A null entry ends the list, so entries after the first null are ignored and
                // clipNames may be shorter than movieInfos.
                break;
            }
            // The clip is looked up by the enum name under Resources/Animations, for example
            // "Animations/BehindCamera".
            AnimationClip clip = Resources.Load("Animations/" + movieInfos[i].movieType) as AnimationClip;
            MonoSingleton<CameraManager>.inst.movieCamera.gameObject.animation.AddClip(clip, clip.name);
            clipNames.Add(clip.name);
        }



        Play(0);
        return true;
    }

    public void Play(int index)
    {

        MonoSingleton<CameraManager>.inst.movieCamera.transform.parent = movieInfos[index].parentTrans;

        // A BehindCamera step switches the movie camera off and returns to the normal view. Every
        // other type ensures the movie camera is shown.
        if (movieInfos[index].movieType == MovieType.BehindCamera)
        {
            if (MonoSingleton<CameraManager>.inst.movieCamera.enabled)
            {
                ShowMovieCamera(false);
            }
        }
        else
        {
            if (!MonoSingleton<CameraManager>.inst.movieCamera.enabled)
                ShowMovieCamera(true);
        }

        MissionStateMachine.Inst.isInMovie = true;
        // The first clip starts with Play, and later clips use PlayQueued with PlayNow.
        if (index == 0)
        {
            animation.Play(clipNames[index]);
        }
        else
        {
            animation.PlayQueued(clipNames[index], QueueMode.PlayNow);
        }
    }

    public void AnimationEnd()
    {
        MonoSingleton<CameraManager>.inst.movieCamera.transform.parent = null;
        // Removing the component means the next Init starts from a camera without leftover clips.
        Destroy(MonoSingleton<CameraManager>.inst.movieCamera.gameObject.animation);
        Messenger.Broadcast("MovieEnd");
        ShowMovieCamera(false);
    }
    public override void Release()
    {

    }

    public void EnableMovieCamera(bool val, MovieInfo[] movieInfos)
    {
        if (val)
        {
            if (Init(movieInfos))
            {
            }
        }
        else
        {
            ShowMovieCamera(val);
        }
    }

    private void ShowMovieCamera(bool val)
    {
        if (val)
        {
            MonoSingleton<CameraManager>.inst.ShowMovieCamera();
        }
        else
        {
            MonoSingleton<CameraManager>.inst.UnShowMovieCamera();
        }
        // Every show or hide refreshes the sky box, sets the movie flag, stops or releases the
        // player, and turns player damage off while the movie camera is shown and back on when it
        // is hidden.
        MonoSingleton<SkyBoxController>.inst.Refresh();
        MissionStateMachine.Inst.isInMovie = val;
        Messenger<bool>.Broadcast("StopPlayer", val);
        Messenger<bool>.Broadcast("PlayerApplyDamage", !val);
    }
}

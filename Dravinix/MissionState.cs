/*
 * Base component for one mission stage. A MissionStateMachine calls StateEnter, StateExecute and
 * StateExit, and subclasses decide when to advance through NextStateJudge and GotoNextState. It
 * also runs short camera movies, either as a timed look-at shot or through animation clips loaded
 * by stage name. While a movie plays it broadcasts messages that stop the player and turn off
 * player damage, and it restores both afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class MissionState : MonoBehaviour
{
    public MissionStateMachine machine;

    public UnitPosCreator unitPosCreator;

    public UnitPosCreator[] unitPosCreators;

    public string fileName;

    private Transform movieTarget;

    private bool afterGotoNextState;

    public virtual void StateEnter(MissionStateMachine machine)
    {
        this.machine = machine;
        fileName = GetType().Name;
        // A subtitle plays only in Normal mode, and only when the lookup for "Subtitle" plus the
        // creator's name returns something other than that key unchanged. unitPosCreator must be
        // assigned before entry.
        if (BeforeGameInfo.inst.gameMode == BeforeGameInfo.GameMode.Normal && LanguageManager.inst.GetValue("Subtitle" + unitPosCreator.name) != "Subtitle" + unitPosCreator.name)
        {
            SubtitlePageLogic.inst.PlayWord(LanguageManager.inst.GetValue("Subtitle" + unitPosCreator.name));
        }
    }

    public abstract bool StateExecute();

    public virtual void StateExit()
    {
        // Destroys only this component, not its GameObject.
        Destroy(this);
    }

    public abstract void NextStateJudge();

    public List<UnitPos> GetUnitPosList(string fileName)
    {
        return unitPosCreator.unitList;
    }

    public void MovieStart(Vector3 camPos, Transform target, float time)
    {
        // A second request made during a movie is dropped rather than queued.
        if (MissionStateMachine.Inst.isInMovie)
        {
            return;
        }
        MonoSingleton<SkyBoxController>.inst.Refresh();
        MissionStateMachine.Inst.isInMovie = true;
        movieTarget = target;
        Messenger<bool>.Broadcast("StopPlayer", true);
        Messenger<bool>.Broadcast("PlayerApplyDamage", false);
        MonoSingleton<CameraManager>.inst.movieCamera.transform.position = camPos;
        // Tweening from 1 to 1 changes nothing; it acts as a timer that calls MovieUpdate each
        // frame to aim the camera and calls MovieEnd after time seconds.
        iTween.ValueTo(MonoSingleton<CameraManager>.inst.movieCamera.gameObject, iTween.Hash(
                new object[14]
                {
                    "time",
                    time,
                    "from",
                    1,
                    "to",
                    1,
                    "onupdatetarget",
                    gameObject,
                    "onupdate",
                    "MovieUpdate",
                    "oncompletetarget",
                    gameObject,
                    "oncomplete",
                    "MovieEnd"
                }));
        MonoSingleton<CameraManager>.inst.ShowMovieCamera();
    }

    public void EnableMovieCamera(bool val)
    {
        if (val)
        {
            // If no clips are set up, it returns before touching the flags or the broadcasts, so
            // the player's state is unchanged.
            if (AddMovieAnimation())
            {
                MonoSingleton<CameraManager>.inst.ShowMovieCamera();
            }
            else
            {
                return;
            }
        }
        else
        {
            MonoSingleton<CameraManager>.inst.UnShowMovieCamera();
        }
        MonoSingleton<SkyBoxController>.inst.Refresh();
        MissionStateMachine.Inst.isInMovie = val;
        Messenger<bool>.Broadcast("StopPlayer", val);
        Messenger<bool>.Broadcast("PlayerApplyDamage", !val);
    }

    private void MovieUpdate(float val)
    {
        if (movieTarget != null)
        {
            MonoSingleton<CameraManager>.inst.movieCamera.transform.LookAt(movieTarget);
        }
    }

    private void MovieEnd()
    {
        MissionStateMachine.Inst.isInMovie = false;
        Messenger<bool>.Broadcast("StopPlayer", false);
        Messenger<bool>.Broadcast("PlayerApplyDamage", true);
        MonoSingleton<CameraManager>.inst.UnShowMovieCamera();
    }

    /// <summary>
    /// Marks the transition once; repeated calls leave the flag set.
    /// </summary>
    protected virtual void GotoNextState()
    {
        if (!afterGotoNextState)
        {
            afterGotoNextState = true;
        }
    }

    protected GameObject CreateUnitByUnitPos(UnitPos up)
    {
        GameObject gameObject = GameObjectCreator.CreateUnit(up);
        return gameObject;
    }

    public virtual void GameOver()
    {
    }

    public virtual void ProtectedUnitDestroyed()
    {
        machine.GameFailed();
    }

    private bool AddMovieAnimation()
    {
        // Clips come from Resources/Animations/ in a folder named after the creator. Each asset is
        // cast to AnimationClip and registered under its asset name, and the camera must carry a
        // MovieAnimationEvent for the Init call.
        Object[] array = Resources.LoadAll("Animations/" + unitPosCreator.name);
        if (array == null)
        {
            return false;
        }
        if (MonoSingleton<CameraManager>.inst.movieCamera.gameObject.animation == null)
        {
            MonoSingleton<CameraManager>.inst.movieCamera.gameObject.AddComponent<Animation>();
        }
        Object[] array2 = array;
        foreach (Object @object in array2)
        {
            MonoSingleton<CameraManager>.inst.movieCamera.gameObject.animation.AddClip((AnimationClip)@object, @object.name);
            MonoSingleton<CameraManager>.inst.movieCamera.gameObject.animation.playAutomatically = false;
        }
        MonoSingleton<CameraManager>.inst.movieCamera.gameObject.animation.GetComponent<MovieAnimationEvent>().Init();
        return true;
    }
}

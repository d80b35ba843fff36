/*
 * Plays the player's opening animation once the level is fully ready, and handles the HUD and the
 * fade around it. Start launches a coroutine that polls Level4 each frame until it is ready. The
 * coroutine then broadcasts HUDPartZoomOut and starts a random entry animation through
 * EnterAnimMgr. One frame later it fades in and schedules HUDPartZoomIn. A second coroutine waits
 * until EnterAnimMgr reports that the animation is finished, then disables the Animation
 * component.
 */
using UnityEngine;
using Dravinix;
using System.Collections;

/// <summary>
/// Boss开场、玩家开场2个动画控制
/// </summary>
[System.Obsolete("使用 PlayerEnterAnimTrigger")]
public class BeginAnimation : MonoBehaviour
{
    public AnimationClip[] animClips;

    private Animation mAnimation;

    private bool isPlaying = false;
    private bool IsPlaying { get { return isPlaying; } }

    void Awake()
    {
        mAnimation = GetComponent<Animation>();
    }

    void Start()
    {
        StartCoroutine(WaitForLevelFullReady());
    }

    IEnumerator WaitForLevelFullReady()
    {
        while (!MonoSingleton<Level4>.inst.LevelFullReady)
        {
            yield return null;
        }

        Messenger.Broadcast("HUDPartZoomOut");
        Play();

        yield return null;

        if (IsTheFirstPlayer())
        {
            MonoSingleton<FadeControl>.inst.ToTransparent();
            if (MonoSingleton<BeforeGameInfo>.inst.GameMode != GameModes.LABS_NAVAL_BATTLE)
            {
                // Invoke finds the method by its name, so renaming PlayHUDPartTween silently stops
                // the zoom-in. On the first entry, naval battle mode skips it.
                Invoke("PlayHUDPartTween", 0.2f);
            }
        }
        else
        {
            Invoke("PlayHUDPartTween", 0.5f);
        }
    }

    /// <summary>
    /// 是不是登录进来之后的第一个玩家进场
    /// </summary>
    bool IsTheFirstPlayer()
    {
        // Without a BattleManager the entry counts as the first. With one, a kill count of 1 or
        // more makes it a re-entry, which takes the 0.5 s branch.
        bool ret = true;
        if (BattleManager.Exist())
        {
            if (MonoSingleton<FightStatusDataMgr>.inst.PlayerKilledCnt > 0)
            {
                ret = false;
            }
        }

        return ret;
    }


    void Play()
    {
        isPlaying = true;

        EnterAnimMgr.Inst.PlayPlayerBeginAnimRandom();

        StartCoroutine("WaitPlayFinish");
    }

    /// <summary>
    /// 等待开场动画播放结束
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitPlayFinish()
    {
        while (EnterAnimMgr.IsAnimPlaying)
        {
            yield return null;
        }
        mAnimation.enabled = false;
        isPlaying = false;
    }

    void PlayHUDPartTween()
    {
        Messenger.Broadcast("HUDPartZoomIn");
    }
}

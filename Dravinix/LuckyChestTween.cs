/*
 * Plays two DOTween animations on a chest. The fall slides it between two local positions, shakes
 * the camera and starts the dust, then rocks its rotation. The open flaps and lowers the body,
 * swings the lid and scales up the rays. End values, durations and eases are taken from the
 * LuckyChestManager singleton when each sequence is first built, and later calls replay that same
 * sequence, while RewindAll sends both back to their start.
 */
using DG.Tweening;
using UnityEngine;

public class LuckyChestTween : MonoBehaviour
{
    public Transform Top;
    public ParticleSystem Dust;
    public GameObject Rays;

    private Sequence fallSequence = null;
    private Sequence openSequence = null;

    LuckyChestManager lcMgr = null;
    // Use this for initialization
    void Start()
    {
        // Cached here, but PlayFall and PlayOpen fetch it again if they run before Start.
        lcMgr = MonoSingleton<LuckyChestManager>.Inst;
    }

    /// <summary>
    /// Leaves the chest closed, with rays hidden and dust stopped; unbuilt sequences and unset
    /// references are skipped.
    /// </summary>
    public void RewindAll()
    {
        if (null != fallSequence)
        {
            fallSequence.Rewind();
        }
        if (null != openSequence)
        {
            openSequence.Rewind();
        }
        if (null != Rays)
        {
            Rays.SetActive(false);
        }
        if (null != Dust)
        {
            Dust.Stop();
        }
        if(null != Top)
        {
            Top.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// These setters are the tween targets; the lid and ray ones do nothing when their reference is
    /// unset.
    /// </summary>
    void UpdateLocalPos(Vector3 vec)
    {
        transform.localPosition = vec;
    }

    void UpdateLocalEuler(Vector3 vec)
    {
        transform.localEulerAngles = vec;
    }

    void UpdateTopLocalEuler(Vector3 vec)
    {
        if (null != Top)
        {
            Top.localEulerAngles = vec;
        }
    }

    void UpdateRayScale(Vector3 vec)
    {
        if (null != Rays)
        {
            Rays.transform.localScale = vec;
        }
    }

    /// <summary>
    /// False until PlayFall has built the sequence at least once.
    /// </summary>
    public bool IsFalling
    {
        get
        {
            if (null == fallSequence)
                return false;
            return fallSequence.IsPlaying();
        }
    }

    public void PlayFall()
    {
        if (null == lcMgr)
        {
            lcMgr = MonoSingleton<LuckyChestManager>.Inst;
        }

        // The lid is closed and the rays hidden so a replay after an open starts from a shut
        // chest.
        UpdateTopLocalEuler(Vector3.zero);
        if (null != Rays)
        {
            Rays.SetActive(false);
        }
        if (null != fallSequence)
        {
            if (fallSequence.IsPlaying())
            {
                fallSequence.Rewind();
            }
            fallSequence.Restart();
        }
        else
        {
            fallSequence = DOTween.Sequence();
            fallSequence.Append(DOTween.To(() => lcMgr.fallFrom, x => UpdateLocalPos(x), lcMgr.fallTo, lcMgr.fallDuration).SetEase(lcMgr.fallEase));
            // Runs after the slide ends and before the rocking starts, so the shake and dust line
            // up with the landing.
            fallSequence.AppendCallback(() =>
            {
                lcMgr.ShakeCamera();
                if(null != Dust)
                Dust.Play();
            });
            fallSequence.Append(DOTween.To(() => lcMgr.vibrateFrom, x => UpdateLocalEuler(x), lcMgr.vibrateTo, lcMgr.vibrateDuration).SetEase(lcMgr.vibrateEase));
            // SetUpdate(true) makes it ignore Time.timeScale, and turning off auto-kill keeps it
            // alive for Restart.
            fallSequence.SetUpdate(true).SetAutoKill(false);
        }
    }

    public bool IsOpening
    {
        get
        {
            if (null == openSequence)
                return false;
            return openSequence.IsPlaying();
        }
    }

    public void PlayOpen()
    {
        if (null == lcMgr)
        {
            lcMgr = MonoSingleton<LuckyChestManager>.Inst;
        }

        if (null != Rays)
        {
            Rays.SetActive(true);
        }

        if (null != openSequence)
        {
            if (openSequence.IsPlaying())
            {
                openSequence.Rewind();
            }
            openSequence.Restart();
        }
        else
        {
            openSequence = DOTween.Sequence();
            openSequence.Append(DOTween.To(() => lcMgr.flapFrom, x => UpdateLocalEuler(x), lcMgr.flapTo, lcMgr.flapDuration).SetEase(lcMgr.flapEase));
            // Joined tweens start with the flap and the body ends at local zero; the sequence
            // lasts as long as the longest of the flap, open and light durations.
            openSequence.Join(DOTween.To(() => lcMgr.flapHeight, x => UpdateLocalPos(x), Vector3.zero, lcMgr.flapDuration).SetEase(lcMgr.flapHeightEase));
            openSequence.Join(DOTween.To(() => lcMgr.openFrom, x => UpdateTopLocalEuler(x), lcMgr.openTo, lcMgr.openDuration).SetEase(lcMgr.openEase).OnComplete(()=> 
            {
                Dravinix.UnitsAudioHelper.PlayeUIClip("OpenLuckyChestEnd");
            }));
            openSequence.Join(DOTween.To(() => lcMgr.lightFrom, x => UpdateRayScale(x), lcMgr.lightTo, lcMgr.lightDuration).SetEase(lcMgr.lightEase));
            openSequence.SetUpdate(true).SetAutoKill(false);
        }
    }
}

/*
 * Plays the child particle effects and a sound once per arming of Ready, and only while the page
 * named MainPage is active.
 */
using UnityEngine;

/// <summary>
/// 主期面值解锁特效控制器
/// </summary>

public class NewPlaneParticleController : MonoBehaviour
{
    /// <summary>
    /// 是否还可以播放
    /// </summary>
    public bool Ready;

    [InspectorReadOnly(InspectorDiplayMode.ReadOnly)]
    public ParticleSystem[] particles;

    [ContextMenu("播放特效")]
    public void Play()
    {

        if (!PageMgr.IsPageActice("MainPage"))  // 如果还在主界面 才播放特效
        {
            return;
        }

        // An empty array is filled from the children on first use.
        if (particles.Length <= 0)
        {
            particles = this.GetComponentsInChildren<ParticleSystem>();
        }

        if (Ready && particles.Length > 0)
        {
            if (IsPlaying())
            {
                Stop();
            }

            foreach (var p in particles)
            {
                p.Play();
            }

            Dravinix.UnitsAudioHelper.PlayeUIClip("GotNewPlane");
        }

        // Cleared even when nothing played, so each play needs Ready set true again; a call that
        // returns at the page check leaves it unchanged.
        Ready = false;
    }

    public bool IsPlaying()
    {
        bool ret = false;
        if (particles.Length > 0)
        {
            foreach (var p in particles)
            {
                if (p.isPlaying)
                {
                    ret = true;
                    break;
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns false only when the array is null; null entries are skipped.
    /// </summary>
    public bool Stop()
    {
        if (null == particles)
            return false;

        foreach (var p in particles)
        {
            if (null != p)
                p.Stop();
        }

        return true;
    }

}

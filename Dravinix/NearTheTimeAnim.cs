/*
 * Plays the "Clock" UI sound and restarts an optional tween each time a "NearTheTime" float
 * message is sent through Messenger; the listener is registered in Awake and removed in OnDestroy.
 */
using UnityEngine;
using Dravinix;
using Messegers;

public class NearTheTimeAnim : MonoBehaviour
{
    public UITweener tween;

    private void Awake()
    {
        Messenger<float>.AddListener("NearTheTime", new Callback<float>(OnNearTheTime));
    }
    private void OnDestroy()
    {
        // Delegates built from the same instance method compare equal, so this new Callback
        // matches and removes the one added in Awake.
        Messenger<float>.RemoveListener("NearTheTime", new Callback<float>(OnNearTheTime));
    }
    private void OnNearTheTime(float time)
    {
        PlayClockClip();
        if (tween != null)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
    private void PlayClockClip()
    {
        UnitsAudioHelper.PlayeUIClip("Clock");
    }
}

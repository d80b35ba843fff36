/*
 * Plays a UI tween when a "PlaneInitAfterPlaneDestroy" message carries the plane index this
 * component watches. The listener is added in Awake and removed in OnDestroy.
 */
using EZData;
using Photon;
using UnityEngine;

public class PlaneDestroyIconTween : UnityEngine.MonoBehaviour
{
    [SerializeField]
    UISimplePlayTween playTween;
    /// <summary>
    /// Index compared with each broadcast; for example, with carePlaneIdx 1, a message carrying 0
    /// is ignored and one carrying 1 plays the tween.
    /// </summary>
    [SerializeField]
    int carePlaneIdx;
    
    void Awake()
    {
        Messenger<int>.AddListener("PlaneInitAfterPlaneDestroy", OnPlaneInitAfterPlaneDestroy);
    }

    void OnDestroy()
    {
        Messenger<int>.RemoveListener("PlaneInitAfterPlaneDestroy", OnPlaneInitAfterPlaneDestroy);
    }

    void OnPlaneInitAfterPlaneDestroy(int destroyPlaneIdx)
    {
        if (destroyPlaneIdx == carePlaneIdx)
        {
            PlayTween();
        }
    }

    /// <summary>
    /// Does nothing if no tween is assigned in the inspector.
    /// </summary>
    void PlayTween()
    {
        if (playTween != null)
        {
            playTween.Play();
        }
    }
}

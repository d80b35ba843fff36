/*
 * Plays a UI tween each time the "WarnEnergyNotEnough" message is broadcast. The listener is
 * registered in Awake and removed in OnDestroy, so the handler stops firing once the object is
 * gone.
 */
using EZData;
using Photon;
using UnityEngine;

public class OutEnergyIconTween : UnityEngine.MonoBehaviour
{
    [SerializeField]
    UISimplePlayTween playTween;

    void Awake()
    {
        Messenger.AddListener("WarnEnergyNotEnough", OnWarnEnergyNotEnough);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("WarnEnergyNotEnough", OnWarnEnergyNotEnough);
    }

    void Start()
    {
    }

    void OnWarnEnergyNotEnough()
    {
        PlayTween();
    }

    /// <summary>
    /// The tween field is optional; if none is assigned in the inspector, the warning is ignored.
    /// </summary>
    void PlayTween()
    {
        if (playTween != null)
        {
            playTween.Play();
        }
    }
}

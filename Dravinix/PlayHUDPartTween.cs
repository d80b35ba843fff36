/*
 * Zooms a HUD part in or out by playing every UITweener on its own GameObject, forward on
 * "HUDPartZoomIn" and backward on "HUDPartZoomOut". The listeners are added in Awake and removed
 * in OnDestroy, so destroyed objects stop reacting.
 */
using UnityEngine;

public class PlayHUDPartTween : MonoBehaviour
{
    void Awake()
    {
        AddListener();
    }

    void OnDestroy()
    {
        RemoveListener();
    }

    void AddListener()
    {
        Messenger.AddListener("HUDPartZoomIn", OnBringInEvent);
        Messenger.AddListener("HUDPartZoomOut", OnBringOutEvent);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("HUDPartZoomIn", OnBringInEvent);
        Messenger.RemoveListener("HUDPartZoomOut", OnBringOutEvent);
    }

    void OnBringInEvent()
    {
        // The tweeners are fetched on each event, not cached, so tweeners added or removed at
        // runtime are included.
        var tweens = GetComponents<UITweener>();
        if (tweens != null)
        {
            foreach (var item in tweens)
            {
                if (item != null)
                {
                    // Plays forward toward each tweener's end state; the zoom-out handler plays
                    // the same tweeners back toward their start state.
                    item.Play(true);
                }
            }
        }
    }

    void OnBringOutEvent()
    {
        var tweens = GetComponents<UITweener>();
        if (tweens != null)
        {
            foreach (var item in tweens)
            {
                if (item != null)
                {
                    item.Play(false);
                }
            }
        }
    }
}

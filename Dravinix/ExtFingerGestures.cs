/*
 * Each handler passes its gesture object unchanged to the matching static event and does nothing
 * when no one has subscribed. Because the events are static, subscribers hear gestures from every
 * instance of this component and stay attached until they remove themselves.
 */
using System;
using UnityEngine;

/// <summary>
/// Sits beside the FingerGestures recognizers and hands their gestures on as static events.
/// </summary>
public class ExtFingerGestures : MonoBehaviour
{
    public static event Action<TapGesture> OnTapEvt;
    public static event Action<TapGesture> OnDoubleTapEvt;
    public static event Action<PresentSwipeGesture> OnPresentSwipeEvt;
    public static event Action<DragGesture> OnDragEvt;

    void OnTap(TapGesture gesture)
    {
        if (OnTapEvt != null) OnTapEvt(gesture);
    }

    void OnDoubleTap(TapGesture gesture)
    {
        if (OnDoubleTapEvt != null) OnDoubleTapEvt(gesture);
    }

    void OnPresentSwipe(PresentSwipeGesture gesture)
    {
        if (OnPresentSwipeEvt != null) OnPresentSwipeEvt(gesture);
    }

    void OnDrag(DragGesture gesture)
    {
        if (OnDragEvt != null) OnDragEvt(gesture);
    }
}

using UnityEngine;

/// <summary>
/// Recognizes a swipe of the first finger and sends it as "OnPresentSwipe" with a
/// PresentSwipeGesture to the scripts beside it (ExtFingerGestures hands it on): where the finger
/// went down, how far and how fast it moved, and the swipe's direction.
/// </summary>
public class PresentSwipeRecognizer : MonoBehaviour
{
    public float MinDistance = 1f;
    public float MinVelocity = 2f;

    private PresentSwipeGesture gesture;
    private float startTime;

    void Update()
    {
        if (Input.touchCount == 0)
        {
            return;
        }
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            gesture = new PresentSwipeGesture { InitPosition = touch.position, PrePosition = touch.position, HoldOn = true };
            gesture.StartPosition = gesture.Position = touch.position;
            startTime = Time.time;
        }
        else if (gesture != null && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
        {
            gesture.PrePosition = gesture.Position;
            gesture.Position = touch.position;
            gesture.Move = touch.position - gesture.StartPosition;
            gesture.HoldOn = false;
            gesture.Velocity = gesture.Move.magnitude / Mathf.Max(Time.time - startTime, 0.001f);
            if (gesture.Move.magnitude >= MinDistance && gesture.Velocity >= MinVelocity)
            {
                gesture.Direction = FingerGestures.GetSwipeDirection(gesture.Move);
                gesture.SubHorizDirection = gesture.Move.x > 0 ? FingerGestures.SwipeDirection.Right
                    : gesture.Move.x < 0 ? FingerGestures.SwipeDirection.Left : FingerGestures.SwipeDirection.None;
                SendMessage("OnPresentSwipe", gesture, SendMessageOptions.DontRequireReceiver);
            }
            gesture = null;
        }
        else if (gesture != null)
        {
            gesture.PrePosition = gesture.Position;
            gesture.Position = touch.position;
        }
    }
}

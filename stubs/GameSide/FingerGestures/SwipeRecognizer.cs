// Stand-in for FingerGestures' SwipeRecognizer: turns a quick press-move-release of the first touch (or mouse) into a SwipeGesture, sent as "OnSwipe".
using UnityEngine;

public class SwipeRecognizer : MonoBehaviour
{
    public float MinDistance = 1f;
    public float MaxDistance;
    public float MinVelocity = 2f;

    bool mDown;
    Vector2 mStart, mLast;
    float mStartTime;

    void Update()
    {
        // Only the first touch or mouse button 0 counts, whereas FingerGestures' SwipeRecognizer
        // also has a required finger count and a direction tolerance.
        bool pressed = Input.touchCount > 0 || Input.GetMouseButton(0);
        Vector2 pos = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
        if (pressed && !mDown) { mStart = pos; mStartTime = Time.time; }
        else if (!pressed && mDown)
        {
            Vector2 move = mLast - mStart;
            float distance = move.magnitude, velocity = distance / Mathf.Max(Time.time - mStartTime, 0.001f);
            if (distance >= MinDistance && (MaxDistance <= 0 || distance <= MaxDistance) && velocity >= MinVelocity)
            {
                SwipeGesture g = new SwipeGesture { Position = mLast, StartPosition = mStart, InitPosition = mStart, Move = move, Velocity = velocity, Direction = FingerGestures.GetSwipeDirection(move),
                    SubHorizDirection = move.x > 0 ? FingerGestures.SwipeDirection.Right : move.x < 0 ? FingerGestures.SwipeDirection.Left : FingerGestures.SwipeDirection.None };
                SendMessage("OnSwipe", g, SendMessageOptions.DontRequireReceiver);
            }
        }
        mDown = pressed;
        if (pressed) mLast = pos;
    }
}

/*
 * Spins a focused plane around its y axis with horizontal finger drags while the close-up camera
 * is active. The plane keeps spinning with decaying speed after the finger lifts. The drag handler
 * sets the speed and rotates the plane directly, while Update applies inertia only when no drag is
 * in progress. SetFocusPlane must be given a target before anything rotates.
 */
using UnityEngine;

public class UIPlaneCloseUpCamera : MonoBehaviour
{
    GameObject focusPlane;
    public float speedFactor = 1;
    public float inertiaT = 0.3f;
    public float inertiaSpeed = 10;
    bool isDraging;

    float rotateSpeed;

    void OnEnable()
    {
        ExtFingerGestures.OnDragEvt += OnFingerDrag;
    }
    void OnDisable()
    {
        ExtFingerGestures.OnDragEvt -= OnFingerDrag;
    }

    void Update()
    {
        // Inertia stops once the speed drops to 0.1 or below. With the default inertiaT, the speed
        // moves 30% of the way to zero each frame, so 10 becomes 7 and then 4.9.
        if (!isDraging && Mathf.Abs(rotateSpeed) > 0.1f)
        {
            if (MonoSingleton<CameraCloseUp>.inst.IsCloseUp && focusPlane != null)
            {
                rotateSpeed = Mathf.Lerp(rotateSpeed, 0, inertiaT);
                focusPlane.transform.Rotate(0, rotateSpeed * Time.deltaTime * inertiaSpeed, 0);
            }
        }
    }

    public void SetFocusPlane(GameObject planeObj)
    {
        focusPlane = planeObj;
    }

    void OnFingerDrag(DragGesture gesture)
    {
        switch (gesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                FingerGestures_OnFingerDragBegin(0, gesture.Position, gesture.StartPosition);
                break;
            case ContinuousGesturePhase.Updated:
                FingerGestures_OnFingerDragMove(0, gesture.Position, gesture.DeltaMove);
                break;
            case ContinuousGesturePhase.Ended:
                FingerGestures_OnFingerDragEnd(0, gesture.Position);
                break;
        }
    }

    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        isDraging = true;
    }

    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if (MonoSingleton<CameraCloseUp>.inst.IsCloseUp && focusPlane != null)
        {
            // A drag across the full screen width turns the plane 360 degrees, scaled by
            // speedFactor; dragging right gives a negative angle.
            rotateSpeed = -delta.x / Screen.width * 360;
            rotateSpeed *= speedFactor;
            focusPlane.transform.Rotate(0, rotateSpeed, 0);
        }
    }

    void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        isDraging = false;
    }
}

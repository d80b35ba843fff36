// Stand-in for FingerGestures' point-cloud gesture types: a stroke template and the recognizer's stroke point.
using UnityEngine;

public class PointCloudGestureTemplate : ScriptableObject
{
}

public class PointCloudRegognizer : MonoBehaviour
{
    public struct Point
    {
        public int StrokeId;
        public Vector2 Position;
    }
}

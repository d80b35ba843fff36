using System;
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// Places the spectator camera each frame: WatchFightMgr works out the angle, the offset from
    /// the watched plane and the distance behind it, and this moves the camera there, short of
    /// any terrain in between.
    /// </summary>
    public class WatchFightCameraUtil : MonoBehaviour
    {
        public delegate float CalculateHandler(WatchFightMode mode, out Vector3 euler, out Vector3 vec, out float dis);

        public Transform planeTf;
        public Transform subPlaneTf;
        public Transform watchCameraTf;

        /// <summary>
        /// While set, the camera stays where it is.
        /// </summary>
        public bool ForcePause { get; set; }

        /// <summary>
        /// Shortens a vector from a point so that it ends at the first obstacle.
        /// </summary>
        public Func<Vector3, Vector3, Vector3> collideDetecHandler;

        private WatchFightMode mode;
        private Action<float, bool> recMovePreStatus;
        private CalculateHandler calculate;

        public void Init(Transform plane, Transform camera, WatchFightMode mode, Action<float, bool> recMovePreStatus, CalculateHandler calculate, Transform subPlane)
        {
            planeTf = plane;
            watchCameraTf = camera;
            subPlaneTf = subPlane;
            this.mode = mode;
            this.recMovePreStatus = recMovePreStatus;
            this.calculate = calculate;
            recMovePreStatus(0f, true);
        }

        /// <summary>
        /// Keeps the watched plane and turns to a new second target.
        /// </summary>
        public void InitSubTarget(Transform subPlane, WatchFightMode mode)
        {
            subPlaneTf = subPlane;
            this.mode = mode;
            if (recMovePreStatus != null)
                recMovePreStatus(0f, true);
        }

        public void RemovePlane()
        {
            planeTf = null;
        }

        public void RemoveSubPlane()
        {
            subPlaneTf = null;
        }

        private void LateUpdate()
        {
            if (ForcePause || calculate == null || watchCameraTf == null || planeTf == null)
                return;
            Vector3 euler, vec;
            float dis;
            calculate(mode, out euler, out vec, out dis);
            if (planeTf == null)
                return;
            var rotation = Quaternion.Euler(euler);
            Vector3 from = planeTf.position + vec;
            Vector3 back = rotation * Vector3.back * dis;
            if (collideDetecHandler != null)
                back = collideDetecHandler(from, back);
            watchCameraTf.rotation = rotation;
            watchCameraTf.position = from + back;
        }

        /// <summary>
        /// Each angle brought into -180..180.
        /// </summary>
        public static Vector3 NormalizeEuler(Vector3 euler)
        {
            return new Vector3(Mathf.DeltaAngle(0f, euler.x), Mathf.DeltaAngle(0f, euler.y), Mathf.DeltaAngle(0f, euler.z));
        }

        /// <summary>
        /// The angles that look along a direction.
        /// </summary>
        public static Vector3 Vec2Euler(Vector3 vec)
        {
            return NormalizeEuler(Quaternion.LookRotation(vec).eulerAngles);
        }

        /// <summary>
        /// The vector of the given length along the direction that the angles look.
        /// </summary>
        public static Vector3 Euler2Vec(Vector3 euler, float dis)
        {
            return Quaternion.Euler(euler) * Vector3.forward * dis;
        }

        /// <summary>
        /// Moves each end angle by whole turns so that it lies within half a turn of the start,
        /// so a lerp between them takes the short way round.
        /// </summary>
        public static void ShortestEuler(ref Vector3 start, ref Vector3 end)
        {
            end = start + new Vector3(Mathf.DeltaAngle(start.x, end.x), Mathf.DeltaAngle(start.y, end.y), Mathf.DeltaAngle(start.z, end.z));
        }
    }
}

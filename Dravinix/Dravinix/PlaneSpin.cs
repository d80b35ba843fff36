/*
 * Rotates this object each frame by rotationsPerSecond turns per second around its local axes.
 * Spinning pauses while it is pressed and resumes delayTime seconds after release. A double click
 * toggles PageMgr.UICam, and SetPlaneSpin doubles the resume delay on each call.
 */
using UnityEngine;

namespace Dravinix
{
    public class PlaneSpin : MonoBehaviour
    {
        public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);
        private Transform mTrans;
        public float delayTime = 2f;
        bool canSpin = true;

        public void SetPlaneSpin()
        {
            delayTime *= 2;
        }

        void Start()
        {
            mTrans = transform;
        }

        void Update()
        {
            if (!canSpin) return;

            ApplyDelta(Time.deltaTime);
        }

        public void ApplyDelta(float delta)
        {
            // Turns become degrees. For example, 0.1 turns per second on y with a 0.02 s frame
            // gives 0.02 × 360 × 0.1 = 0.72 degrees, applied in local space by right-multiplying.
            delta *= 360f;
            var deltaRot = Quaternion.Euler(rotationsPerSecond * delta);
            mTrans.rotation = mTrans.rotation * deltaRot;
        }

        void OnPress(bool isPressed)
        {
            if (!isPressed)
            {
                Invoke("Spin", delayTime);
            }
            else
            {
                canSpin = false;
                // With no method name this cancels every pending invoke on this behaviour,
                // including a Spin queued by an earlier release.
                CancelInvoke();
            }
        }

        void OnDoubleClick()
        {
            var c = PageMgr.UICam;
            c.enabled = !c.enabled;
        }

        void Spin()
        {
            canSpin = true;
        }
    }
}

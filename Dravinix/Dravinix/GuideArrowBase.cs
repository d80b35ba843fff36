/*
 * Animates a guide arrow back and forth. InitTweenPoint records the resting position as the target
 * and puts a tail point behind it. JumpToTarget then starts a loop that never ends on its own.
 * Call InitTweenPoint first, since both points are zero until then.
 */
using UnityEngine;


namespace Dravinix
{
    /// <summary>
    /// 通用引导箭头动画效果
    /// </summary>
    public class GuideArrowBase : MonoBehaviour
    {
        public enum Direction
        {
            down, up, left, right
        }

        public Direction direction;

        // 离目标点的偏移值
        public int offset = 30;

        /// <summary>
        /// UI面板坐标
        /// </summary>
        protected Vector3 targetPoint;
        protected Vector3 tailPoint;
        protected bool initPos;

        protected void InitTweenPoint()
        {
            initPos = true;

            targetPoint = transform.localPosition;
            tailPoint = targetPoint;
            // The tail sits against the pointing direction. With offset 30 and target (100, 50),
            // down gives a tail at (100, 80) and right gives (70, 50).
            switch (direction)
            {
                case Direction.down:
                    tailPoint.y += offset;
                    break;
                case Direction.up:
                    tailPoint.y -= offset;
                    break;
                case Direction.left:
                    tailPoint.x += offset;
                    break;
                case Direction.right:
                    tailPoint.x -= offset;
                    break;
                default:
                    break;
            }

        }

        protected void JumpToTail()
        {
            // The slow leg back to the tail runs at speed 60. When it finishes, iTween calls
            // JumpToTarget on this object, which later calls back here, so the loop runs until
            // iTween.Stop.
            iTween.MoveTo(gameObject, iTween.Hash(
                "position", tailPoint, "easetype", iTween.EaseType.linear,
                "islocal", true, "speed", 60, "oncompletetarget", gameObject, "oncomplete", "JumpToTarget"
                ));
        }

        protected void JumpToTarget()
        {
            // The leg onto the target runs at speed 120, twice the return speed.
            iTween.MoveTo(gameObject, iTween.Hash(
                "position", targetPoint, "islocal", true,
                "easetype", iTween.EaseType.linear, "speed", 120, "oncompletetarget", gameObject, "oncomplete", "JumpToTail"
            ));
        }
    }
}

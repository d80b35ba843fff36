/*
 * Shared bounce motion for guide arrows: InitTweenPoint fixes the target and tail points, then
 * JumpToTarget and JumpToTail call each other through iTween oncomplete callbacks until
 * iTween.Stop is called.
 */
using UnityEngine;
/// <summary>
/// 引导箭头
/// </summary>
public class GuideArrowBase : MonoBehaviour {

    public Direction direction;
    public int offset = 30;
    protected Vector3 targetPoint;
    protected Vector3 tailPoint;
    protected bool initPos;

    /// <summary>
    /// The current local position becomes the target, and the tail sits offset units behind it.
    /// Example: direction down, offset 30 and position (100, 50) give tail (100, 80).
    /// </summary>
    protected void InitTweenPoint()
    {
        initPos = true;
        targetPoint = transform.localPosition;
        tailPoint = targetPoint;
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
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "position", tailPoint,
            "easetype", iTween.EaseType.linear,
            "islocal", true,
            "speed", 60,
            "oncompletetarget", this.gameObject, "oncomplete", "JumpToTarget"
            ));
    }

    /// <summary>
    /// Runs at speed 120 toward the target and at 60 on the way back; the "oncomplete" strings must
    /// match these method names, or the loop ends.
    /// </summary>
    protected void JumpToTarget()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash(
                "position", targetPoint,
                "islocal", true,
                "easetype", iTween.EaseType.linear,
                "speed", 120,
                "oncompletetarget", this.gameObject, "oncomplete", "JumpToTail"
                ));
    }

    public enum Direction
    {
        down,
        up,
        left,
        right
    }
}

/*
 * Turns a turret's barrel toward a target point at a capped angular speed, and can also copy in
 * given local rotations for the barrel and muzzle. Awake creates a helper transform under the
 * turret's parent at the turret's pose, and AimAtTargetPos measures the direction to the target
 * from that helper. IsInView accepts every position, so AimAtTargetPos returns true for any
 * target.
 */
using UnityEngine;
using Dravinix;

public class VirtualBarrel : MonoBehaviour
{
    // 是否限制旋转炮塔视野
    private const bool LIMIT_VIEW = false;

    public Transform barrelTrans;//炮台
    public Transform muzzleTrans;//炮管

    //欧拉旋转范围
    public Vector2[] eulerX;
    public Vector2[] eulerY;
    public Vector2[] eulerZ;

    Transform trans;
    Transform parentTrans;
    /// <summary>
    /// Creates one extra scene object per instance, parented to the turret's parent, so it moves
    /// with the platform.
    /// </summary>
    Transform tempTrans;// 大炮平台的位置+旋转就是炮管和炮台旋转的参考系，这样大炮平台的旋转就能影响炮管、炮台了

    float rotateSpeed = 90f;

    void Awake()
    {
        trans = transform;
        parentTrans = trans.parent;

        GameObject tempObj = new GameObject("tempObj");
        tempTrans = tempObj.transform;
        tempTrans.parent = parentTrans;
        tempTrans.position = trans.position;
        tempTrans.rotation = trans.rotation;
    }

    /// <summary>
    /// Writes local rotations directly, with no speed limit; missing transforms are skipped.
    /// </summary>
    public void SyncRotation(Quaternion barrelRotaton, Quaternion muzzleRotaton)
    {
        if (barrelTrans != null)
        {
            barrelTrans.localRotation = barrelRotaton;
        }

        if (muzzleTrans != null)
        {
            muzzleTrans.localRotation = muzzleRotaton;
        }
    }

    public bool IsInView(Vector3 targetPos)
    {
        return true;
    }

    /// <summary>
    /// Requires barrelTrans to be assigned. Each call turns the barrel at most rotateSpeed times
    /// deltaTime degrees, so at 60 fps that is 1.5 degrees a frame; a target exactly at the
    /// helper's position leaves the barrel unchanged but still returns true.
    /// </summary>
    public bool AimAtTargetPos(Vector3 targetPos)
    {
        bool isInView = false;
        if (IsInView(targetPos))
        {
            Vector3 eulerDir = targetPos - tempTrans.position;
            //判断目标点，与炮塔旋转点是否重合
            if (eulerDir != Vector3.zero)
            {
                var targetRot = Quaternion.LookRotation(targetPos - barrelTrans.position, Vector3.up);

                var newBarrelRot = Quaternion.RotateTowards(
                    barrelTrans.rotation,
                    targetRot,
                    Time.deltaTime * rotateSpeed
                );

                barrelTrans.rotation = newBarrelRot;
            }
            isInView = true;
        }
        else
        {
            isInView = false;
        }
        return isInView;
    }
}

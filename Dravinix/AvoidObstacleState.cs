/*
 * Holds three avoidance states, each reporting true from execute while it is steering the plane.
 * The obstacle state raycasts every 0.15 seconds and climbs or dives away from hits, then stays
 * active for 6 more seconds. The range state turns the plane back toward a fixed center point for
 * 6 seconds when it gets too high or too far out. The height state pitches straight up for 2
 * seconds when it flies below 500 units. When an avoidance run ends, each state hands control back
 * through AIMoveStateBeta.SwitchState.
 */
using UnityEngine;
using Dravinix;

public class AvoidObstacleState : State
{
    const float rotateSpeed = 45f;
    const float raycastDistance = 500f;

    const float detectObstacleIntervalTime = 0.15f;
    float lastDetectTime = 0f;

    bool isFindObstacle = false;
    bool isAvoiding = false;
    bool sustainAfterAvoiding = false;
    float sustainAfterAvoidingTo = 0f;

    Vector3 targetDir = Vector3.zero;
    Quaternion targetRot = Quaternion.identity;

    /// <summary>
    /// The bit mask covers terrain, fight units and water, so raycasts ignore every other layer.
    /// </summary>
    int avoidLayer =
        1 << LayerMgr.Layer_Terrain |
        1 << LayerMgr.Layer_FightUnit |
        1 << LayerMgr.Layer_Water;

    public void AIEnter(AIEntity entity)
    {
        isAvoiding = false;
    }

    public bool AIExcute(AIEntity entity)
    {
        // Detection is throttled to one pass every 0.15 seconds, and the last result is reused in
        // between.
        if (lastDetectTime + detectObstacleIntervalTime < Time.time)
        {
            lastDetectTime = Time.time;
            Vector3 data = Vector3.zero;
            // A direction other than the plane's forward means something was hit.
            if (IsInAvoidTerrianCondition(entity, ref data))
            {
                isFindObstacle = true;
                targetDir = data;
            }
            else
            {
                isFindObstacle = false;
            }
        }
        if (isFindObstacle)
        {
            DoAvoidTerrian(entity);
            isAvoiding = true;
            return true;
        }
        else
        {
            // Leaving avoidance starts a 6-second hold that keeps reporting true before movement
            // is handed back.
            if (isAvoiding)
            {
                isAvoiding = false;
                sustainAfterAvoiding = true;
                sustainAfterAvoidingTo = Time.time + 6f;
            }

            if (sustainAfterAvoiding)
            {
                if (Time.time > sustainAfterAvoidingTo)
                {
                    sustainAfterAvoiding = false;
                    // The hold ends with an explicit switch back to movement.
                    AIMoveStateBeta.SwitchState(entity);
                }
                return true;
            }
        }

        return false;
    }

    public void AIExit(AIEntity entity) { }

    private bool IsInAvoidTerrianCondition(AIEntity srcEntity, ref Vector3 dir)
    {
        Transform srcTrans = srcEntity.AITrans;
        Vector3 useDir = srcTrans.forward;
        dir = GetAvoidDir(srcEntity);
        // An exact comparison works here because GetAvoidDir returns either the unchanged forward
        // vector or a world up or down vector.
        if (dir != useDir)
        {
            return true;
        }
        return false;
    }

    private void DoAvoidTerrian(AIEntity entity)
    {
        // The plane turns toward the avoid direction at 45 degrees per second.
        targetRot = Quaternion.LookRotation(targetDir, Vector3.up);
        AIUtilities.setRotateDirection_new2(
            entity,
            targetRot,
            rotateSpeed);
    }

    private Vector3 GetAvoidDir(AIEntity srcEntity)
    {
        Transform srcTrans = srcEntity.AITrans;
        RaycastHit hit;
        Vector3 useDir = srcTrans.forward;

        float SphereRayMin = -10f;
        float SphereRayMax = 10f;

        Vector3 ForwardPos = srcTrans.position;
        Vector3 ForwardDir = srcTrans.forward;

        // The rays start 10 units to either side, so two parallel forward rays cover the wingspan.
        if (Physics.Raycast(ForwardPos + srcTrans.right * SphereRayMin, ForwardDir, out hit, raycastDistance, avoidLayer))
        {
            return Vector3.up;
        }
        if (Physics.Raycast(ForwardPos + srcTrans.right * SphereRayMax, ForwardDir, out hit, raycastDistance, avoidLayer))
        {
            return Vector3.up;
        }
        // A hit above sends the plane down, and every other hit sends it up.
        if (Physics.Raycast(ForwardPos + srcTrans.up * SphereRayMax, srcTrans.up, out hit, raycastDistance, avoidLayer))
        {
            return Vector3.down;
        }
        if (Physics.Raycast(ForwardPos + srcTrans.right * SphereRayMin, -srcTrans.right, out hit, raycastDistance, avoidLayer))
        {
            return Vector3.up;
        }
        if (Physics.Raycast(ForwardPos + srcTrans.right * SphereRayMax, srcTrans.right, out hit, raycastDistance, avoidLayer))
        {
            return Vector3.up;
        }
        if (Physics.Raycast(ForwardPos + srcTrans.up * SphereRayMin, -srcTrans.up, out hit, raycastDistance, avoidLayer))
        {
            return Vector3.up;
        }

        // Returning forward unchanged means no obstacle was found within 500 units.
        return useDir;
    }
}

public class AvoidOutRangeState : State
{
    static float rotateSpeed = 40f;
    static Vector3 centerPoint = new Vector3(0, 1500, 0);

    static float aiAvoidOutRangeSustain = 6;
    static float aiLimitY = 3000;
    static float aiLimitRangeXZ = 8000;

    float avoidStartTime = 0;
    float duration = 0;
    bool isAvoiding = false;

    float limitY = 0;
    float limitRangeXZ = 0;

    Quaternion targetRotation = Quaternion.identity;

    public void AIEnter(AIEntity entity)
    {
        duration = aiAvoidOutRangeSustain;
        limitY = aiLimitY;
        // The XZ limit is kept squared: 8000 squared is 64,000,000, so a plane at x 6000, z 6000
        // gives 72,000,000 and counts as out of range.
        limitRangeXZ = aiLimitRangeXZ * aiLimitRangeXZ;

        isAvoiding = false;
    }

    public bool AIExcute(AIEntity entity)
    {
        // Aerobatic manoeuvres are never interrupted by range avoidance.
        if (entity.isInAerobatic)
        {
            return false;
        }

        // While the 6-second window is open, the plane keeps turning toward the center without
        // checking the limits again.
        if (avoidStartTime + duration > Time.time)
        {
            DoAvoidOutRangeXZ(entity);
            isAvoiding = true;
            return true;
        }
        else
        {
            // The value -1 marks that no window is running, so the next out-of-range check can
            // open a new one.
            avoidStartTime = -1;
        }

        Transform trans = entity.AITrans;

        bool avoid = false;
        // Height is checked first, and the horizontal range only when the plane is below 3000.
        if (trans.position.y > limitY)
        {
            avoid = true;
        }
        else if (new Vector2(trans.position.x - centerPoint.x, trans.position.z - centerPoint.z).sqrMagnitude > limitRangeXZ)
        {
            avoid = true;
        }

        if (avoid && avoidStartTime < 0)
        {
            avoidStartTime = Time.time;
            // The heading toward the center is fixed when the window opens and is not updated
            // during the turn.
            targetRotation = Quaternion.LookRotation(centerPoint - trans.position, Vector3.up);
        }

        if (!avoid && isAvoiding)
        {
            isAvoiding = false;
            AIMoveStateBeta.SwitchState(entity);
        }

        // The first out-of-range tick only records the window; turning starts on the next tick.
        return avoid;
    }

    public void AIExit(AIEntity entity) { }

    private void DoAvoidOutRangeXZ(AIEntity entity)
    {
        AIUtilities.setRotateDirection_new2(
            entity, targetRotation, rotateSpeed);
    }
}

public class AvoidTerrianByHeightState : State
{
    static float awareHeight = 500;
    static float aiAvoidTerrainHeightStateSustain = 2;

    float avoidStartTime = 0;
    bool isAvoiding = false;
    float duration;

    Quaternion targetRot = Quaternion.identity;

    public void AIEnter(AIEntity entity)
    {
        duration = aiAvoidTerrainHeightStateSustain;
        isAvoiding = false;
    }

    public bool AIExcute(AIEntity entity)
    {
        if (avoidStartTime + duration > Time.time)
        {
            DoAvoidOutRangeXZ(entity);
            isAvoiding = true;
            return true;
        }
        else
        {
            avoidStartTime = -1;
        }

        Transform trans = entity.AITrans;
        // Below 500 units a 2-second window opens, and it is not reopened while one is running.
        if (trans.position.y < awareHeight)
        {
            if (avoidStartTime < 0)
            {
                avoidStartTime = Time.time;
                // An X Euler angle of -90 points the nose straight up in Unity while keeping yaw
                // and roll.
                targetRot = Quaternion.Euler(-90, trans.eulerAngles.y, trans.eulerAngles.z);
            }
            return true;
        }

        if (isAvoiding)
        {
            AIMoveStateBeta.SwitchState(entity);
            isAvoiding = false;
        }

        return false;
    }
    public void AIExit(AIEntity entity) { }

    private void DoAvoidOutRangeXZ(AIEntity entity)
    {
        // The turn rate comes from the entity's search rotate speed rather than a constant.
        AIUtilities.setRotateDirection_new2(entity, targetRot, entity.searchRotateSpeed);
    }
}

/*
 * Handles a state in which the entity faces a point offset from the target. On entry it draws a
 * random signal and starts rotation through EnemyAIUtil. Each tick it checks
 * OutRunAwayFaceCondition and hands over to ToSafeDistanceState once that holds;
 * getRunAwayFaceDirection turns the stored signal into a facing.
 */
using UnityEngine;

public class RunAwayPlayerFaceState : State
{
    private static RunAwayPlayerFaceState single;
    private RunAwayPlayerFaceState()
    {

    }

    //获得单例
    public static RunAwayPlayerFaceState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFaceState();
        }
        return single;
    }
    
    public void AIEnter(AIEntity entity)
    {
        // The signal drawn here is what getRunAwayFaceDirection scales into an offset, and AIExit
        // zeroes it again.
        entity.lastRandomSignal = EnemyAIUtil.getRandomVectorSignal();
        EnemyAIUtil.startRotateDirection_new(ref entity);
        entity.lastRotateTime = Time.time;
        EnemyAIUtil.debugInfo("enter RunAwayPlayerFaceState");
    }
    
    public bool AIExcute(ref AIEntity entity)
    {
        
        if (EnemyAIUtil.OutRunAwayFaceCondition(ref entity))
        {
            //状态切换
            entity.sm.ChangeState(ToSafeDistanceState.Instance());
            return false;
        }
        
        RotateTowardRunAwayFace(ref entity);
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFaceState");
        return true;
        
    }
    
    //退出此状态时触发
    public void AIExit(AIEntity entity)
    {
        entity.lastRandomSignal = Vector3.zero;
    }

    //获取左上右上，面对敌机位置
    public Vector3 getRunAwayFaceDirection(ref AIEntity srcEntity)
    {
        Transform SelfTransform = srcEntity.AIObj.transform;
        
        Transform targetTransform = srcEntity.targetTransform;
        
        if (targetTransform == null)
        {
            return Vector3.zero;
        }
        // The signal's x and y, scaled per axis by runAwayFaceRelativePositionScale, form an
        // offset in the target's local space with zero depth, which TransformPoint turns into a
        // world position; e.g. signal (1, -1) with scale (50, 20) gives a point 50 units along the
        // target's local x and 20 down its local y.
        Vector3 relativePos = targetTransform.TransformPoint(srcEntity.lastRandomSignal.x * srcEntity.runAwayFaceRelativePositionScale.x, srcEntity.lastRandomSignal.y * srcEntity.runAwayFaceRelativePositionScale.y, 0);
 
        Vector3 dir = relativePos - SelfTransform.position;
        
        // LookRotation uses world up, so the facing has no roll and only yaw and pitch vary.
        Quaternion faceTo = Quaternion.LookRotation(dir, Vector3.up);  //偏航调整欧拉角度
        
        return faceTo.eulerAngles;
    }
    
    //向左横滚或向右横滚
    public void RotateTowardRunAwayFace(ref AIEntity entity)
    {
        
    }
}

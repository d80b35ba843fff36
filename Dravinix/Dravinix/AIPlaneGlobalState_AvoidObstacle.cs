/* AIPLaneGlobalstates: (全局适用状态)
 *  1. 回归 (重要灵活度)
 *  2.避开边界 (必须执行优先级)
 *  3.地形规避 （重要灵活度)
 *  4.避开障碍 
 *  5.避开高度
 *  另外：所有全局状态都有该标识符 GlobalState_
 */

using UnityEngine;

namespace Dravinix
{
    /*飞机状态：避开障碍 //绕开障碍物*/
    public class AIPlaneGlobalState_AvoidObstacle : IAIPlaneState
    {
        /// <summary>
        /// Turn rate passed to AIUtilities.RotateTowardRotation while climbing away.
        /// </summary>
        private const float rotateSpeed = 45f;                     //飞机的转向速度

        /// <summary>
        /// Assigned in Enter; Excute reads it, so Enter must run first.
        /// </summary>
        private AIPlaneEntity entity;

        /// <summary>
        /// Starts at 0, so the first ray scan happens on the first Excute after Time.time passes
        /// 0.5 s.
        /// </summary>
        private float lastDetectTime;                               //任务最近一次检测时间
        private const float raycastDistance = 500f;                 //射线检测距离
        private const float detectObstacleIntervalTime = .5f;     //射线检测时间间隔 

        //避开障碍要做的任务只有上升一个动作而已，相比避开地形，避开障碍的任务简直简单到了极点
        private Vector3 targetDir;
        private Quaternion targetRot;

        /// <summary>
        /// Result of the latest scan. It stays in force between scans, so steering can continue for
        /// up to 0.5 s after the rays clear.
        /// </summary>
        private bool isFindObstacle;
        private bool isAvoiding;                                    //是否处于撞到障碍进行避障的主体状态中(也判定了是否可以执行该操作)
        private bool sustainAfterAvoiding;                          //持续决绝障碍（一段时间内会继续）
        private float sustainAfterAvoidingTo;                       //障碍持续时间 （为避免一次性的操作，避免了不停的退出状态堆栈）         

        private int avoidLayer;                                     //避障检测的层

        public AIPlaneGlobalState_AvoidObstacle()
        {
            targetDir = Vector3.zero;
            targetRot = Quaternion.identity;

            // Bitmask of the terrain and water layers; the rays ignore every other collider.
            avoidLayer = (1 << LayerMgr.Layer_Terrain | 1 << LayerMgr.Layer_Water);
        }

        public AIPlaneStateType StateType
        {
            get
            {
                return AIPlaneStateType.AvoidObstacle;
            }
        }


        public void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;

            // Only isAvoiding is reset here; isFindObstacle, the sustain flag and lastDetectTime
            // carry over from an earlier visit.
            isAvoiding = false;
        }

        public bool Excute()
        {
            // Near the recapture flag, the state gives up the tick without steering.
            if (AIUtilities.IsCloseToRecaptureFlag(entity))
            {
                return false;
            }

            //lastDectet> 500ms  →更新刷新  【重要】
            if (lastDetectTime + detectObstacleIntervalTime < Time.time)
            {
                lastDetectTime = Time.time;

                Vector3 safeDir = Vector3.zero;

                // A scan counts as an obstacle whenever GetAvoidDir returns something other than
                // the current forward vector, which means Vector3.up.
                if (IsInAvoidTerrianCondition(entity, ref safeDir))
                {
                    isFindObstacle = true;
                    targetDir = safeDir;
                }
                else
                {
                    isFindObstacle = false;
                }
            }

            //发现障碍 → 持续避开障碍动作
            if (isFindObstacle)
            {
                // Steering runs on every tick while the flag holds, not only on scan ticks.
                DoAvoidTerrian();
                isAvoiding = true;
                return true;
            }

            //不同情况不同处理
            if (isAvoiding)
            {
                // The first tick after the obstacle clears starts a 6 s hold: this tick and later
                // ones return true without steering, and ReselectState runs once the hold expires.
                // A scan that finds an obstacle during the hold resumes steering, and clearing it
                // again restarts the 6 s.
                isAvoiding = false;
                sustainAfterAvoiding = true;
                sustainAfterAvoidingTo = Time.time + 6;                     //判断脱离障碍要延时6s
                              
            }

            if (sustainAfterAvoiding)
            {
                if (Time.time > sustainAfterAvoidingTo)
                {
                    sustainAfterAvoiding = false;
                    entity.MajorStateMachine.ReselectState();               //重新转入Global，及判断状态，重选状态            
                }

                return true;
            }

            return false;
        }

        public void Exit()
        {
          
        }

        public int Substep
        {
            get { return 0; }
        }

        private bool IsInAvoidTerrianCondition(AIPlaneEntity srcEntity, ref Vector3 dir)
        {
            //技术上分析：通过AI飞机的前方，右方，左方的射线检测，矢量方向，得到安全避开的方向
            Transform trans = srcEntity.AITrans;
            Vector3 curDir = trans.forward;

            dir = GetAvoidDir(srcEntity);

            // A plain vector comparison is enough, because GetAvoidDir returns either forward
            // unchanged or Vector3.up.
            if (dir != curDir)
            {
                return true;
            }

            return false;
        }

        private void DoAvoidTerrian()
        {
            // targetDir only ever receives Vector3.up, so this turns the plane to point straight
            // up.
            targetRot = Quaternion.LookRotation(targetDir, Vector3.up);

            AIUtilities.RotateTowardRotation(entity, targetRot, rotateSpeed);
        }

        //只做射线检测 return 
        private Vector3 GetAvoidDir(AIPlaneEntity srcEntity)
        {
            //获得障碍物的矢量信息和飞机的位置
            Transform trans = srcEntity.AITrans;
            Vector3 curDir = trans.forward;//战机自身的fwd

            RaycastHit hitInfo;

            // Six rays of up to 500 units each: two forward from points 10 units left and right,
            // one upward from 10 units above, one leftward and one rightward from the side points,
            // and one downward from 10 units below. The first hit returns Vector3.up and skips the
            // rest.
            Vector3 me = trans.position;//战机所处的位置

            //射线检测（从左右上下偏移10的位置，对周边进行检测）
            if (Physics.Raycast(me + trans.right * (-10), trans.forward, out hitInfo, raycastDistance, avoidLayer))
            {
                return Vector3.up;
            }
            if (Physics.Raycast(me + trans.right * 10, trans.forward, out hitInfo, raycastDistance, avoidLayer))
            {
                return Vector3.up;
            }
            if (Physics.Raycast(me + trans.up * 10, trans.up, out hitInfo, raycastDistance, avoidLayer))
            {
                return Vector3.up;
            }
            if (Physics.Raycast(me + trans.right * (-10), -trans.right, out hitInfo, raycastDistance, avoidLayer))
            {
                return Vector3.up;
            }
            if (Physics.Raycast(me + trans.right * 10, trans.right, out hitInfo, raycastDistance, avoidLayer))
            {
                return Vector3.up;
            }
            if (Physics.Raycast(me + trans.up * (-10), -trans.up, out hitInfo, raycastDistance, avoidLayer))
            {
                return Vector3.up;
            }

            //不符合条件，返回初始的方向
            return curDir;

        }
    }
}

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
    /*飞机状态：避开边界（必须优先）*/
    public class AIPlaneGlobalState_AvoidOutRange : IAIPlaneState
    {
        //包含：环境中心点，避开边界的持续时间，避开边界的最大y值，XZ平面范围值
        private const float rotateSpeed = 40f;

        /// <summary>
        /// The turn-back target and limits; these statics are shared by all instances and copied
        /// into each instance's fields in Enter.
        /// </summary>
        private static Vector3 centerPoint = new Vector3(0, 1500, 0);
        private static float aiAvoidOutRangeSustain = 6f;
        private static float aiLimitY = 4000f;
        private static float aiLimitRangeXZ = 8000f;

        /// <summary>
        /// Set by Enter, so Excute needs Enter to have run first.
        /// </summary>
        private AIPlaneEntity entity;

        /// <summary>
        /// The direction from the plane to the centre when an avoidance starts; it is not updated
        /// while the plane turns.
        /// </summary>
        private Quaternion targetRotation;
        private float avoidStartTime;                                   //开始避开边界的时间
        private float duration;                                         //避开边界的持续时间(6.0s)          
        private bool isAvoiding;                                        //是否处于避开边界中
        private float limitY;                                           //最大高度Y
        private float limitRangeXZ;                                     //XZ平面的范围值

        public AIPlaneGlobalState_AvoidOutRange()
        {
            targetRotation = Quaternion.identity;
        }

        public AIPlaneStateType StateType
        {
            get
            {
                return AIPlaneStateType.AvoidOutRange;
            }
        }

        public void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;

            duration = aiAvoidOutRangeSustain;              //赋值6s
            limitY = aiLimitY;                              //赋值最大值4000米
            // Stored as the plain range (8000), matching the per-axis coordinate check.
            limitRangeXZ = aiLimitRangeXZ;                  //范围值
            isAvoiding = false;                             //判定该状态未进行事件到达 
        }

        public bool Excute()
        {
            // Returning false hands the step to the next global state.
            if (entity.IsInAerobatic)                  //特技飞行中不执行
            {
                return false;
            }

            if (AIUtilities.IsRecaptureFlag(entity))   //处于夺旗点时不执行
            {
                return false;
            }

            //执行部分：进行避开操作时执行的方法
            if (avoidStartTime + duration > Time.time)
            {
                // During the window the plane only turns. Returning true keeps later global states
                // and the current state from running.
                Rotate();
                isAvoiding = true;
                return true;
            }

            //lapsed时间设置
            avoidStartTime = -1;

            // Reached once the window has ended. avoidStartTime is now -1, so a plane still
            // outside starts a new window below.
            Transform trans = entity.AITrans;//飞机的trans属性
            bool direction = false;

            Vector3 pos = trans.position;//取得飞机的位置信息

            // Only the top is limited, and x and z are checked per axis. So (8200, 1000, 0) is
            // outside by x, while (7000, 1000, 7000) is inside even though its XZ distance is
            // about 9900.
            if (pos.y > limitY)
            {
                direction = true;
            }
            else
            if (Mathf.Abs(trans.position.x) > limitRangeXZ)
            {
                direction = true;
            }
            else
            if (Mathf.Abs(trans.position.z) > limitRangeXZ)
            {
                direction = true;
            }

            // avoidStartTime is always -1 at this point, so any out-of-range position opens a
            // window.
            if (direction && avoidStartTime<0)
            {
                avoidStartTime = Time.time;//执行操作时间

                //朝向中心点调头
                targetRotation = Quaternion.LookRotation(centerPoint - trans.position, Vector3.up);//战机的坐标指向中心点的方向 
            }


            //条件判断，当离开这个范围后，并且回归了之后（状态为真true也就是还在运动行为中），回归默认状态
            //回归行为，重新判定状态（方向回归逻辑等）
            if (!direction && isAvoiding)
            {
                // Once the plane is back inside, the major machine picks a fresh state rather than
                // resuming the one that was interrupted.
                isAvoiding = false;
                entity.MajorStateMachine.ReselectState();
            }

            // True while outside the limits, so this state keeps the step until the plane is back
            // inside.
            return direction;
        }


        public void Exit()
        {
        }

        public int Substep
        {
            get { return 0; }
        }

        private void Rotate()
        {
            // Turns toward targetRotation at rotateSpeed through AIUtilities.
            AIUtilities.RotateTowardRotation(entity, targetRotation, rotateSpeed);
        }
    }
}

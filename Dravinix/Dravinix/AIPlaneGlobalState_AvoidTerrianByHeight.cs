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
    /*飞机状态：避开地形 //撞山墙风险*/
    public class AIPlaneGlobalState_AvoidTerrianByHeight : IAIPlaneState
    {
        /// <summary>
        /// World Y below which the plane pitches up; the test uses absolute height, not height
        /// above the ground.
        /// </summary>
        private static float awareHeight = 500f;
        /// <summary>
        /// Length in seconds of each pitch-up window, copied into duration by Enter.
        /// </summary>
        private static float aiAvoidTerrainHeightStateSustain = 2f;

        private AIPlaneEntity entity;

        /// <summary>
        /// Starts at 0, so any Excute after 2 s of game time finds no window running.
        /// </summary>
        private float avoidStartTime;                   //避障开始时间
        private Quaternion targetRot;

        private bool isAvoiding;
        private float duration;                         //避障时间设置（2.0秒）

        public AIPlaneGlobalState_AvoidTerrianByHeight()
        {
            targetRot = Quaternion.identity;
        }

        public AIPlaneStateType StateType
        {
            get
            {
                return AIPlaneStateType.AvoidTerrianByHeight;
            }
        }

        public void Enter(AIPlaneEntity entity)
        {
            //变量状态进入时：1.获取战机实体  2.设置持续时间 3.重置避障状态
            this.entity = entity;

            duration = aiAvoidTerrainHeightStateSustain;//设置默认持续状态
            isAvoiding = false;
        }

        public bool Excute()
        {
            //1.靠近夺旗点时不再执行动作
            if (AIUtilities.IsCloseToRecaptureFlag(entity))
            {
                return false;
            }

            //2.持续执行事件条件
            if (avoidStartTime + duration > Time.time)
            {
                // While the 2 s window runs, the plane keeps turning toward targetRot and this
                // state keeps control, even once it climbs above 500.
                Rotate();
                isAvoiding = true;
                return true;
            }

            // Clearing the start time means the branch below always opens a fresh window while the
            // plane is still low, so a plane that stays under 500 gets back-to-back 2 s windows.
            avoidStartTime = -1;

            Transform trans = entity.AITrans;

            //3.低于警戒高度时抬头
            if (trans.position.y < awareHeight)//撞山事件条件判定
            {
                if (avoidStartTime < 0)
                {
                    avoidStartTime = Time.time;

                    Vector3 euler = trans.eulerAngles;//转动的方向值

                    // An X angle of -90 points the nose straight up in Unity's Euler convention;
                    // yaw and roll are kept.
                    targetRot = Quaternion.Euler(-90, euler.y, euler.z);//机头朝上
                }

                return true;
            }
            else
            {
                // ReselectState runs once, on the first tick above 500 after a window that
                // actually rotated the plane.
                if (isAvoiding)
                {
                    entity.MajorStateMachine.ReselectState();//重新转状态
                    isAvoiding = false;
                }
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

        private void Rotate()
        {
            AIUtilities.RotateTowardRotation(entity, targetRot,entity.RotateSpeed);
        }
    }
}

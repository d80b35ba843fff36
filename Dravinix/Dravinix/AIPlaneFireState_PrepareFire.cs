/*
 * Decides, at most five times a second, whether a plane that can see its target should switch its
 * fire sub-state machine to missile or cannon firing. On ticks where it does not switch, it checks
 * every 2 s whether a missile aimed at this plane is close behind, and rolls against
 * releaseDecoyProb to enter the decoy state. Enter must run first, because it stores the entity
 * that every other member reads. All timing compares Time.time with per-instance timestamps, and
 * Excute always returns false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Dravinix
{
    /*飞机的状态：准备开火*/
    public class AIPlaneFireState_PrepareFire : IAIPlaneState
    {
        private AIPlaneEntity entity;
        private float lastCheckTime;                               //最近一次检查的时间

        /// <summary>
        /// Both missile and cannon timestamps start at 0, so the first missile needs Time.time to
        /// exceed FireMissileInterval; Enter does not reset them, so cooldowns carry across
        /// re-entries of the same instance.
        /// </summary>
        private float lastEnterFireCannonStateTime;                //上一次进入开火状态的时间
        private float lastEnterFireMissileStateTime;               //上一次进入开火导弹状态的时间
        /// <summary>
        /// 1400 squared is 1,960,000, compared with SqrDistanceToTarget so no square root is
        /// needed.
        /// </summary>
        private static float enterCannonStateDistance = Mathf.Pow(1400f, 2);  //进入机炮状态的距离(平方)    

        private float nextCheckFireDecoyTime;                              //下一次检查CheckFireDecoy的时间        

        private static float CheckFireDecoyInterval = 2f;                  //检查CheckFireDecoy的间隔时间
        /// <summary>
        /// 800 squared is 640,000; a missile must be inside this and behind the plane to count.
        /// </summary>
        private static float PerceiveMissileSqrDis = 800*800;              //PerceiveMissile感知导弹的距离
        /// <summary>
        /// After the decoy state is entered, the next check is pushed 5 s out instead of the usual
        /// 2 s.
        /// </summary>
        private static float DetectFireDecoyFreeze = 5f;                   //DetectFireDecoy的冷却时间

        private static float FireCannonAngleThreshold = 15f;               //开火时的机头朝向角度条件(不接收范围内变化,定死)

        //-------------------------------------IAIPlaneState----------------------------------------//
        public AIPlaneStateType StateType
        {
            get { return AIPlaneStateType.Fire_PrepareFire; }
        }

        public void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;
            // Delays the first target scan until 0.2 s after entry.
            lastCheckTime = Time.time;  
        }

        public bool Excute()
        {
            // Throttles the missile and cannon decisions to one pass per 0.2 s; ticks that fall
            // through still reach the decoy check.
            if (Time.time - lastCheckTime > 0.2f)
            {
                lastCheckTime = Time.time;

                if (CanSeeTarget())
                {                    
                    // Missiles come first: when both cooldowns have expired, the missile state is
                    // entered and the cannon test is skipped for this tick.
                    if (Time.time - lastEnterFireMissileStateTime > entity.FireMissileInterval)
                    {
                        //执行时间间隔 > 冷却时间 则可开火射击导弹 
                        lastEnterFireMissileStateTime = Time.time;
                        entity.MajorStateMachine.FireStateMachine.EnterState(entity.InstanceState<AIPlaneFireState_FireMissile>());
                        // Returning here also skips CheckFireDecoy for this tick.
                        return false;
                    }

                    if (Time.time - lastEnterFireCannonStateTime > entity.FireCannonInterval)
                    {
                        //执行时间间隔 > 炮弹冷却时间 且距离和机头角度满足条件则进入机炮状态
                        var sqrDist = entity.SqrDistanceToTarget();

                        if (sqrDist < enterCannonStateDistance)
                        {
                            // The cannon timestamp is refreshed as soon as the target is within
                            // 1400 units and before the nose angle is tested, so a failed angle
                            // test still costs a full FireCannonInterval.
                            lastEnterFireCannonStateTime = Time.time;

                            Vector3 targetDir = entity.AttackTarget.position - entity.AITrans.position;

                            float angle = Vector3.Angle(entity.AITrans.forward, targetDir);

                            if (angle < FireCannonAngleThreshold)
                            {
                                entity.MajorStateMachine.FireStateMachine.EnterState(entity.InstanceState<AIPlaneFireState_FireCannon>());
                            }

                            // An in-range target ends the tick without a decoy check, whether or
                            // not the cannon state was entered.
                            return false;
                        }                      
                    }
                }
            }
            
            CheckFireDecoy();
            return false;
        }

        public void Exit()
        {

        }
        //------------------------------------解耦分割线-------------------------------------------//
        private bool CanSeeTarget()
        {
            if (!entity.HasTarget)
            {
                return false;
            }

            Vector3 targetDir = entity.AttackTarget.position - entity.AITrans.position;

            // The visibility cone widens with distance: at 500 units sqrMagnitude*1e-6 is 0.25, a
            // quarter of CanSeeAngle; at 1000 units the factor is 1; from about 1414 units it caps
            // at 2. The result never exceeds 80% of the missile's MaxRotateAngle.
            float detectAngle = (float)entity.PlaneAction.MissilePropertyToAir.MaxRotateAngle;

            //执行计算范围 = 可察觉角度 * 目标距离放大倍数(最大2倍)，且不超过导弹最大转角的0.8倍
            var angle = Mathf.Min(entity.CanSeeAngle * Mathf.Min(targetDir.sqrMagnitude * 1e-6f, 2f), detectAngle * 0.8f);

            //若向量距离 < 可察觉距离 AND 机头朝向目标向量夹角< 执行计算范围 则可见目标
            if (targetDir.sqrMagnitude <= entity.SqrLockDistance && Vector3.Angle(entity.AITrans.forward, targetDir) <= angle)
            {
                return true;
            }

            return false;
        }

        private void CheckFireDecoy()
        {
            if (Time.time < nextCheckFireDecoyTime)
            {
                return;
            }

            // The interval restarts before scanning, so checks run every 2 s even when no missile
            // is found.
            nextCheckFireDecoyTime = Time.time + CheckFireDecoyInterval;

            var has = false;

            var missilelist = BattleContext.GetMissileList();

            for (int i = 0; i < missilelist.Count; i++)
            {
                var missile = missilelist[i];

                // Missiles are matched to this plane by comparing the HashCode of their target
                // unit manager with its own.
                if (missile.TargetUnitManager != null && missile.TargetUnitManager.HashCode == entity.PlaneAction.UnitManager.HashCode)
                {
                    var v = missile.transform.position-entity.AITrans.position;

                    // A negative dot product with forward means the missile lies behind the
                    // plane's nose plane.
                    if (Vector3.Dot(v, entity.AITrans.forward) < 0f && v.sqrMagnitude < PerceiveMissileSqrDis)
                    {
                        has = true;
						break;
                    }
                }
            }

            if (has)
            {
                var value = UnityEngine.Random.Range(0f, 1f);

                // Each detection gets one roll; with releaseDecoyProb at 0.3, about three
                // detections in ten enter the decoy state.
                if (value < entity.BehaviourParam.releaseDecoyProb)
                {
                    entity.MajorStateMachine.FireStateMachine.EnterState(entity.InstanceState<AIPlaneFireState_FireDecoy>());

                    nextCheckFireDecoyTime = Time.time + DetectFireDecoyFreeze;
                }
            }
        }

        public int Substep
        {
            // This state has no sub-steps.
            get { return 0; }
        }
    }
}

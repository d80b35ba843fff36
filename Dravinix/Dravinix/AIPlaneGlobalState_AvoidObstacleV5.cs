/*
 * Steers the plane away from terrain and water with a small sub-step machine held in Substep. Step
 * 0 scans every 0.2 s: with ground within 400 units below, it picks a weighted random clear upward
 * direction; otherwise it probes forward, sideways and up, and on a hit tries random
 * forward-leaning and then sideways directions before falling back to the back aerobatic. Step 1
 * turns toward the chosen direction for 3 s, step 2 waits for the aerobatic to end, and step 3
 * holds for 3 s before scanning again. Excute returns true only while turning in step 1 and during
 * the step 3 hold.
 */
using System;
using UnityEngine;

namespace Dravinix
{
    //[刷新][多层次测试][V-D功能]
    public class AIPlaneGlobalState_AvoidObstacleV5 : IAIPlaneState
    {
        /// <summary>
        /// Assigned in Enter, which must run before Excute.
        /// </summary>
        private AIPlaneEntity entity;

        /// <summary>
        /// 0 means scanning, 1 turning, 2 waiting for the back aerobatic, 3 the hold after it;
        /// Enter resets it to 0.
        /// </summary>
        public int Substep { get; private set; }

        /// <summary>
        /// Set together with stepFinishTime whenever Substep becomes 1; it is an unnormalized sum
        /// of the plane's local axes.
        /// </summary>
        private Vector3 targetDir;

        private float nextCheckTime;
        private static float detectObstacleIntervalTime = 0.2f;

        /// <summary>
        /// Deadline for the turn in step 1 and for the hold in step 3, each set 3 s ahead.
        /// </summary>
        private float stepFinishTime;

        private int avoidLayer;

        /// <summary>
        /// Reach of the downward ground probe and of the six obstacle probes.
        /// </summary>
        private static float CheckObstacleDistance = 400f;
        /// <summary>
        /// Distance over which a candidate direction must be clear to be chosen.
        /// </summary>
        private static float FindValidWayDistance = 800f;
        /// <summary>
        /// Weights for the five upward candidates in probDir order: straight up weighs 1 and each
        /// diagonal 3, so with all clear, straight up is picked about 1 time in 13.
        /// </summary>
        private static int[] DirProbArr = new int[] { 1, 3, 3, 3, 3 };

        //------------------------] 初始化 [-----------------------//
        public AIPlaneStateType StateType
        {
            get
            {
                return AIPlaneStateType.AvoidObstacleV5;
            }
        }

        public AIPlaneGlobalState_AvoidObstacleV5()
        {
            // Terrain and water layer mask; the rays ignore all other layers.
            avoidLayer = (1 << LayerMgr.Layer_Terrain | 1 << LayerMgr.Layer_Water);
        }

        public void Enter(AIPlaneEntity entity)
        {
            //state状态入口时：获取当前的战机实体，子状态值，下一项检测任务时间=当前时间+0.2s间隔
            this.entity = entity;
            Substep = 0;
            // The first scan waits 0.2 s after entry.
            nextCheckTime = Time.time + detectObstacleIntervalTime;
        }

        //------------------------] 主功能 [-----------------------//
        public bool Excute()
        {
            //靠近夺旗点时不再执行动作
            if (AIUtilities.IsCloseToRecaptureFlag(entity))
            {
                return false;
            }

            //特技飞行中不执行
            if (entity.AerobaticType != AIAerobaticType.none)
            {
                // This early return also holds step 2 back while the back maneuver runs, so step 2
                // only advances after AerobaticType returns to none.
                return false;
            }

            if (Substep == 0)//Normal
            {
                //lastCheckTime> 200ms  →更新刷新检测
                if (Time.time > nextCheckTime)
                {
                    // The interval restarts before the rays, so a scan that finds nothing simply
                    // retries 0.2 s later.
                    nextCheckTime = Time.time + detectObstacleIntervalTime;

                    //获得战机自身信息：位置，朝向方向
                    Transform trans = entity.AITrans;
                    Vector3 origin = trans.forward;     //飞机的朝向
                    Vector3 me = trans.position;        //位置

                    // The probe runs along the plane's local down, so a banked or inverted plane
                    // probes sideways or upward in world space.
                    RaycastHit hitInfo;
                    //AI位置向下做射线检测，检测距离为CheckObstacleDistance
                    if (Physics.Raycast(me, -trans.up, out hitInfo, CheckObstacleDistance, avoidLayer))
                    {
                        //检测到下方障碍,探测5个新方向


                        //候选方向
                        Vector3[] probDir = new Vector3[]
                        {
                            (trans.up),//垂直上方
                            (trans.up+trans.forward + trans.right),//向右前上方
                            (trans.up+trans.forward - trans.right),//向左前上方
                            (trans.up-trans.forward + trans.right),//向右后上方
                            (trans.up-trans.forward - trans.right),//向左后上方
                        };

                        //各方向是否有障碍
                        bool[] hasObstacle = new bool[5];
                        // Sum of the weights of clear candidates; it stays 0 when every candidate
                        // is blocked, which leaves Substep at 0.
                        float maxProb = 0;

                        // 优先探索的候选方向
                        for (int i = 0; i <5; i++)
                        {
                            //length = 800
                            if (Physics.Raycast(me, probDir[i], out hitInfo, FindValidWayDistance, avoidLayer))
                            {
                                hasObstacle[i] = true;
                            }
                            else
                            {
                                hasObstacle[i] = false;
                                maxProb += DirProbArr[i];
                            }
                        }

                        //有无障碍的方向时，按权重随机选择一个
                        if (maxProb > 0f)
                        {
                            //根据概率选择
                            int index = -1;
                            // Weighted pick by subtraction: with all five clear, maxProb is 13; a
                            // roll of 2.5 exceeds weight 1 and leaves 1.5, which fits weight 3, so
                            // index 1 (up-forward-right) is chosen. Blocked candidates are skipped
                            // without using up any of the roll.
                            float value = UnityEngine.Random.Range(0, maxProb);
                            for (int i = 0; i < 5; i++)
                            {
                                if (hasObstacle[i])
                                {
                                    continue;
                                }
                                else
                                {
                                    if (value <= DirProbArr[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                    else
                                    {
                                        value -= DirProbArr[i];
                                    }
                                }
                            }

                            // index stays -1 if the loop assigns nothing, and then no turn starts.
                            if (index >= 0)
                            {
                                targetDir = probDir[index];                 //获得方向 
                                // The turn runs for 3 s; step 1 does not test whether the
                                // direction has been reached.
                                stepFinishTime = Time.time + 3;             //转向持续时间
                                Substep = 1;
                            }
                        }
                    }else//两种设计理念避开障碍探测
                    {
                        /* 前置检测 */

                        //检测飞机前、左、右、上是否有障碍
                        bool hasObstacle = false;

                        // A single pass, so that break can skip the remaining rays after the first
                        // hit.
                        for (int i = 0; i < 1; i++)
                        {
                            // Six rays of 400 units: forward from the centre and from points 10
                            // units left and right, then left, right and up from the centre.
                            if (Physics.Raycast(me, trans.forward, out hitInfo, CheckObstacleDistance, avoidLayer))
                            {
                                hasObstacle = true;
                                break;
                            }
                            if (Physics.Raycast(me + trans.right * (-10), trans.forward, out hitInfo, CheckObstacleDistance, avoidLayer))
                            {
                                hasObstacle = true;
                                break;
                            }
                            if (Physics.Raycast(me + trans.right * 10, trans.forward, out hitInfo, CheckObstacleDistance, avoidLayer))
                            {
                                hasObstacle = true;
                                break;
                            }
                            if (Physics.Raycast(me, -trans.right, out hitInfo, CheckObstacleDistance, avoidLayer))
                            {
                                hasObstacle = true;
                                break;
                            }
                            if (Physics.Raycast(me, trans.right, out hitInfo, CheckObstacleDistance, avoidLayer))
                            {
                                hasObstacle = true;
                                break;
                            }
                            if (Physics.Raycast(me, trans.up, out hitInfo, CheckObstacleDistance, avoidLayer))
                            {
                                hasObstacle = true;
                                break;
                            }
                        }
                       
                        // When nothing is hit, the scan ends with Substep still 0.
                        if (hasObstacle)
                        {
                            //1.前方是否有障碍 搜索前方是否有不存在障碍的方向()
                            Vector3 dir;
                            // Forward-leaning directions are tried first; sideways ones only if
                            // all five forward candidates are blocked.
                            bool detectResult = DetectForward(out dir);
                            if (detectResult)
                            {
                                targetDir = dir;
                                stepFinishTime = Time.time + 3;
                                Substep = 1;//转弯向该方向

                            }
                            else//2.前方没有可行走空间：检查左右是否有空间
                            {
                                detectResult = DetectLeftOrRight(out dir);
                                if (detectResult)
                                {
                                    targetDir = dir;
                                    stepFinishTime = Time.time + 3;
                                    Substep = 1;
                                }
                                else//3.左右两边都没空间，则倒航
                                {
                                    // With no clear direction, the back aerobatic starts and step
                                    // 2 waits for it to finish.
                                    entity.MajorStateMachine.StartAerobatic(AIAerobaticType.back);//开始倒航
                                    Substep = 2;
                                }
                            }
                        }
                        else
                        {
                           
                        }
                    }
                }
            }
            else if (Substep == 1)
            {
                //转弯过程，会有往某个方向的转弯，设置了一个超时，防止转不过来    转弯过程超时设置 3s
                if (Time.time < stepFinishTime)
                {
                    // This turn uses entity.RotateSpeed rather than a fixed rate.
                    Rotate();

                    //最后1秒之前减速，之后加速
                    if (Time.time < stepFinishTime - 1)
                    {
                        // Example: with stepFinishTime at t+3, speed is down until t+2 and up for
                        // the final second.
                        entity.SpeedStatus = AIPlaneSpeedStatus.down;                     
                    }
                    else
                    {
                        entity.SpeedStatus = AIPlaneSpeedStatus.up;
                    }

                    // True keeps this state in control for the rest of the turn; the tick that
                    // times out resets Substep and falls through to return false.
                    return true;
                }
                else
                {
                    //转弯完成
                    Substep = 0;
                }
            }
            else if (Substep == 2)
            {
                //倒航过程：通过设置，一直检测到倒航任务结束，切换为substep=3
                if (entity.AerobaticType == AIAerobaticType.none)
                {
                    // Once the aerobatic has ended, a 3 s hold begins in step 3 before scanning
                    // resumes.
                    stepFinishTime = Time.time + 3;
                    Substep = 3;
                }
            }
            else if (Substep == 3)
            {
                // During the hold, true keeps this state in control; the first tick past the
                // deadline returns to scanning.
                if (Time.time > stepFinishTime)
                {
                    Substep = 0;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        public void Exit()
        {
        }

        // 向前探测
        private bool DetectForward(out Vector3 dir)
        {
            // dir stays zero when no candidate is clear.
            dir = Vector3.zero;

            Transform trans = entity.AITrans;
            
            Vector3 me = trans.position;

            //方向选择库
            Vector3[] probDir = new Vector3[]
            {
                trans.forward,
                (trans.forward + trans.right + trans.up),
                (trans.forward + trans.right - trans.up),
                (trans.forward - trans.right + trans.up),
                (trans.forward - trans.right - trans.up)
            };

            // Indices into probDir, reordered at random so no candidate is always preferred when
            // several are clear.
            int[] dirs = new int[] { 0, 1, 2, 3, 4 };//方向库

            //打乱方向顺序
            for (int k = 0; k < dirs.Length; k++)
            {
                // Each position swaps with any position, itself included; the int overload of
                // Random.Range excludes its upper bound, so j runs 0 to 4.
                int j = UnityEngine.Random.Range(0, dirs.Length);
                int t = dirs[k];
                dirs[k] = dirs[j];
                dirs[j] = t;
            }

            int finDir = -1;

            //按打乱后的顺序逐个检测
            for (int k = 0; k < dirs.Length; k++)
            {
                int value = dirs[k];
                var dir2 = probDir[value];
                RaycastHit hitInfo;
                // The first clear direction in shuffled order wins.
                if (!Physics.Raycast(me, dir2, out hitInfo, 800, avoidLayer))//800 范围内该方向无障碍
                {
                    finDir = value;
                    break;
                }
            }

            //找到合适方向
            if (finDir >= 0)
            {
                dir = probDir[finDir];
                return true;
            }

            return false;
        }

        // 向左、右探测
        private bool DetectLeftOrRight(out Vector3 dir)
        {
            dir = Vector3.zero;

            Transform trans = entity.AITrans;

            Vector3 me = trans.position;

            // Right, right-up, right-down, left-up and left-down; plain left is not among the
            // candidates.
            Vector3[] probDir = new Vector3[]//单元方向
            {
                (trans.right),
                (trans.right + trans.up),
                (trans.right - trans.up),
                (-trans.right + trans.up),
                (-trans.right - trans.up)
            };

            int[] dirs = new int[] { 0, 1, 2, 3, 4 };

            //打乱方向顺序
            for (int k = 0; k < dirs.Length; k++)
            {
                int j = UnityEngine.Random.Range(0, dirs.Length);
                int t = dirs[k];
                dirs[k] = dirs[j];
                dirs[j] = t;
            }

            int finDir = -1;

            for (int k = 0; k < dirs.Length; k++)
            {
                int value = dirs[k];
                var dir2 = probDir[value];
                RaycastHit hitInfo;
                // Same shuffle-and-first-clear method as DetectForward, with a reach of
                // FindValidWayDistance.
                if (!Physics.Raycast(me, dir2, out hitInfo, FindValidWayDistance, avoidLayer))
                {
                    finDir = value;
                    break;
                }
            }

            if (finDir >= 0)
            {
                dir = probDir[finDir];
                return true;
            }

            return false;
        }

        //------------------------] DoDoDo [-----------------------//
        private void Rotate()
        {
            // Looking along targetDir with world up gives a rotation with no roll relative to
            // world up; the length of targetDir does not matter to LookRotation.
            Quaternion targetRot = Quaternion.LookRotation(targetDir, Vector3.up);

            AIUtilities.RotateTowardRotation(entity, targetRot, entity.RotateSpeed);
        }
    }
}

/*
 * Drives a mid-range movement state that holds one heading for a random time and then asks the
 * config table for the next move state. On entry it fixes the heading from this state's move type
 * and starts the timer. Each frame it rotates toward that heading, and once time runs out it swaps
 * to a new state. A static ignore list holds either the nine left or the nine right mid types.
 * Every instance and every entity share that list, and the config lookup is given it when choosing
 * the replacement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_mid : AIMoveStateGen
    {
        /// <summary>
        /// Linear scan of the nine left mid types; any other value, right-side types included,
        /// yields false.
        /// </summary>
        protected static bool IsLeftSideMoveType(AIMoveStateType msType)
        {
            bool result = false;
            foreach (AIMoveStateType aimoveStateType in AIMs_mid.leftSideCategory)
            {
                if (aimoveStateType == msType)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public override void AIEnter(AIEntity entity)
        {
            base.AIEnter(entity);
            // Entry time and heading are stored on the entity, not the state, so AIExcute measures
            // elapsed time and steers from them.
            this.sustainTime = this.GetRandomSustainTime();
            entity.lastEnterStateTime = Time.time;
            entity.lastRunAwayQuaternion = this.GetRotationByMoveStateType(entity);
            this.ResetIgnoreStateList(entity);
        }

        public override bool AIExcute(AIEntity entity)
        {
            // Target search takes priority over everything, and false tells the caller this state
            // stopped this frame.
            if (AIUtilities.canSearchTime(entity))
            {
                entity.sm.EnterSearchTargetState();
                return false;
            }
            if (Time.time > entity.lastEnterStateTime + this.sustainTime)
            {
                // The state change is requested, but this frame still steers toward the old
                // heading and reports true.
                this.SwitchToNextState(entity);
            }
            float diffMag = entity.otherRotateSpeed;
            AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, diffMag);
            return true;
        }

        /// <summary>
        /// Refreshes the shared ignore list first, then feeds squared distance, target area, height
        /// and intelligence into the config lookup so the new state fits the entity's current
        /// situation.
        /// </summary>
        private void SwitchToNextState(AIEntity entity)
        {
            this.ResetIgnoreStateList(entity);
            float sqrDisToTarget = AIUtilities.GetSqrDisToTarget(entity);
            int targetArea = AIMoveStateBeta.DetectTargetArea(entity);
            float height = AIUtilities.GetHeight(entity);
            AIMoveStateParam aimoveStateParam = CfgDataCollection.GetAIMoveStateParamCfgData(true).GetParamWithout(AIMs_mid.ignoreStateList, entity.intelligent, sqrDisToTarget, targetArea, height);
            entity.sm.ChangeMoveToState(aimoveStateParam.msType);
        }

        /// <summary>
        /// An empty list is always filled. Otherwise it is rebuilt only when the entity's
        /// direction-change interval has elapsed, and then only on a coin flip above 0.5. With
        /// interval 2 and last change at 10, the roll happens on the first call after time 12.
        /// </summary>
        private void ResetIgnoreStateList(AIEntity entity)
        {
            bool flag = false;
            if (AIMs_mid.ignoreStateList.Count == 0)
            {
                flag = true;
            }
            else if (entity.lastChangeDirectionTime + entity.changeDirectionTime < Time.time)
            {
                float num = UnityEngine.Random.value;
                if (num > 0.5f)
                {
                    flag = true;
                }
                // The timer restarts whether or not the roll won, so a lost roll waits a full
                // interval before trying again.
                entity.lastChangeDirectionTime = Time.time;
            }
            if (flag)
            {
                AIMs_mid.ignoreStateList.Clear();
                // For example, MSType mid_leftTop puts all nine left types on the list. Any move
                // type outside the left set puts the nine right types there instead.
                bool flag2 = AIMs_mid.IsLeftSideMoveType(this.MSType);
                if (flag2)
                {
                    AIMs_mid.ignoreStateList.AddRange(AIMs_mid.leftSideCategory);
                }
                else
                {
                    AIMs_mid.ignoreStateList.AddRange(AIMs_mid.rightSideCategory);
                }
            }
        }

        /// <summary>
        /// Static, so whichever instance rebuilt it last decides the contents every other entity's
        /// lookup sees.
        /// </summary>
        private static List<AIMoveStateType> ignoreStateList = new List<AIMoveStateType>();

        private static AIMoveStateType[] leftSideCategory = new AIMoveStateType[]
        {
            AIMoveStateType.mid_leftHoriz,
            AIMoveStateType.mid_leftHorizIn,
            AIMoveStateType.mid_leftHorizOut,
            AIMoveStateType.mid_leftTop,
            AIMoveStateType.mid_leftTopIn,
            AIMoveStateType.mid_leftTopOut,
            AIMoveStateType.mid_leftDown,
            AIMoveStateType.mid_leftDownIn,
            AIMoveStateType.mid_leftDownOut
        };

        private static AIMoveStateType[] rightSideCategory = new AIMoveStateType[]
        {
            AIMoveStateType.mid_rightHoriz,
            AIMoveStateType.mid_rightHorizIn,
            AIMoveStateType.mid_rightHorizOut,
            AIMoveStateType.mid_rightTop,
            AIMoveStateType.mid_rightTopIn,
            AIMoveStateType.mid_rightTopOut,
            AIMoveStateType.mid_rightDown,
            AIMoveStateType.mid_rightDownIn,
            AIMoveStateType.mid_rightDownOut
        };
    }
}

/*
 * Chooses the AI plane's next major state. The constructor builds a table of entry conditions for
 * each state type: a target requirement, allowed values for two target areas, and a distance
 * range, with the distance bands taken from the air missile lock distance and the cannon range.
 * PickAIStateType first has the entity fill a cached AIAttackTargetStatus and keeps every
 * unblocked state whose conditions match. It then draws one of those states at random, weighting
 * each by its per-level probability from config, scaled by target type and melee mode.
 */
using System;
using ObscuredTypes;
using UnityEngine;
using XLua;
using System.Collections.Generic;

namespace Dravinix {
    public class AIStatePicker {
        /// <summary>
        /// Fixed distances used as the lower bound for some near-range states and as the upper
        /// bound for others (NearBacksideAdjustDis, NearMoveAwayGround).
        /// </summary>
        private const float ManeuverfreeMaxDistance = 300f;
        private const float GroundManeuverfreeMaxDistance = 500f;

        private AIPlaneEntity aiEntity;
    
        private Dictionary<AIPlaneStateType, AIStateEnterCond> conditionDic;

        /// <summary>
        /// Reused across picks; each CheckCanEnterStateList call overwrites its fields through
        /// CalcTargetDetail.
        /// </summary>
        private AIAttackTargetStatus cacheTargetStatus = new AIAttackTargetStatus();

        /// <summary>
        /// Calls to Log compile away unless the LOG_AI_CHOOSESTATE_ARGS symbol is defined, so
        /// without it the message string is not even built.
        /// </summary>
        [System.Diagnostics.Conditional("LOG_AI_CHOOSESTATE_ARGS")]
        private static void Log(string msg) {
            Debug.Log(" ###### AI 状态概率信息 时间 = " + Time.time + "  msg =" + msg);
        }

        public AIStatePicker(AIPlaneEntity aiEntity) {
            this.aiEntity = aiEntity;

            int[] area_all = AIStateEnterCond.AREA_ALL;
            ObscuredFloat attackRange2Air = aiEntity.PlaneAction.MissilePropertyToAir.LockDistance; // 导弹锁定距离
            ObscuredFloat maxCannonAttackRange = aiEntity.PlaneAction.CannonProperty.Distance; //炮弹锁定距离

            // These extremes act as open bounds, so any distance passes a check against them.
            float minDistance = float.MinValue;
            float maxDistance = float.MaxValue;

            conditionDic = new Dictionary<AIPlaneStateType, AIStateEnterCond>();
            // The first constructor argument is the target requirement checked in
            // CheckCanEnterStateList: -1 needs no target, 1 needs a target, and 0 accepts either.
            conditionDic[AIPlaneStateType.NoTargetFreeFly] = new AIStateEnterCond(-1, area_all, area_all, minDistance, maxDistance);
            // Far states start at the air missile lock distance, mid states lie between cannon
            // range and that lock distance, and near states end at cannon range. Bounds are
            // inclusive, so a distance exactly on a boundary qualifies for both bands.
            conditionDic[AIPlaneStateType.FarFreeFly] = new AIStateEnterCond(1, area_all, area_all, attackRange2Air, maxDistance);
            conditionDic[AIPlaneStateType.FarTrace] = new AIStateEnterCond(1, area_all, area_all, attackRange2Air, maxDistance);
            conditionDic[AIPlaneStateType.MidFreeFly] = new AIStateEnterCond(1, area_all, area_all, maxCannonAttackRange, attackRange2Air);
            conditionDic[AIPlaneStateType.MidDownSpeedMissileFire] = new AIStateEnterCond(1, area_all, new int[] { 1, 8 }, maxCannonAttackRange, attackRange2Air);
            conditionDic[AIPlaneStateType.MidRegSpeedMissileFire] = new AIStateEnterCond(1, area_all, new int[] { 1, 8 }, maxCannonAttackRange, attackRange2Air);
            conditionDic[AIPlaneStateType.MidUpSpeedMissileFire] = new AIStateEnterCond(1, area_all, new int[] { 1, 8 }, maxCannonAttackRange, attackRange2Air);
            conditionDic[AIPlaneStateType.MidAdjustDir] = new AIStateEnterCond(1, area_all, new int[] { 2, 3, 4, 5, 6, 7 }, maxCannonAttackRange, attackRange2Air);
            conditionDic[AIPlaneStateType.MidMoveAway] = new AIStateEnterCond(1, new int[] { 3, 4, 5, 6 }, new int[] { 3, 4, 5, 6 }, maxCannonAttackRange, attackRange2Air);
            conditionDic[AIPlaneStateType.MidMoveAwayGround] = new AIStateEnterCond(1, area_all, area_all, maxCannonAttackRange, attackRange2Air);

            conditionDic[AIPlaneStateType.NearFreeFly] = new AIStateEnterCond(1, area_all, area_all, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearFaceRush] = new AIStateEnterCond(1, new int[] { 1, 8 }, new int[] { 1, 8 }, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearSidelingRush] = new AIStateEnterCond(1, new int[] { 1, 8 }, new int[] { 1, 8 }, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearDownSpeedAttack] = new AIStateEnterCond(1, new int[] { 2, 3, 4, 5, 6, 7 }, new int[] { 1, 8 }, ManeuverfreeMaxDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearDownSpeedAttackGround] = new AIStateEnterCond(1, area_all, new int[] { 1, 8 }, GroundManeuverfreeMaxDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearDownSpeedRotate] = new AIStateEnterCond(1, new int[] { 2, 3, 4, 5, 6, 7 }, new int[] { 2, 3, 4, 5, 6, 7 }, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearRegSpeedRotate] = new AIStateEnterCond(1, new int[] { 2, 3, 4, 5, 6, 7 }, new int[] { 2, 3, 4, 5, 6, 7 }, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearUpSpeedRotate] = new AIStateEnterCond(1, new int[] { 3, 4, 5, 6 }, new int[] { 2, 3, 4, 5, 6, 7 }, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearMoveAway] = new AIStateEnterCond(1, new int[] { 3, 4, 5, 6 }, new int[] { 3, 4, 5, 6 }, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearMoveAwayGround] = new AIStateEnterCond(1, area_all, area_all, minDistance, GroundManeuverfreeMaxDistance);

            conditionDic[AIPlaneStateType.UpSpeedThruPreL] = new AIStateEnterCond(1, new int[] { 5, 6 }, area_all, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.FitBeCannonHitL2R] = new AIStateEnterCond(1, new int[] { 7, 8 }, new int[] { 8, 1, 2, 3 }, ManeuverfreeMaxDistance, maxCannonAttackRange);

            conditionDic[AIPlaneStateType.UpSpeedThruPreR] = new AIStateEnterCond(1, new int[] { 3, 4 }, area_all, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.FitBeCannonHitR2L] = new AIStateEnterCond(1, new int[] { 1, 2 }, new int[] { 6, 7, 8, 1 }, ManeuverfreeMaxDistance, maxCannonAttackRange);

            conditionDic[AIPlaneStateType.NearSpiralL] = new AIStateEnterCond(1, new int[] { 1, 8 }, new int[] { 2, 3, 4, 5, 6, 7 }, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearSpiralR] = new AIStateEnterCond(1, new int[] { 1, 8 }, new int[] { 2, 3, 4, 5, 6, 7 }, minDistance, maxCannonAttackRange);
            conditionDic[AIPlaneStateType.NearBacksideAdjustDis] = new AIStateEnterCond(1, new int[] { 2, 3, 4, 5, 6, 7 }, new int[] { 1, 8 }, minDistance, ManeuverfreeMaxDistance);

            conditionDic[AIPlaneStateType.MoveAwayMeleeCenter] = new AIStateEnterCond(1, area_all, area_all, minDistance, maxDistance);

            // Flag states are registered only in battles that have a flag; otherwise
            // GetStateEnterCond returns null for them and they can never be picked.
            if (BattleContext.HasBattleFlag) {
                conditionDic[AIPlaneStateType.Flag_Capturing] = new AIStateEnterCond(0, area_all, area_all, minDistance, maxDistance);
                conditionDic[AIPlaneStateType.Flag_Holding] = new AIStateEnterCond(0, area_all, area_all, minDistance, maxDistance);
                conditionDic[AIPlaneStateType.Flag_Protect] = new AIStateEnterCond(0, area_all, area_all, minDistance, maxDistance);
                conditionDic[AIPlaneStateType.Flag_Recapture] = new AIStateEnterCond(0, area_all, area_all, minDistance, maxDistance);
            }
        }

        /// <summary>
        /// Looks up the fixed parameters for a state in config; a missing entry yields the default
        /// value of AIStateFixedParam.
        /// </summary>
        public static AIStateFixedParam GetAIStateFixedParam(AIPlaneStateType aiPlaneStateType) {
            AIStateFixedParam aiStateFixedParam;
            var dict = CfgDataCollection.GetAIStateArgCfgData(true).AiStateFixedParam;
            dict.TryGetValue(aiPlaneStateType, out aiStateFixedParam);
            return aiStateFixedParam;
        }

        /// <summary>
        /// Returns null for any state type with no registered condition.
        /// </summary>
        public AIStateEnterCond GetStateEnterCond(AIPlaneStateType stateType) {
            AIStateEnterCond cond = null;
            conditionDic.TryGetValue(stateType, out cond);

            return cond;
        }

        /// <summary>
        /// Recomputes the target status on every call before filtering, so nothing carries over
        /// from an earlier pick except the reused status object.
        /// </summary>
        public AIPlaneStateType PickAIStateType() {
            List<AIPlaneStateType> enterList = CheckCanEnterStateList(cacheTargetStatus);

            var aiEntity = this.aiEntity;
            AIPlaneStateType pickStateTyle = ChooseState(enterList, aiEntity.BehaviourLevel, cacheTargetStatus);

            return pickStateTyle;
        }

        private List<AIPlaneStateType> CheckCanEnterStateList(AIAttackTargetStatus targetStatus) {
            var canEnterStateList = new List<AIPlaneStateType>();
            var aiEntity = this.aiEntity;
            // Fills targetStatus first; every check below reads the values written here.
            aiEntity.CalcTargetDetail(targetStatus);

            float tmpTime = Time.time;
            foreach (KeyValuePair<AIPlaneStateType, AIStateEnterCond> kv in conditionDic) {
                AIPlaneStateType stateType = kv.Key;

                float stateBlockedEndTime;
                // BlockStates maps a state to the time its block ends; the state is skipped until
                // Time.time reaches that time.
                if (aiEntity.BlockStates.TryGetValue(stateType, out stateBlockedEndTime)) {
                    if (Time.time < stateBlockedEndTime)
                        continue;
                }

                AIStateEnterCond stateCond = kv.Value;

                int need_target = stateCond.NeedTarget;
                // A value of zero skips both checks, which lets the flag states qualify with or
                // without a target.
                if (need_target != 0) {
                    if (targetStatus.hasTarget) {
                        if (need_target == -1)
                            continue; // need_no_target
                    } else {
                        if (need_target == 1)
                            continue; // need_target                    
                    }
                }

                // 条件未达成不进入状态, all为通配符
                if (!AIUtilities.IsInArea(targetStatus.area_A, stateCond.AreaMask_A)) {
                    continue;
                }

                if (!AIUtilities.IsInArea(targetStatus.area_B, stateCond.AreaMask_B)) {
                    continue;
                }

                // Both ends are inclusive: only distances strictly below MinDistance or strictly
                // above MaxDistance are rejected.
                if (targetStatus.dis2Target < stateCond.MinDistance ||
                    targetStatus.dis2Target > stateCond.MaxDistance) {
                    continue;
                }

                canEnterStateList.Add(stateType);
            }

            return canEnterStateList;
        }

        /// <summary>
        /// Weighted random pick. Each candidate gets its configured probability for the behaviour
        /// level, adjusted by ModifyChooseStateProb. A roll over the summed weights then walks the
        /// list, subtracting each weight until the roll fits. An empty list returns Null.
        /// </summary>
        private AIPlaneStateType ChooseState(List<AIPlaneStateType> stateList, int level, AIAttackTargetStatus targetStatus) {
            Dictionary<AIPlaneStateType, List<float>> stateProbDic = CfgDataCollection.GetAIStateArgCfgData(true).StateProbDic;
            float prob_base = 0f;
            var ls = new List<float>(stateList.Count);

            var aiEntity = this.aiEntity;
            for (int i = 0; i < stateList.Count; ++i) {
                List<float> stateProbList = null;
                float prob = 0f;
                // With a level of 0 or below, every weight stays 0, prob_base is 0, the roll is 0,
                // and the first candidate is chosen.
                if (level > 0) {
                    var stateType = stateList[i];

                    if (stateProbDic.TryGetValue(stateType, out stateProbList)) {
                        // Levels above the configured count use the last entry; e.g. level 5 with
                        // 3 entries reads index 2. The clamp applies to this state only.
                        int stateLevel = Mathf.Clamp(level, 1, stateProbList.Count);
                        // An empty probability list clamps to 0, because Clamp returns the maximum
                        // when the level exceeds it, so this check leaves the weight at 0.
                        if (stateLevel >= 1 && stateProbList.Count >= stateLevel) {
                            prob = stateProbList[stateLevel - 1];
                            prob = ModifyChooseStateProb(prob, stateType, targetStatus);
                        }
                    }
                }

                ls.Add(prob);
                prob_base += prob;
            }

            AIPlaneStateType state = AIPlaneStateType.Null;
            // Example: weights 2, 0 and 3 sum to 5. A roll of 3.5 exceeds 2 and becomes 1.5,
            // exceeds 0, then fits under 3, so the third candidate wins.
            var rndValue = UnityEngine.Random.Range(0, prob_base);
            for (int i = 0; i < ls.Count; ++i) {
                var arglue = ls[i];
                if (rndValue <= arglue) {
                    state = stateList[i];
                    break;
                } else {
                    rndValue -= arglue;
                }
            }

            return state;
        }

        /// <summary>
        /// Scales a base weight first by the target-type factor and then by the melee factor; each
        /// factor applies only when config has an entry for the state.
        /// </summary>
        private float ModifyChooseStateProb(float curProb, AIPlaneStateType candidateState, AIAttackTargetStatus targetStatus) {
            float ret = curProb;
            var aiEntity = this.aiEntity;

            if (aiEntity == null)
                return ret;

            // A zero weight stays zero under any factor, so the lookups are skipped.
            if (Mathf.Approximately(ret, 0))
                return ret;

            // 根据目标外形调整状态概率
            if (aiEntity.HasTarget) {
                List<float> probArray = null;

                var stateTypeProbDic = CfgDataCollection.GetAIStateArgCfgData(true).EnemyTypeArgsDic;
                List<int> EnemyTypeArgHeads = CfgDataCollection.GetAIStateArgCfgData(true).EnemyTypeArgsHead;
                var targetType = aiEntity.AttackTargetUnit.UnitType;
                // Planes map to column head 1 and every other unit type maps to 2; the matching
                // position in EnemyTypeArgsHead selects the factor. For example, heads 1, 2 with
                // factors 1.5, 0.5 scale a weight of 4 against a ground unit down to 2.
                var targetAIType = ((int)targetType == (int)UnitType.Plane ? 1 : 2);
                if (stateTypeProbDic.TryGetValue(candidateState, out probArray)) {
                    for (int i = 0; i < EnemyTypeArgHeads.Count; ++i) {
                        if (targetAIType == EnemyTypeArgHeads[i]) {
                            // If the factor row is shorter than the heads list, the weight is left
                            // unchanged for the missing column.
                            if (i < probArray.Count)
                                ret *= probArray[i];

                            break;
                        }
                    }
                }
            }

            // Applied after the target-type factor, so the two multiply: 4 × 0.5 × 2 gives 4.
            if (BattleContext.IsMeleeMode) {
                //根据是否是混战调整状态概率
                var meleeStateTypeProbDic = CfgDataCollection.GetAIStateArgCfgData(true).MeleeModeArgsDic;
                float probScale;
                if (meleeStateTypeProbDic.TryGetValue(candidateState, out probScale)) {
                    ret *= probScale;
                }
            }

            return ret;
        }

        /// <summary>
        /// 目标战旗是否正在背移动
        /// </summary>
        private bool IsAnyTeamateGrabbingBattleFlag(Camp camp) {
            // Looks at the opposing camp's flag: Blue maps to Red, and any other camp maps to
            // Blue.
            var targetCamp = (camp == Camp.Blue) ? Camp.Red : Camp.Blue;
            var battleFlag = BattleFlagMgr.GetBattleFlag(targetCamp);
            // With no flag for that camp, nothing can be carried.
            if (battleFlag == null) {
                return false;
            }

            if (battleFlag.flagStatus == BattleFlagStatus.Moving) {
                return true;
            }

            // Otherwise, returns true as soon as any living AI plane in
            // BattleContext.AiPlaneEntityList is in Flag_Capturing.
            var aiList = BattleContext.AiPlaneEntityList;
            foreach (var aiEntity in aiList) {
                if (aiEntity.PlaneAction.IsAlive &&
                    aiEntity.MajorStateMachine.CurrentStateType == AIPlaneStateType.Flag_Capturing) {
                    return true;
                }
            }

            return false;
        }
    }
}

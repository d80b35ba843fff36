using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// The stable AI of a plane: it keeps an attack target, flies at the speed its states ask for
    /// and runs the AI plane state machines, which read and steer it through these members.
    /// </summary>
    public class AIPlaneEntity : IAIPlaneEntity
    {
        private const float SearchTargetInterval = 1f;

        private readonly Dictionary<Type, IAIPlaneState> states = new Dictionary<Type, IAIPlaneState>();
        private readonly Dictionary<AIPlaneTriggerType, float> blockTriggers = new Dictionary<AIPlaneTriggerType, float>();
        private float nextSearchTargetTime;

        public AIPlaneEntity(AIPlaneAction planeAction, AIControl control)
        {
            PlaneAction = planeAction;
            AITrans = planeAction.UnitManager.Keeper.Root;
            Fighter = planeAction.UnitManager.Keeper.Model;
            BlockStates = new Dictionary<AIPlaneStateType, float>(new AIPlaneStateTypeComparer());
            BehaviourParam = CfgDataCollection.GetAiBehaviourParamCfgData().GetAIBehaviourParam(planeAction.AiID) ?? new AIBehaviourParam();
            GradeParam = CfgDataCollection.GetAiGradeParamCfgData().GetAiGradeParam(BehaviourLevel);
            var aiAttr = CfgDataCollection.GetAIPlaneAttrCfgData().GetAIPlaneAttr(planeAction.AiID);
            CanSeeAngle = aiAttr != null ? aiAttr.GetAttrValueOrDefault(ParameterType.reactionAngle) : 30f;
            CurrentSpeed = planeAction.PlaneProperty.NormalSpeed;
            SpeedStatus = AIPlaneSpeedStatus.regular;
            MajorStateMachine = AIPlaneStateMachine.CreateMajor(this);
        }

        public AIPlaneAction PlaneAction { get; private set; }
        public Transform AITrans { get; private set; }
        public Transform Fighter { get; private set; }
        public AIPlaneStateMachine MajorStateMachine { get; private set; }
        public AIBehaviourParam BehaviourParam { get; private set; }
        public AiGradeParam GradeParam { get; private set; }

        public int BehaviourLevel
        {
            get { return BehaviourParam.behaviourLevel; }
        }

        public float CurrentSpeed { get; set; }
        public float RotateZVelocity { get; set; }
        public AIPlaneSpeedStatus SpeedStatus { get; set; }

        public float RotateSpeed
        {
            get { return PlaneAction.PlaneProperty.RotateSpeed; }
        }

        /// <summary>
        /// End time of each state that the picker may not choose yet.
        /// </summary>
        public Dictionary<AIPlaneStateType, float> BlockStates { get; private set; }

        /// <summary>
        /// Half-angle of the cone in which the plane sees its target.
        /// </summary>
        public float CanSeeAngle { get; private set; }

        public float SqrLockDistance
        {
            get { return PlaneAction.MissilePropertyToAir.LockDistance * PlaneAction.MissilePropertyToAir.LockDistance; }
        }

        /// <summary>
        /// A missile may follow once a rack is reloaded.
        /// </summary>
        public float FireMissileInterval
        {
            get { return PlaneAction.MissilePropertyToAir.ReloadTime; }
        }

        /// <summary>
        /// A burst lasts until the cannon is hot, then it cools down.
        /// </summary>
        public float FireCannonInterval
        {
            get { return PlaneAction.CannonProperty.HotTime + PlaneAction.CannonProperty.ColdTime; }
        }

        public AIAerobaticType AerobaticType
        {
            get { return MajorStateMachine.AerobaticType; }
        }

        public bool IsInAerobatic
        {
            get { return AerobaticType != AIAerobaticType.none; }
        }

        #region Target

        public UnitManager AttackTargetUnit { get; private set; }

        public Transform AttackTarget
        {
            get { return HasTarget ? AttackTargetUnit.Keeper.Root : null; }
        }

        public bool HasTarget
        {
            get { return AttackTargetUnit != null && AttackTargetUnit.IsAlive; }
        }

        public void SetAttackTarget(UnitManager target)
        {
            AttackTargetUnit = target;
            nextSearchTargetTime = Time.time + SearchTargetInterval;
        }

        public float SqrDistanceToTarget()
        {
            return AIUtilities.GetSqrDisToTarget(this);
        }

        /// <summary>
        /// Where the plane is seen from the target (A), where the target is seen from the plane
        /// (B), and how far it is.
        /// </summary>
        public void CalcTargetDetail(AIAttackTargetStatus status)
        {
            status.hasTarget = HasTarget;
            if (!status.hasTarget)
                return;
            status.area_A = AIUtilities.CalcRelativeArea(AttackTarget, AITrans.position);
            status.area_B = AIUtilities.CalcRelativeArea(AITrans, AttackTarget.position);
            status.dis2Target = Mathf.Sqrt(SqrDistanceToTarget());
        }

        /// <summary>
        /// The living enemy with the highest weight by where it is (location config) and what it
        /// is (grade config: player, AI plane or ground unit).
        /// </summary>
        private void SearchTarget()
        {
            var locationWeights = CfgDataCollection.GetAiLocationWeightCfgData();
            UnitManager best = null;
            float bestWeight = 0f;
            foreach (var unit in BattleContext.GetAllUnits())
            {
                if (!unit.IsAlive || !IsEnemy(unit) || unit.Keeper == null)
                    continue;
                Vector3 position = unit.Keeper.Root.position;
                float weight = locationWeights.GetCfgWeight(AIUtilities.CalcRelativeArea(AITrans, position), Vector3.Distance(AITrans.position, position));
                if (GradeParam != null)
                {
                    if (unit.UnitType != UnitType.Plane)
                        weight *= GradeParam.groudTargetWeightAdjsut;
                    else
                        weight *= unit.UnitManType == UnitManType.Player ? GradeParam.attackPlayerWeight : GradeParam.attackAiWeight;
                }
                if (weight > bestWeight)
                {
                    bestWeight = weight;
                    best = unit;
                }
            }
            if (best != null && UnityEngine.Random.value <= BehaviourParam.searchTargetSucProb)
                AttackTargetUnit = best;
        }

        #endregion

        /// <summary>
        /// One instance of each state per plane, made on first use.
        /// </summary>
        public T InstanceState<T>() where T : IAIPlaneState, new()
        {
            return (T)InstanceState(typeof(T));
        }

        public IAIPlaneState InstanceState(Type stateClass)
        {
            IAIPlaneState state;
            if (!states.TryGetValue(stateClass, out state))
            {
                state = (IAIPlaneState)Activator.CreateInstance(stateClass);
                states[stateClass] = state;
            }
            return state;
        }

        /// <summary>
        /// Blocks a trigger for the given seconds; 0 lifts the block.
        /// </summary>
        public void SetBlockTrigger(AIPlaneTriggerType triggerType, float duration)
        {
            blockTriggers[triggerType] = Time.time + duration;
        }

        public bool IsBlockTrigger(AIPlaneTriggerType triggerType)
        {
            float endTime;
            return blockTriggers.TryGetValue(triggerType, out endTime) && Time.time < endTime;
        }

        public bool IsEnemy(UnitManager unit)
        {
            var self = PlaneAction.UnitManager;
            return unit != self && BattleContext.IsEnemyCampCur(self.Camp, unit.Camp);
        }

        public void ExecuteMachine()
        {
            if (!PlaneAction.IsAlive)
                return;
            if (!HasTarget && Time.time > nextSearchTargetTime)
            {
                nextSearchTargetTime = Time.time + SearchTargetInterval;
                SearchTarget();
            }
            UpdateSpeed();
            MajorStateMachine.Execute();
        }

        /// <summary>
        /// Eases the speed toward the one that the speed status asks for.
        /// </summary>
        private void UpdateSpeed()
        {
            var property = PlaneAction.PlaneProperty;
            float targetSpeed = SpeedStatus == AIPlaneSpeedStatus.up ? property.MaxSpeed
                : SpeedStatus == AIPlaneSpeedStatus.down ? property.MinSpeed : property.NormalSpeed;
            CurrentSpeed = Mathf.Lerp(CurrentSpeed, targetSpeed, Time.deltaTime);
        }

        public void DrawDebugGUI()
        {
        }

        public void DrawDebugGizmos()
        {
        }
    }
}

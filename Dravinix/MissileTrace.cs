/*
 * Drives one pooled missile from launch to removal. SetUp fixes attacker, target, collider,
 * lifetime and a trace ability scaled by anti-interference and target interference, then hands
 * steering to LocalTrace, which Update advances each frame until LiveTime runs out. Trigger
 * callbacks decide what a contact means for each layer: enemy missiles, decoys, terrain, water or
 * enemy units, where damage with crit and burn bonuses is sent through Game.CloudContainer. A
 * one-time decoy roll may drop the target, and every ending goes through Destroy, which disables
 * the component, releases the trail chunk and returns the missile to the pool.
 */
using System.Collections.Generic;
using ObscuredTypes;
using Photon;
using UnityEngine;
using Dravinix;

public sealed class MissileTrace : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Selects when ApplyDamage returns without sending in online games: 0 always sends, 1 skips
    /// hits on remote players whose agent is still active, and 2 skips hits on the current player.
    /// </summary>
    public static int ApplyDamageWhere;
    public ParticleSystem FireParticle;
    public MissileModelManager ModelManager;
    public BoxCollider MyCollider;
    /// <summary>
    /// Trail object taken from the MissileChunk pool on SetUp and kept until Destroy hands it a
    /// delayed removal.
    /// </summary>
    private MissileChunk _chunk;

    public Dravinix.MissileProperty MissileProperty;

    public ObscuredFloat FlyTime;
    public ObscuredFloat LiveTime;

    public LocalTrace LocalTrace = new LocalTrace();
    public MirrorTrace MirrorTrace = new MirrorTrace();

    public UnitManager Attacker;

    [System.NonSerialized] public int AttackerHashCode;
    private Camp _attackerCamp;
    private UnitManager anv;
    /// <summary>
    /// Distance to the target at launch, or 0 with no target; it sets rotate time and crit
    /// eligibility and is sent with each damage and target-clear message.
    /// </summary>
    private float _targetInitDiatance;
    [System.NonSerialized] public int FireId;
    private PlaneCommonAttrCfgData planeCommonAttrCfgData;
    private PlaneActionBase targetPlane;
    /// <summary>
    /// Limits CheckDecoy to at most one decoy roll per flight.
    /// </summary>
    private bool checkTargetDecoyDone;

    /// <summary>
    /// Parameter tables are reused across calls instead of being allocated per message; each key is
    /// overwritten before every send.
    /// </summary>
    private readonly Dictionary<byte, object> _missileTargetNullParameters = new Dictionary<byte, object>(6);
    /// <summary>
    /// Enemy missile that entered the trigger while still outside contact distance; OnTriggerStay
    /// keeps measuring it until it comes close enough or leaves.
    /// </summary>
    private Collider _observeMissileCollider;
    private readonly Dictionary<byte, object> _applyDamageParameters = new Dictionary<byte, object>(13);

    private void OnValidate()
    {
        if (ModelManager == null)
            ModelManager = GetComponent<MissileModelManager>();
        if (MyCollider == null)
            MyCollider = GetComponent<BoxCollider>();
    }

    public UnitManager TargetUnitManager
    {
        get { return anv; }
        private set
        {
            anv = value;
        }
    }


    /// <summary>
    /// Sends the clear message only when asked to, but always drops the target reference, so a
    /// second call does nothing until SetUp assigns a new target.
    /// </summary>
    public void SetTaregtNullFromTrace(bool needSendMsg)
    {
        if (TargetUnitManager != null)
        {
            if (needSendMsg)
            {
                _missileTargetNullParameters[(byte)208] = AttackerHashCode;
                _missileTargetNullParameters[(byte)209] = TargetUnitManager.HashCode;
                _missileTargetNullParameters[(byte)121] = Time.realtimeSinceStartup;
                _missileTargetNullParameters[(byte)122] = _targetInitDiatance;
                _missileTargetNullParameters[(byte)123] = transform.forward;
                _missileTargetNullParameters[(byte)173] = FireId;
                Game.CloudContainer.SetMissileTargetNull(_missileTargetNullParameters);
            }


            TargetUnitManager = null;
        }
    }
    public void SetTaregtNullFromRemote()
    {
        if (LocalTrace != null)
        {
            LocalTrace.SetTargetNull(false);
        }
    }


    /// <summary>
    /// A round reset ends the missile the same way a hit or a timeout does.
    /// </summary>
    public void RoundReset()
    {
        Destroy();
    }

    public void SetUp(int fireId, UnitManager attackerUnitManager, Dravinix.MissileProperty missileProperty, float startSpeed, Vector3 rotateSpeed, UnitManager targetUnitManager, bool isLocal)
    {
        // Config is fetched once and kept, since the same instance is reused from the pool.
        if (planeCommonAttrCfgData == null)
        {
            planeCommonAttrCfgData = CfgDataCollection.GetPlaneCommonAttrCfgData(true);
        }

        FireId = fireId;

        Attacker = attackerUnitManager;
        _attackerCamp = Attacker.Camp;
        AttackerHashCode = Attacker.HashCode;

        TargetUnitManager = targetUnitManager;
        _observeMissileCollider = null;

        ModelManager.SetMissileModel((int) missileProperty.Id);

        FireParticle.Play();

        MissileProperty = missileProperty;

        if (TargetUnitManager != null)
            targetPlane = TargetUnitManager.Action as PlaneActionBase;
        else
            targetPlane = null;

        // Destroy nulls the chunk, so each flight after a Destroy draws a fresh one from the pool.
        if (_chunk == null)
            _chunk = UnityObjectPool.GenericPoolManager<MissileChunk>.CreatePooled(transform.position, Quaternion.identity);
        _chunk.Init(transform);

        _targetInitDiatance = 0;
        var targetTransform = (Transform)null;
        float targetAngle = 0;

        if (targetUnitManager != null)
        {
            // Aims at the keeper's model when the unit has one; hit effects and damage facing make
            // the same choice.
            targetTransform = targetUnitManager.Keeper == null ? targetUnitManager.transform : targetUnitManager.Keeper.Model;
            targetAngle = targetUnitManager.Action.UnitProperty.InterferMissileAngle;
            _targetInitDiatance = Vector3.Distance(targetTransform.position, transform.position);
        }

        // 计算导弹追踪能力
        var missileTraceAbility = missileProperty.TraceAbility;
        var missileAntiInterference = (float)attackerUnitManager.Action.UnitProperty.AntiInterference;

        // The factor never exceeds 1: e.g. anti-interference 0.2 against target angle 0.5 gives
        // 0.7, while anti-interference at or above the target angle leaves the ability unchanged.
        missileTraceAbility *= Mathf.Min(1f + missileAntiInterference - targetAngle, 1f); // 追踪能力修改公式

        if (attackerUnitManager.IsMyself)
        {
            // Only an attacker that IsMyself can get the DFM bonus, and only while the DFM state
            // is something other than None.
            if (DFMStateMachine.dfmStateEnum != DfmStateEnum.None && attackerUnitManager.Action is PlaneActionBase)
            {
                var planeAction = attackerUnitManager.Action as PlaneActionBase;
                missileTraceAbility += planeAction.PlaneProperty.DFMMissileAngleAdd;
            }

            UnitsAudioHelper.PlayClip("Missile_fire_" + missileProperty.Id, transform.position);
        }
        else
            UnitsAudioHelper.PlayClip("Missile_fire2_" + missileProperty.Id, transform.position);

        float rotateTime = 0;
        float downTime = 0;

        // Virtual attackers keep rotate time and down time at 0.
        if (!attackerUnitManager.IsVirtual)
        {
            var rotate_min_time = planeCommonAttrCfgData.MissileRotateMinTime;
            var rotate_max_time = planeCommonAttrCfgData.MissileRotateMaxTime;
            var missile_param_x = planeCommonAttrCfgData.MissileFormulaParamX;
            var missile_param_y = planeCommonAttrCfgData.MissileFormulaParamY;

            rotateTime = rotate_max_time;
            if (_targetInitDiatance > 0)
            {
                // Example: initial distance 1000 with X 200 and Y 400 gives 2 before clamping;
                // with no target the distance is 0 and the maximum is used.
                rotateTime = (_targetInitDiatance - missile_param_x) / missile_param_y;
            }
            rotateTime = Mathf.Clamp(rotateTime, rotate_min_time, rotate_max_time);

            downTime = planeCommonAttrCfgData.MissileDownTime;
        }

        MyCollider.enabled = true;
        MyCollider.isTrigger = true;

        // The collider is a cube whose edge is ColliderSize; its x size is also sent with each
        // damage message.
        MyCollider.size = Vector3.one * missileProperty.ColliderSize;

        FlyTime = 0f;
        // Lifetime is never below 7 seconds, whatever the property says.
        LiveTime = Mathf.Max(7f, missileProperty.LiveTime);

        LocalTrace.SetUp(missileProperty, attackerUnitManager, transform, targetTransform, _targetInitDiatance, rotateTime, downTime, startSpeed, rotateSpeed, missileTraceAbility, this);

        enabled = true;
        // Cleared here because a pooled instance may still carry the flag from its previous
        // flight.
        checkTargetDecoyDone = false;

        BattleContext.AddMissile(this);
    }

    private void Update()
    {
        if (FlyTime < LiveTime)
        {
            CheckDecoy();

            var deltaTime = Time.deltaTime;
            // FlyTime is advanced after Trace, so Trace sees the time elapsed before this frame.
            LocalTrace.Trace(FlyTime, deltaTime);

            FlyTime = FlyTime + deltaTime;
        }
        else
            Destroy();
    }

    /// <summary>
    /// Missile-on-missile hits are ignored in online mode, both on entry and in OnTriggerStay.
    /// </summary>
    private bool IsIgnoreMissileHitMissile
    {
        get
        {
            return BattleContext.IsOnlineMode;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (BattleManager.IsGameOver)
            return;

        // Destroy disables the component, and a disabled missile ignores any trigger events that
        // still arrive.
        if (!enabled)
            return;
        var otherLayer = other.gameObject.layer;
        if (otherLayer == LayerMgr.Layer_Weapon)
        {
            if (!IsIgnoreMissileHitMissile)
            {
                var missileTrace = other.transform.root.GetComponent<MissileTrace>();
                // Only missiles from another camp count; same-camp missiles pass through each
                // other.
                if (missileTrace != null && missileTrace._attackerCamp != _attackerCamp)
                {
                    // 计算两个导弹之间的距离
                    var vecDis = other.transform.position - transform.position;
                    var sqrMagnitude = vecDis.sqrMagnitude;
                    // 直接碰撞
                    if (sqrMagnitude < planeCommonAttrCfgData.M2MTriggerSqrDis)
                    {
                        // When both missiles run this check, only the one with the larger instance
                        // ID plays the explosion, so the pair shows a single effect while each
                        // destroys itself.
                        if (gameObject.GetInstanceID() > other.gameObject.GetInstanceID())
                        {
                            MissileExplosionLong();
                        }
                        Destroy();
                    }
                    // 等待碰撞
                    else
                    {
                        // Too far apart for contact yet; OnTriggerStay rechecks this collider on
                        // every physics step.
                        _observeMissileCollider = other;
                    }
                }
            }
        }
        else if (otherLayer == LayerMgr.Layer_FlameTracer)
        {
            var decoy = other.gameObject.GetComponent<DecoyOne>();
            // Decoys released by this missile's own attacker are passed through; any other decoy
            // detonates it.
            if (decoy != null && decoy.AttackerHashCode == AttackerHashCode)
            {
                return;
            }

            MissileExplosionLong();
            Destroy();
        }
        else if (otherLayer == LayerMgr.Layer_Terrain)
        {
            // 被地面单位发射的导弹，不与建筑互动
            if (Attacker != null && BattleContext.IsGroundUnit(Attacker.UnitType) && other.CompareTag("Building"))
                return;

            Dravinix.ExplosionManager.Inst.MissileExplosion_HitTerrain(transform.position);
            Destroy();
        }
        else if (otherLayer == LayerMgr.Layer_Water)
        {
            var pos = transform.position;
            Dravinix.ExplosionManager.Inst.MissileExplosion_HitWater(pos);
            Destroy();
        }
        else if (otherLayer == LayerMgr.Layer_FightUnit)
        {
            var targetUnitManager = TryGetComponentUnitManager(other.transform);
            // Skips self-hits and non-enemy units; a hit on the local player uses the short
            // explosion at the player's model, and others use the long one.
            if (targetUnitManager != null && targetUnitManager != Attacker && BattleContext.IsEnemyCampCur(targetUnitManager.Camp, _attackerCamp))
            {
                if (targetUnitManager.IsMyself)
                {
                    MissileExplosionShort(targetUnitManager.Keeper == null ? targetUnitManager.transform : targetUnitManager.Keeper.Model);
                }
                else
                {
                    MissileExplosionLong();
                }
                ApplyDamage(targetUnitManager);
                Destroy();
            }
        }
    }

    private UnitManager TryGetComponentUnitManager(Transform objTrans)
    {
        // Falls back to the root so that hits on child colliders still find the unit.
        var result = objTrans.GetComponent<UnitManager>();
        if (result == null)
        {
            result = objTrans.root.GetComponent<UnitManager>();
        }

        return result;
    }

    /// <summary>
    /// Crit applies only when the missile was launched within crit_distance. The angle compares the
    /// missile heading with the reversed target facing, so a head-on meeting gives 0. Example:
    /// X2DamageProbability 0.5 gives a 45 degree cone, where an angle up to 22.5 doubles damage and
    /// an angle up to 45 multiplies it by 1.5.
    /// </summary>
    private float GetDamage(Vector3 missileForward, Vector3 targetForward, out float critMultiplier)
    {
        critMultiplier = 1;

        var damage = MissileProperty.Damage;

        try
        {
            // 开始计算会心
            var crit_distance = planeCommonAttrCfgData.CritBasicDis + MissileProperty.X2DamageProbability*planeCommonAttrCfgData.CritAddDis;
            if (crit_distance > planeCommonAttrCfgData.CritMaxDis)
                crit_distance = planeCommonAttrCfgData.CritMaxDis;

            if (_targetInitDiatance < crit_distance)
            {
                var crit_orientation = ((float) MissileProperty.X2DamageProbability)*0.9f*100f;
                var view_angle = Vector3.Angle(missileForward, -targetForward);
                if (view_angle <= crit_orientation)
                {
                    if (view_angle <= crit_orientation*0.5f)
                    {
                        critMultiplier = 2;
                    }
                    else 
                    {
                        critMultiplier = 1.5f;
                    }

                    damage *= critMultiplier;
                }
            }

            // 导弹燃烧伤害
            if (!Mathf.Approximately(MissileProperty.MissileBurnDamage, 0f) &&
                Random.Range(0f, 1f) < CfgDataCollection.GetPlaneCommonAttrCfgData(true).MissileBurnRate)
            {
                damage += MissileProperty.MissileBurnDamage;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.StackTrace);
        }

        return damage;
    }

    private void ApplyDamage(UnitManager targetUnitManager)
    {
        // In online games ApplyDamageWhere may return before sending; offline, or with value 0,
        // every qualifying hit is sent.
        if (MonoSingletonAC<Photon.GameRoomMgr>.Inst.IsOnlineGame())
        {
            switch (ApplyDamageWhere)
            {
                case 0:
                    break;
                case 1:

                    if (targetUnitManager.UnitManType == UnitManType.Player && !targetUnitManager.IsCurrentPlayer)
                    {
                        var photonUnitAgent = MonoSingleton<Photon.BattlefieldMgr>.Inst.GetUnit(targetUnitManager.HashCode) as PlayerAgent;
                        if (photonUnitAgent != null && !photonUnitAgent.IsInactive)
                        {
                            return;
                        }
                    }
                    break;
                case 2:

                    if ((bool)targetUnitManager.IsCurrentPlayer)
                    {
                        return;
                    }
                    break;
            }
        }

        var targetForward = targetUnitManager.Keeper == null ? targetUnitManager.transform.forward : targetUnitManager.Keeper.Model.forward;
        float critMultiplier;
        var damage = GetDamage(transform.forward, targetForward, out critMultiplier);

        // Keys 208, 121, 122, 123 and 173 carry the same fields as in SetTaregtNullFromTrace.
        _applyDamageParameters[(byte)207] = targetUnitManager.HashCode;

        _applyDamageParameters[(byte)113] = (byte)DamageSource.Missile;
        _applyDamageParameters[(byte)120] = (int)MissileProperty.Id;
        _applyDamageParameters[(byte)106] = damage;
        _applyDamageParameters[(byte)107] = critMultiplier;
        _applyDamageParameters[(byte)208] = AttackerHashCode;
        _applyDamageParameters[(byte)121] = Time.realtimeSinceStartup;
        _applyDamageParameters[(byte)122] = _targetInitDiatance;
        _applyDamageParameters[(byte)123] = transform.forward;
        _applyDamageParameters[(byte)173] = FireId;
        _applyDamageParameters[(byte)124] = targetForward;
        _applyDamageParameters[(byte)221] = MyCollider.size.x;

        Game.CloudContainer.ApplyDamage(_applyDamageParameters);
    }

    private void OnTriggerStay(Collider other)
    {
        if (BattleManager.IsGameOver)
            return;

        if (!enabled)
            return;

        if (IsIgnoreMissileHitMissile)
            return;

        // Only the collider stored by OnTriggerEnter is tracked; unlike on entry there is no
        // instance ID tie-break here, so this missile always plays the explosion.
        if (_observeMissileCollider != null && other == _observeMissileCollider)
        {
            // 计算两个导弹之间的距离
            var vecDis = other.transform.position - transform.position;
            var sqrMagnitude = vecDis.sqrMagnitude;
            // 直接碰撞
            if (sqrMagnitude < planeCommonAttrCfgData.M2MTriggerSqrDis)
            {
                // 销毁导弹自己
                MissileExplosionLong();
                Destroy();
                _observeMissileCollider = null;
            }
        }
    }

    private void MissileExplosionLong()
    {
        Dravinix.ExplosionManager.Inst.MissileExplosion_HitOther(transform.position);
    }

    private void MissileExplosionShort(Transform bindTrans)
    {
        Dravinix.ExplosionManager.Inst.MissileExplosion_HitPlayer(bindTrans.position);
    }

    private void OnTriggerExit(Collider other)
    {
        if (BattleManager.IsGameOver)
            return;

        if (!enabled)
            return;

        // Forgets the observed missile once it leaves the trigger without coming within contact
        // distance.
        if (other == _observeMissileCollider)
        {
            _observeMissileCollider = null;
        }
    }

    private void Destroy()
    {
        enabled = false;

        if (_chunk != null)
        {
            // The chunk is detached from this missile and left to finish its own delayed removal.
            _chunk.DelayDestroy((float)MissileProperty.Speed);
            _chunk = null;
        }

        // Returns the instance to the pool; it stays inert until the next SetUp re-enables it.
        UnityObjectPool.GenericPoolManager<MissileTrace>.DestroyPooled(this);

        BattleContext.RemoveMissile(this);
    }

    void OnDisable()
    {
        // Stops and clears the fire particles whenever the missile is disabled, including through
        // Destroy.
        FireParticle.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
    }

    /// <summary>
    /// Rolls only after the first second of flight, when the target plane has decoys active and the
    /// target is within DecoyEffectDis of the missile.
    /// </summary>
    private void CheckDecoy()
    {
        if (checkTargetDecoyDone)
            return;

        if (targetPlane == null || TargetUnitManager == null)
        {
            return;
        }

        if (FlyTime < 1)
        {
            return;
        }

        if (targetPlane.IsDecoyActive)
        {
            var currentMissilPos = transform.position;
            var vecDis = (TargetUnitManager.Keeper == null ? TargetUnitManager.transform.position : TargetUnitManager.Keeper.Root.position) - currentMissilPos;
            var sqrMag = vecDis.sqrMagnitude;
            var sensorDis = planeCommonAttrCfgData.DecoyEffectDis;

            if (sqrMag > sensorDis * sensorDis)
            {
                return;
            }

            // Set before the closer-than-decoy test, so an early return there also ends all
            // further checks for this flight.
            checkTargetDecoyDone = true;
            var minDis = float.MaxValue;
            foreach (var decoyOne in targetPlane.ActiveDecoyList)
            {
                var decoyPos = decoyOne.transform.position - currentMissilPos;
                var d = decoyPos.magnitude;
                minDis = Mathf.Min(minDis, d);
            }

            var missileDis = Mathf.Sqrt(sqrMag);
            var nearestActiveDecoyDis = targetPlane.GetNearestDecoyDistance();
            if (missileDis < nearestActiveDecoyDis)
            {
                return;
            }

            // Chance is DecoyEffect*2 percent, scaled down when every decoy is farther from the
            // missile than the target: e.g. DecoyEffect 20 gives 40, and at distance 50 with
            // sensor distance 100 that becomes 20.
            var decoyEffect = targetPlane.DecoyEffect * 2;
            if (minDis > missileDis)
            {
                decoyEffect *= missileDis / sensorDis;
            }
            var rad = Random.Range(0f, 100f);
            if (rad < decoyEffect)
            {
                // A successful roll drops the target through LocalTrace.
                LocalTrace.SetTargetNull(true);
            }
        }
    }
}

/*
 * Drives a plane unit that the local client mirrors rather than simulates. Its speed is estimated
 * from how far its transform moves. A pooled smoke effect is shown while HP is low. Each missile
 * slot's model is hidden when a missile leaves it and shown again after MissileModeDisappearTime.
 * InitUnitAction must run first, because it caches the hierarchy keeper that the missile-slot
 * logic and GetMissileFirePosition depend on. Decoy and destroy handling are delegated to
 * PlaneActionBase.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 飞机单位（用镜像坐标系统）
/// </summary>
public class MirrorPlaneAction : PlaneActionBase
{
    /// <summary>
    /// 烟雾
    /// </summary>
    private PlaneSmokeControl _planeSmokeControl;

    /// <summary>
    /// 层级结构脚本
    /// </summary>
    private Dravinix.PlaneHierarchyKeeper _planeHierarchyKeeper;

    /// <summary>
    /// 冒出烟雾的血量阈值
    /// </summary>
    private float _smokeThresholdHP;

    /// <summary>
    /// 当前移动速度
    /// </summary>
    [ShowInInspector(AttributeColor.Peru)]
    private float _nowSpeed;

    private static float MeasureSpeedInterval = 0.1f;
    private float _lastMeasureSpeedTime;

    private Vector3 _lastPosition;

    /// <summary>
    /// 导弹模式消失时间
    /// </summary>
    public float MissileModeDisappearTime = 1f;

    /// <summary>
    /// Whether the owner's transform updates come in steadily; PlaneTransformSync reports it.
    /// </summary>
    public bool IsConnectionSteady { get; private set; } = true;

    public void SetConnectionSteady(bool isConnectionSteady)
    {
        IsConnectionSteady = isConnectionSteady;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    public MirrorPlaneAction()
    {
    }

    #region override function

    /// <summary>
    /// 初始化单位数据
    /// </summary>
    /// <param name="unitManager"></param>
    /// <param name="parameters"></param>
    public override void InitUnitAction(UnitManager unitManager, Dictionary<byte, object> parameters)
    {
        base.InitUnitAction(unitManager, parameters);
        // The cast yields null when the keeper is another type. Update and GetMissileFirePosition
        // then skip all missile-slot handling and fall back to the base position.
        _planeHierarchyKeeper = unitManager.Keeper as Dravinix.PlaneHierarchyKeeper;
    }

    /// <summary>
    /// 构建单位数据
    /// </summary>
    /// <param name="parameters"></param>
    /// <param name="revive"></param>
    public override void BuildUnit(Dictionary<byte, object> parameters, bool revive)
    {
        base.BuildUnit(parameters, revive);
        // Smoke appears below 30% of the plane's configured HP, e.g. HP 1000 gives a threshold of
        // 300.
        _smokeThresholdHP = (float)PlaneProperty.HP * 0.3f;
    }

    /// <summary>
    /// 获取速度
    /// </summary>
    /// <returns></returns>
    public override float GetSpeed()
    {
        // A measured speed near zero, as for a hovering mirror or before a real sample, is
        // replaced by the configured NormalSpeed. Callers such as FireDecoy therefore never get
        // zero.
        if (Mathf.Abs(_nowSpeed) < 0.01f)
        {
            return PlaneProperty.NormalSpeed;
        }

        return _nowSpeed;
    }

    /// <summary>
    /// 销毁单位
    /// </summary>
    public override void DestroyUnit()
    {
        base.DestroyUnit();
        // Returns the smoke effect to its pool so it does not outlive the destroyed plane.
        HidePlaneSmoke();
    }

    /// <summary>
    /// 关闭飞机烟雾
    /// </summary>
    private void HidePlaneSmoke()
    {
        if (_planeSmokeControl != null)
        {
            UnityObjectPool.GenericPoolManager<PlaneSmokeControl>.DestroyPooled(_planeSmokeControl);
            // Clearing the reference lets Update spawn a fresh effect if HP drops low again.
            _planeSmokeControl = null;
        }
    }

    /// <summary>
    /// Update
    /// </summary>
    public override void Update()
    {
        base.Update();
        
        // 计算当前速度
        if (Time.time - _lastMeasureSpeedTime > MeasureSpeedInterval)
        {
            // Sampling only every MeasureSpeedInterval (0.1 s) smooths per-frame jitter. E.g.
            // moving 12 units over 0.12 s gives a speed of 100.
            var elapsed = Time.time - _lastMeasureSpeedTime;
            _lastMeasureSpeedTime = Time.time;
            var currPosition = this.transform.position;
            var distance = Vector3.Distance(currPosition, _lastPosition);
            _lastPosition = currPosition;
            // Distance is divided by the real elapsed time since the last sample, so long frames
            // do not inflate the speed.
            _nowSpeed = distance / elapsed;
        }

        // 判断烟雾
        if (HP < _smokeThresholdHP && _planeSmokeControl == null)
        {
            // The null check above keeps this to one pooled smoke effect per plane at a time.
            _planeSmokeControl =
                UnityObjectPool.GenericPoolManager<PlaneSmokeControl>.CreatePooled(this.transform.position, Quaternion.identity);
            _planeSmokeControl.Target = Keeper.Model;
        }

        // The strict comparisons leave HP exactly at the threshold alone, so the smoke keeps
        // whatever state it had.
        if (HP > _smokeThresholdHP && _planeSmokeControl != null)
        {
            HidePlaneSmoke();
        }
        
        // 更新导弹模式
        if (_planeHierarchyKeeper != null)
        {
            // These checks re-show each slot every frame once its last fire time is older than the
            // window. Slots on the same plane are independent: index 0 is the air-missile slot and
            // index 1 the ground slot.
            if (Time.realtimeSinceStartup - LeftMissileFireTime > MissileModeDisappearTime)
            {
                _planeHierarchyKeeper.SetMissileModeVisible(true, 0, true);
            }

            if (Time.realtimeSinceStartup - RightMissileFireTime > MissileModeDisappearTime)
            {
                _planeHierarchyKeeper.SetMissileModeVisible(true, 0, false);
            }

            if (Time.realtimeSinceStartup - LeftMissileGrFireTime > MissileModeDisappearTime)
            {
                _planeHierarchyKeeper.SetMissileModeVisible(true, 1, true);
            }

            if (Time.realtimeSinceStartup - RightMissileGrFireTime > MissileModeDisappearTime)
            {
                _planeHierarchyKeeper.SetMissileModeVisible(true, 1, false);
            }
        }
    }

    #endregion

    protected override Vector3 GetMissileFirePosition(int weaponId, bool isLeft)
    {
        if (_planeHierarchyKeeper != null)
        {
            // The weapon's configured type chooses the slot: MissileGr maps to index 1, anything
            // else to 0.
            var attr = Dravinix.CfgDataCollection.GetWeaponAttrCfgData(true).GetWeaponAttr(weaponId);
            var isGr = attr.WType == Dravinix.WeaponType.MissileGr;
            var idx = isGr ? 1 : 0;
            if (isLeft)
            {
                // Hiding the slot and stamping its fire time together is what lets Update restore
                // it MissileModeDisappearTime seconds later.
                _planeHierarchyKeeper.SetMissileModeVisible(false, idx, true);
                if (isGr)
                {
                    LeftMissileGrFireTime = Time.realtimeSinceStartup;
                }
                else
                {
                    LeftMissileFireTime = Time.realtimeSinceStartup;
                }
                
                return _planeHierarchyKeeper.LeftMissiles[idx].position;
            }
            else
            {
                _planeHierarchyKeeper.SetMissileModeVisible(false, idx, false);
                if (isGr)
                {
                    RightMissileGrFireTime = Time.realtimeSinceStartup;
                }
                else
                {
                    RightMissileFireTime = Time.realtimeSinceStartup;
                }
                return _planeHierarchyKeeper.RightMissiles[idx].position;
            }
        }
        return base.GetMissileFirePosition(weaponId, isLeft);
    }

    /// <summary>
    /// The parameters are not read; any call fires a full decoy salvo through the base coroutine.
    /// </summary>
    public void DecoyFire(Dictionary<byte, object> parameters)
    {
        DecoyFire_Base();
    }
}

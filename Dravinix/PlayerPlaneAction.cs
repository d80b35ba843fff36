/*
 * Drives the locally controlled plane each frame: it keeps the nearest visible enemy targets for
 * air and ground missiles, runs the cannon's heat and cooling timer, refills energy and armor,
 * updates the energy bar and the visible missile models, and refreshes the weapon properties every
 * few seconds. Player input arrives as Messenger events, which are registered in Awake and removed
 * in OnDestroy. Each shot, decoy or smoke happens locally first and is then reported through
 * Game.CloudContainer in a byte-keyed parameter dictionary. InitUnitAction must run before
 * BuildUnit, because BuildUnit uses the keeper and execute order that InitUnitAction stores. When
 * a paid weapon runs out, the free weapon property passed to BuildUnit replaces it.
 */
using System.Collections.Generic;
using ObscuredTypes;
using UnityEngine;
using Dravinix;

public class PlayerPlaneAction : PlaneActionBase
{
	/// <summary>
	/// Cannon muzzle. When _gunTransform2 also exists, CannonFire alternates shots between the two
	/// muzzles.
	/// </summary>
	private Transform _gunTransform;
	private Transform _gunTransform2;
	/// <summary>
	/// Current energy. Special moves spend it through EnoughEnergyAndNotInSpecialMove and
	/// ReduceEnergy, and EnergyRecover refills it up to PlaneProperty.MaxEnergy.
	/// </summary>
	private ObscuredFloat nowEnergy;
	/// <summary>
	/// Missile mounts taken from the keeper. InternalFireMissile and ReloadMissile use index 0 for
	/// the air missile and index 1 for the ground missile.
	/// </summary>
	private Transform[] _leftMissiles;
	private Transform[] _rightMissiles;
	/// <summary>
	/// Fallback properties from BuildUnit. The Switch methods swap these in when the matching paid
	/// weapon's stock reaches zero.
	/// </summary>
	private Dravinix.MissileProperty freeMissilePropertyToAir;
	private Dravinix.MissileProperty freeMissilePropertyToGround;
	private CannonProperty freeCannonProperty;
	private DecoyProperty freeDecoyProperty;
	/// <summary>
	/// ArmorRecover sets this to Time.time at most once every two seconds while armor is
	/// regenerating.
	/// </summary>
	private float lastSynArmorRecoverTime;
	private const float SynArmorRecoveIntervel = 2f;
	private TargetLockerManager targetLockerManager;
	private UnitManager airMissileGlobalTarget;
	private UnitManager groundMissileGlobalTarget;
	private Transform airMissileLockedTarget;
	private Transform groundMissileLockedTarget;
	/// <summary>
	/// Squared lock ranges, so that ChangeGlobalTargetLikeLocker can compare them with squared
	/// distances and skip the square root. For example, a LockDistance of 1500 gives 2,250,000.
	/// </summary>
	private float airMissileLockDisSqr;
	private float groundMissileLockDisSqr;
	public FlyController flyController;
	private AutoPilotSystem _autoPilotSystem;
	private ExecuteOrder executeOrder;
	private DFMStateMachine dfmStateMachine;
	private PlayerPlaneHierarchyKeeper _keeper;
	private float _lastUpdatePropertyTime;
	/// <summary>
	/// Real-time seconds between ObscuredUpdate passes in Update. The constructor sets it to 2.
	/// </summary>
	private float _obscuredUpdateInterval;
	[ShowInInspector("", AttributeColor.Magenta, false)]
	private ObscuredFloat _cannonLeftTime;
	[ShowInInspector("", AttributeColor.Magenta, false)]
	private bool _isCannonButtonHoldOn;
	/// <summary>
	/// Time.time of the last shot. CannonFire compares it with SparkInterval to pace the shots.
	/// </summary>
	private ObscuredFloat _lastCannonLanchTime;
	[ShowInInspector("", AttributeColor.Magenta, false)]
	private bool _isCannonColing;
	/// <summary>
	/// Number of shots in the current burst. CannonPress resets it, and both the start and finish
	/// events carry it.
	/// </summary>
	private ObscuredInt consumeCannonAmount;
	private bool _isCannonFireLeft;
	private const int FLAG_CANNON_CNT = 10;
	/// <summary>
	/// Ring of the last ten burst ids whose finish event has been sent. The slot is the id modulo
	/// FLAG_CANNON_CNT.
	/// </summary>
	private int[] cannonFireIdFlag;
	/// <summary>
	/// Time.time of the last decoy launch. IsDecoyReady measures the decoy's ColdTime from this
	/// value.
	/// </summary>
	private ObscuredFloat _lastFireDecoyTime;
	private Dictionary<byte, object> ColorSmokeParameters;
	/// <summary>
	/// The energy value most recently sent to the energy bar. SetEnergyBar uses it to detect
	/// changes and sudden drops.
	/// </summary>
	private float _lastEnergy;

	/// <summary>
	/// The plane's name in the plane info table.
	/// </summary>
	public string PlaneName
	{
        get { return DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(PlaneId); }
	}

	/// <summary>
	/// Air-missile lock, set from outside through SetAirMissileLockedTarget. CanDFM, OnDfmBtn and
	/// OnUnitDestroy read it for the dogfight mode.
	/// </summary>
	public Transform LockedTarget
	{
        get {
            return airMissileLockedTarget;
        }
	}

	public Transform GroundMissileLockedTarget
	{
        get {
            return groundMissileLockedTarget;
        }
	}

	/// <summary>
	/// ChangeGlobalTargetLikeLocker recomputes this every frame. It can be null when no enemy is in
	/// range and in view.
	/// </summary>
	public UnitManager AirMissileGlobalTarget
	{
        get {
            return airMissileGlobalTarget;
        }
	}

	public UnitManager GroundMissileGlobalTarget
	{
        get {
            return groundMissileGlobalTarget;
        }

	}

	public void SetAirMissileLockedTarget(Transform target)
	{
        airMissileLockedTarget = target;
	}

	public void SetGroundMissileLockedTarget(Transform target)
	{
        groundMissileLockedTarget = target;
	}

	private void Awake()
	{
        // Listeners are added here and removed in OnDestroy, so the handlers are live for the
        // whole lifetime of the component.
        AddListener();
	}

	private void OnDestroy()
	{
        // If the temporary camera is parented under this plane, it is detached first so that Unity
        // does not destroy it together with the plane's hierarchy.
        if (MonoSingleton<CameraManager>.Exist() && MonoSingleton<CameraManager>.Inst.tempCamera != null && MonoSingleton<CameraManager>.Inst.tempCamera.transform.IsChildOf(base.transform))
        {
            MonoSingleton<CameraManager>.Inst.tempCamera.transform.parent = null;
        }
        RemoveListener();
	}

	public override void Update()
	{
        // CannonFire runs before RecoverCannonLeftTime, so a frame spent firing drains heat time
        // and cannot also refill it.
        AutoChangeTarget();
        CannonFire();
        RecoverCannonLeftTime();
        EnergyRecover();
        ArmorRecover();
        SetEnergyBar();
        ReloadMissile();
        // Uses realtimeSinceStartup, so this periodic property refresh keeps its pace even when
        // the time scale changes.
        if (Time.realtimeSinceStartup - _lastUpdatePropertyTime > _obscuredUpdateInterval)
        {
            if (PlaneProperty != null)
            {
                PlaneProperty.ObscuredUpdate();
            }
            if (MissilePropertyToAir != null)
            {
                MissilePropertyToAir.ObscuredUpdate();
            }
            if (MissilePropertyToGround != null)
            {
                MissilePropertyToGround.ObscuredUpdate();
            }
            if (DecoyProperty != null)
            {
                DecoyProperty.ObscuredUpdate();
            }
            if (CannonProperty != null)
            {
                CannonProperty.ObscuredUpdate();
            }
            _lastUpdatePropertyTime = Time.realtimeSinceStartup;
        }
	}

	public override void InitUnitAction(UnitManager unitManager, Dictionary<byte, object> parameters)
	{
        base.InitUnitAction(unitManager, parameters);
        // The cast assumes a PlayerPlaneHierarchyKeeper. Every line that follows dereferences
        // _keeper or objects taken from it.
        _keeper = Keeper as PlayerPlaneHierarchyKeeper;
        flyController = _keeper.FlyController;
        _autoPilotSystem = flyController.pilotSystem;
        executeOrder = _keeper.ExecuteOrder;
        dfmStateMachine = _keeper.DFMStateMachine;
        targetLockerManager = _keeper.TargetLockerManager;
        // The DFM state machine receives its back-reference before the execute order is awakened.
        dfmStateMachine.playerPlaneAction = this;
        executeOrder.AwakeExecuteOrder();
	}

	/// <summary>
	/// Takes the plane's and weapons' properties (the free weapons too) and the mounts of the model
	/// the keeper fitted, swaps in free weapons that ran out, then starts flight (ExecuteOrder sets
	/// the fly parameters before DoStart), gives back the last life's tilt and hands the missiles
	/// to the locker.
	/// </summary>
	public override void BuildUnit(Dictionary<byte, object> parameters, bool revive)
	{
        // The base call runs first because it sets UnitProperty, which the next line casts.
        base.BuildUnit(parameters, revive);
        PlaneProperty = UnitProperty as Dravinix.PlaneProperty;
        PlaneId = PlaneProperty.Id;
        // The dictionary indexer throws if a key is missing. A value of the wrong type becomes
        // null through the as cast.
        MissilePropertyToAir = parameters[(byte)HashCodeMgr.NetEventParam.Index.MissileProperty] as Dravinix.MissileProperty;
        MissilePropertyToGround = parameters[(byte)HashCodeMgr.NetEventParam.Index.MissileGrProperty] as Dravinix.MissileProperty;
        CannonProperty = parameters[(byte)HashCodeMgr.NetEventParam.Index.CannonProperty] as CannonProperty;
        DecoyProperty = parameters[(byte)HashCodeMgr.NetEventParam.Index.DecoyProperty] as DecoyProperty;
        freeMissilePropertyToAir = parameters[(byte)HashCodeMgr.NetEventParam.Index.FreeMissileProperty] as Dravinix.MissileProperty;
        freeMissilePropertyToGround = parameters[(byte)HashCodeMgr.NetEventParam.Index.FreeMissileGrProperty] as Dravinix.MissileProperty;
        freeCannonProperty = parameters[(byte)HashCodeMgr.NetEventParam.Index.FreeCannonProperty] as CannonProperty;
        freeDecoyProperty = parameters[(byte)HashCodeMgr.NetEventParam.Index.FreeDecoyProperty] as DecoyProperty;
        _gunTransform = _keeper.CannonGun;
        _gunTransform2 = _keeper.CannonGun2;
        _leftMissiles = _keeper.LeftMissiles;
        _rightMissiles = _keeper.RightMissiles;
        // Must run after the properties and mounts are assigned, because a switch refits the model
        // through _keeper and refreshes the locker parameters.
        TrySwitchWeapon();
        executeOrder.StartOfExecuteOrder();
        // Restores the input tilt that RecordInputAcceleration stored when the previous life ended
        // in DestroyUnit.
        RecoverInputAcceleration();
        // Runs after any weapon switch, so the lock ranges and the locker follow the missiles
        // actually fitted.
        RefreshTargetLockerManagerPara();
	}

	/// <summary>
	/// Sets the base speed and agility, then applies the config-file and dynamic arguments. The
	/// last assignment overwrites the rotate speed on both axes with PlaneProperty.RotateSpeed,
	/// whatever the config set.
	/// </summary>
	private void SetUpFlyController()
	{
        flyController.planeSpeed = PlaneProperty.NormalSpeed;
        flyController.agility = PlaneProperty.RotateSpeed;
        FlySystemParamsSetter flySystemParamsSetter = new FlySystemParamsSetter(new EFFlyCfgDataProvider());
        flySystemParamsSetter.ApplyArgsFromConfigFile(flyController);
        flySystemParamsSetter.ApplyDynamicArgs(flyController);
        flyController.flyParams.planeRotateSpeed = Vector2.one * PlaneProperty.RotateSpeed;
	}

	public bool CanDFM()
	{
        // Needs an air lock inside the squared range DFMStateMachine.DfmSqrDis while the secondary
        // camera is not active.
        return LockedTarget != null && Vector3.SqrMagnitude(LockedTarget.position - base.transform.position) < DFMStateMachine.DfmSqrDis && !MonoSingleton<CameraManager>.Inst.IsCurCam(CameraType.SecCam);
	}

	public void RefreshTargetLockerManagerPara()
	{
        // Recomputes the squared lock ranges before the current missile properties are handed to
        // the locker.
        RefreshMissileAttrValue();
        if (targetLockerManager != null)
        {
            targetLockerManager.SetPara(this, MissilePropertyToAir, MissilePropertyToGround);
        }
	}

	private void RefreshMissileAttrValue()
	{
        if (MissilePropertyToAir != null)
        {
            airMissileLockDisSqr = Mathf.Pow(MissilePropertyToAir.LockDistance, 2f);
        }
        if (MissilePropertyToGround != null)
        {
            groundMissileLockDisSqr = Mathf.Pow(MissilePropertyToGround.LockDistance, 2f);
        }
	}

	public float GetEnergyProgress()
	{
        // The ratio is clamped to 0..1 and rounded to two decimals. For example, 37 of 120 energy
        // gives 0.3083, which becomes 0.31.
        return (float)System.Math.Round(Mathf.Clamp((float)nowEnergy / (float)PlaneProperty.MaxEnergy, 0f, 1f), 2);
	}

	public bool HasEnegyToSpecialMove()
	{
        // True when energy covers the cheapest of the three move costs. It compares against the
        // raw config values, without the MotionConsumeReduce discount used in
        // EnoughEnergyAndNotInSpecialMove.
        return nowEnergy >= Mathfx.Min(Dravinix.CfgDataCollection.GetPlaneCommonAttrCfgData(true).ClimboutConsumption, Dravinix.CfgDataCollection.GetPlaneCommonAttrCfgData(true).BackRollConsumption, Dravinix.CfgDataCollection.GetPlaneCommonAttrCfgData(true).HoriRollConsumption);
	}

	public bool HasEnergy()
	{
        return nowEnergy > 0f;
	}

	public void ReduceEnergy(float deltaVal)
	{
        // There is no lower clamp, so energy can go below zero. HasEnergy then reports false until
        // EnergyRecover brings it back up.
        nowEnergy -= deltaVal;
	}

	/// <summary>
	/// Each switch swaps in the free property and refits the model. The missile switches also
	/// refresh the locker, so the lock range follows the new missile.
	/// </summary>
	private void SwitchAirMissile()
	{
        MissilePropertyToAir = freeMissilePropertyToAir;
        _keeper.AssemblyMissile((int)MissilePropertyToAir.Id, (int)PlaneProperty.Id, false);
        RefreshTargetLockerManagerPara();
	}

	private void SwitchGroundMissile()
	{
        MissilePropertyToGround = freeMissilePropertyToGround;
        _keeper.AssemblyMissileGr((int)MissilePropertyToGround.Id, (int)PlaneProperty.Id, false);
        RefreshTargetLockerManagerPara();
	}

	private void SwitchCannon()
	{
        CannonProperty = freeCannonProperty;
        _keeper.AssemblyGunFire((int)CannonProperty.Id, (int)PlaneProperty.Id);
	}

	private void SwitchDecoy()
	{
        // Only the property changes here. Unlike the other switches, no model is refitted.
        DecoyProperty = freeDecoyProperty;
	}

	/// <summary>
	/// Nothing is switched in the tutorial. Otherwise ground missile, air missile, cannon and decoy
	/// are checked in that order, and each non-free weapon whose profile amount is zero or below is
	/// replaced by its free counterpart.
	/// </summary>
	private void TrySwitchWeapon()
	{
        if (IsInTutorial())
        {
            return;
        }
        int id = (int)MissilePropertyToGround.Id;
        WeaponPriceCfgData weaponPriceCfgData = CfgDataCollection.GetWeaponPriceCfgData(true);
        if (!weaponPriceCfgData.IsFreeWeapon(id))
        {
            int amount = ProfileMgr.WeaponProfile.GetAmount(id);
            if (amount <= 0)
            {
                SwitchGroundMissile();
            }
        }
        id = (int)MissilePropertyToAir.Id;
        if (!weaponPriceCfgData.IsFreeWeapon(id))
        {
            int amount = ProfileMgr.WeaponProfile.GetAmount(id);
            if (amount <= 0)
            {
                SwitchAirMissile();
            }
        }
        id = (int)CannonProperty.Id;
        if (!weaponPriceCfgData.IsFreeWeapon(id))
        {
            int amount = ProfileMgr.WeaponProfile.GetAmount(id);
            if (amount <= 0)
            {
                SwitchCannon();
            }
        }
        id = (int)DecoyProperty.Id;
        if (!weaponPriceCfgData.IsFreeWeapon(id))
        {
            int amount = ProfileMgr.WeaponProfile.GetAmount(id);
            if (amount <= 0)
            {
                SwitchDecoy();
            }
        }
	}

	public override void DestroyUnit()
	{
        base.DestroyUnit();
        // Setting a large negative time makes IsDecoyReady true immediately after a revive.
        _lastFireDecoyTime = -1000f;
        _isCannonColing = false;
        // If the cannon was held when the plane died, the open burst is closed so its finish event
        // is still reported.
        if (_isCannonButtonHoldOn)
        {
            _isCannonButtonHoldOn = false;
            SendFinishCannonFireEvent();
        }
        Messenger.Broadcast("MSG_SwitchWatchCamera");
        // Saves the input tilt, which BuildUnit restores on the next life through
        // RecoverInputAcceleration.
        RecordInputAcceleration();
        executeOrder.ResetAllAfterDestoryUnit();
	}

	public bool IsAerobatic()
	{
        return flyController.isAerobatic;
	}

	[ShowInInspector("", AttributeColor.Magenta, false)]
	public bool IsCannonFiring
	{
        get {
            return _isCannonButtonHoldOn && _cannonLeftTime > 0f;
        }
	}

	/// <summary>
	/// While the trigger is held and heat time remains, the time drains by deltaTime and a shot
	/// fires every SparkInterval. Running out while held sends the finish event and schedules
	/// cooling, and releasing at zero only schedules cooling. For example, with HotTime 3 and
	/// SparkInterval 0.1, about 30 shots fire before the cannon cools for ColdTime.
	/// </summary>
	public void CannonFire()
	{
        if (_isCannonButtonHoldOn)
        {
            if (_cannonLeftTime > 0f)
            {
                _cannonLeftTime -= Time.deltaTime;
                // At most one shot per frame, so a frame longer than SparkInterval fires fewer
                // shots than the interval implies.
                if (Time.time - _lastCannonLanchTime > CannonProperty.SparkInterval)
                {
                    _lastCannonLanchTime = Time.time;
                    if (_gunTransform2 != null)
                    {
                        // Fires from the muzzle chosen by _isCannonFireLeft, then flips the flag
                        // so the next shot comes from the other gun.
                        CannonFire_Base(UnitManager, CannonProperty, _isCannonFireLeft ? _gunTransform.position : _gunTransform2.position, _isCannonFireLeft ? _gunTransform.rotation : _gunTransform2.rotation, (int)LastCannonFireId, true);
                        _isCannonFireLeft = !_isCannonFireLeft;
                    }
                    else
                    {
                        CannonFire_Base(UnitManager, CannonProperty, _gunTransform.position, _gunTransform.rotation, (int)LastCannonFireId, true);
                    }
                    Messenger<int>.Broadcast("PlayerFireCannon", (int)CannonProperty.Id);
                    FightConsumeMgr.ConsumeWeapon((int)CannonProperty.Id, 1);
                    // In the tutorial or with a free cannon, Count is not decremented, so that
                    // cannon never runs out. consumeCannonAmount still counts every shot.
                    bool flag = IsInTutorial() || CfgDataCollection.GetWeaponPriceCfgData(true).IsFreeWeapon((int)CannonProperty.Id);
                    consumeCannonAmount += 1;
                    if (!flag)
                    {
                        CannonProperty.Count -= 1;
                        // When stock runs out, the burst is closed and heat time is zeroed before
                        // switching to the free cannon. On the next frame the held-but-empty
                        // branch starts cooling.
                        if (CannonProperty.Count <= 0)
                        {
                            SendFinishCannonFireEvent();
                            _cannonLeftTime = 0f;
                            SwitchCannon();
                        }
                    }
                }
            }
            else if (!_isCannonColing)
            {
                SendFinishCannonFireEvent();
                _isCannonColing = true;
                // Invoke looks the method up by name, so renaming CannonColingCompleted would
                // silently break cooling.
                Invoke("CannonColingCompleted", CannonProperty.ColdTime);
            }
        }
        else if (_cannonLeftTime <= 0f && !_isCannonColing)
        {
            _isCannonColing = true;
            Invoke("CannonColingCompleted", CannonProperty.ColdTime);
        }
        // The muzzle effect follows IsCannonFiring every frame.
        _keeper.SwithGunFire(IsCannonFiring);
	}

	private void SendFinishCannonFireEvent()
	{
        // A burst's finish event is sent only once. For example, id 23 maps to slot 3, so a second
        // call for burst 23 returns early, and burst 33 later overwrites slot 3.
        int num = (int)LastCannonFireId;
        int num2 = num % FLAG_CANNON_CNT;
        int num3 = cannonFireIdFlag[num2];
        if (num3 == num)
        {
            return;
        }
        cannonFireIdFlag[num2] = num;
        // Uses the same keys as the start event in CannonPress, with the 127 entry set to false
        // instead of true. The remaining heat time and shot count are reported as well.
        CannonFireParameters[207] = UnitManager.HashCode;
        CannonFireParameters[120] = (int)CannonProperty.Id;
        CannonFireParameters[127] = false;
        CannonFireParameters[121] = Time.realtimeSinceStartup;
        CannonFireParameters[128] = (float)_cannonLeftTime;
        CannonFireParameters[173] = num;
        CannonFireParameters[129] = (int)consumeCannonAmount;
        Game.CloudContainer.CannonFire(CannonFireParameters);
	}

	public void RecoverCannonLeftTime()
	{
        // Refills only while not firing and above zero, since zero means the cannon is waiting for
        // cooling. The refill runs one-to-one with time, so releasing at 1.2 with HotTime 3 takes
        // 1.8 s to fill.
        if (!IsCannonFiring && _cannonLeftTime > 0f)
        {
            _cannonLeftTime += Time.deltaTime;
            if (_cannonLeftTime > CannonProperty.HotTime)
            {
                _cannonLeftTime = CannonProperty.HotTime;
            }
        }
	}

	private void CannonColingCompleted()
	{
        _isCannonColing = false;
        // Refills heat time completely. If the trigger is still held, the press is replayed, which
        // opens a new burst with a new fire id.
        _cannonLeftTime = CannonProperty.HotTime;
        if (_isCannonButtonHoldOn)
        {
            CannonPress(true);
        }
	}

	public override float GetSpeed()
	{
        // The reported speed includes the gravity component from the power system.
        return ((float)flyController.powerSystem.currentSpeed + (float)flyController.powerSystem.currentGravitySpeed);
	}

	/// <summary>
	/// Only missile damage taken during aerobatics is reduced, by a flat DamageReduce with a floor
	/// of zero. For example, 50 damage with a reduction of 20 gives 30 and reports 20, while 15
	/// damage gives 0 and reports 15.
	/// </summary>
	private float ModifyDamage(float originDamage, Dravinix.DamageSource damageSource, out float damageReduce)
	{
        damageReduce = 0f;
        float num = originDamage;
        if (damageSource == Dravinix.DamageSource.Missile && flyController.isAerobatic)
        {
            num = Mathf.Max(num - PlaneProperty.DamageReduce, 0f);
            damageReduce = originDamage - num;
        }
        return num;
	}

	public override void ApplyDamage(int attackerHashCode, float damage, Dravinix.DamageSource damageSource, out float damageReduce)
	{
        damage = ModifyDamage(damage, damageSource, out damageReduce);
        float num = 0f;
        // The base class's own reduction output is discarded, so callers see only the aerobatic
        // reduction.
        base.ApplyDamage(attackerHashCode, damage, damageSource, out num);
	}

	private void AddListener()
	{
        // Each registration has a matching removal in RemoveListener with the same event name and
        // handler.
        Messenger<bool>.AddListener("CannonPress", CannonPress);
        Messenger.AddListener("MissileFire1", OnMissileFire1);
        Messenger.AddListener("MissileFire2", OnMissileFire2);
        Messenger.AddListener("DecoyFire", OnDecoyFire);
        Messenger.AddListener("DfmBtn", OnDfmBtn);
        Messenger<UnitManager>.AddListener("UnitDestroy", OnUnitDestroy);
	}

	private void RemoveListener()
	{
        Messenger<bool>.RemoveListener("CannonPress", CannonPress);
        Messenger.RemoveListener("MissileFire1", OnMissileFire1);
        Messenger.RemoveListener("MissileFire2", OnMissileFire2);
        Messenger.RemoveListener("DecoyFire", OnDecoyFire);
        Messenger.RemoveListener("DfmBtn", OnDfmBtn);
        Messenger<UnitManager>.RemoveListener("UnitDestroy", OnUnitDestroy);
	}

	private void CannonPress(bool isPressed)
	{
        // Presses and releases are ignored while the plane is dead.
        if (!IsAlive)
        {
            return;
        }
        if (isPressed)
        {
            // A press during cooling, when heat time is zero, is ignored. CannonColingCompleted
            // replays the press if the trigger is still down.
            if (_cannonLeftTime <= 0f)
            {
                return;
            }
            // Starts a new burst: the shot count resets, the fire id increments, and a start event
            // with 127 set to true is reported.
            consumeCannonAmount = 0;
            _isCannonButtonHoldOn = true;
            LastCannonFireId += 1;
            CannonFireParameters[207] = UnitManager.HashCode;
            CannonFireParameters[120] = (int)CannonProperty.Id;
            CannonFireParameters[127] = true;
            CannonFireParameters[121] = Time.realtimeSinceStartup;
            CannonFireParameters[128] = (float)_cannonLeftTime;
            CannonFireParameters[173] = (int)LastCannonFireId;
            CannonFireParameters[129] = (int)consumeCannonAmount;
            Game.CloudContainer.CannonFire(CannonFireParameters);
        }
        else if (_isCannonButtonHoldOn)
        {
            SendFinishCannonFireEvent();
            _isCannonButtonHoldOn = false;
        }
	}

	private void OnDfmBtn()
	{
        // Toggles the dogfight mode. When idle, it begins if CanDFM passes, or else shows a tip
        // for no lock or for a lock that is out of range or viewed from the secondary camera. When
        // active, it exits.
        if (DFMStateMachine.dfmStateEnum == DfmStateEnum.None)
        {
            if (CanDFM())
            {
                Messenger.Broadcast("DfmBegin");
            }
            else if (LockedTarget == null)
            {
                MonoSingleton<TextManager>.Inst.ShowDFMTip(LanguageManager.GetValue("DFMMsg1"));
            }
            else
            {
                MonoSingleton<TextManager>.Inst.ShowDFMTip(LanguageManager.GetValue("DFMMsg2"));
            }
        }
        else
        {
            Messenger.Broadcast("DfmExit");
        }
	}

	private void OnDecoyFire()
	{
        // Fires when the decoy cooldown has passed, then reports the launch and decrements Count
        // on every launch. Only a non-free decoy at zero or below is swapped for the free one.
        if (IsDecoyReady)
        {
            LastDecoyFireId += 1;
            DecoyFire_Base();
            _lastFireDecoyTime = Time.time;
            DecoyFireParameters[207] = UnitManager.HashCode;
            DecoyFireParameters[120] = (int)DecoyProperty.Id;
            DecoyFireParameters[121] = Time.realtimeSinceStartup;
            DecoyFireParameters[173] = (int)LastDecoyFireId;
            DecoyProperty count = DecoyProperty;
            count.Count -= 1;
            FightConsumeMgr.ConsumeWeapon((int)DecoyProperty.Id, 1);
            Game.CloudContainer.DecoyFire(DecoyFireParameters);
            if (!CfgDataCollection.GetWeaponPriceCfgData(true).IsFreeWeapon((int)DecoyProperty.Id) && DecoyProperty.Count <= 0)
            {
                SwitchDecoy();
            }
        }
	}

	/// <summary>
	/// Returns 1 when a new smoke starts, 2 when an active running smoke is paused, and 3 when a
	/// paused smoke resumes. A missing or inactive smoke for this color is replaced by a pooled one
	/// attached to the SP mount, or to the plane if that mount is null.
	/// </summary>
	public int DoReleaseColorSmoke(int colorId)
	{
        int num = 0;
        ColorSmoke colorSmoke = null;
        bool flag = true;
        if (colorSmokeDic.TryGetValue(colorId, out colorSmoke) && colorSmoke.IsActive)
        {
            // The code is chosen from the state before toggling: a paused smoke gives 3 and is
            // resumed, a running one gives 2 and is paused.
            num = (colorSmoke.IsPause ? 3 : 2);
            colorSmoke.PauseEffect(!colorSmoke.IsPause);
            flag = false;
        }
        if (flag)
        {
            Transform transform = ((PlaneHierarchyKeeper)Keeper).SP;
            transform = (transform == null ? base.transform : transform);
            colorSmoke = UnityObjectPool.GenericPoolManager<ColorSmoke>.CreatePooled(base.transform.position, Quaternion.identity);
            float colorSmokeSustain = CfgDataCollection.GetMiscCfgData(true).ColorSmokeSustain;
            colorSmoke.StartEffect(UnitManager, transform, colorId, colorSmokeSustain);
            colorSmokeDic[colorId] = colorSmoke;
            num = 1;
        }
        if (colorSmoke != null)
        {
            ColorSmokeParameters[207] = UnitManager.HashCode;
            ColorSmokeParameters[205] = colorId;
            ColorSmokeParameters[121] = Time.realtimeSinceStartup;
            ColorSmokeParameters[213] = num;
            // Reports the smoke's remaining time together with the action code.
            ColorSmokeParameters[128] = colorSmoke.Remain;
            Game.CloudContainer.ReleaseColorSmoke(ColorSmokeParameters);
        }
        return num;
	}

	private void OnMissileFire1()
	{
        MissileFire(WeaponType.Missile);
	}

	private void OnMissileFire2()
	{
        MissileFire(WeaponType.MissileGr);
	}

	/// <summary>
	/// Fires one missile per locked target, each subject to the reload check, or a single missile
	/// with no target when nothing is locked. With three targets and both sides reloaded, the first
	/// fires left, the second right, and the third is blocked by reload, assuming a positive
	/// ReloadTime.
	/// </summary>
	private void MissileFire(WeaponType missileType)
	{
        if (!IsAlive)
        {
            return;
        }
        List<MissileTarget> list = ((missileType != WeaponType.MissileGr) ? targetLockerManager.GetAirTargets() : targetLockerManager.GetGroundTargets());
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                MissileTarget missileTarget = list[i];
                InternalFireMissile(missileType, missileTarget.UnitManager);
            }
            return;
        }
        InternalFireMissile(missileType, null);
	}

	private void OnUnitDestroy(UnitManager unitManager)
	{
        // Leaves the dogfight mode when the destroyed unit is the current air lock.
        if (LockedTarget != null && unitManager.transform == LockedTarget && DFMStateMachine.dfmStateEnum != DfmStateEnum.None)
        {
            Messenger.Broadcast("DfmExit");
        }
	}

	[ShowInInspector("", AttributeColor.Magenta, false)]
	private bool LeftMissileReloaded
	{
        get {
            // Reloaded when strictly more than ReloadTime has passed since that side's last
            // launch.
            return Time.time - LeftMissileFireTime > MissilePropertyToAir.ReloadTime;
        }
	}

	[ShowInInspector("", AttributeColor.Magenta, false)]
	private bool RightMissileReloaded
	{
        get {
            return Time.time - RightMissileFireTime > MissilePropertyToAir.ReloadTime;
        }
	}

	[ShowInInspector("", AttributeColor.Magenta, false)]
	private bool LeftMissileGrReloaded
	{
        get {
            return Time.time - LeftMissileGrFireTime > MissilePropertyToGround.ReloadTime;
        }
	}

	[ShowInInspector("", AttributeColor.Magenta, false)]
	private bool RightMissileGrReloaded
	{
        get {
            return Time.time - RightMissileGrFireTime > MissilePropertyToGround.ReloadTime;
        }

	}

	[ShowInInspector("", AttributeColor.Magenta, false)]
	public bool IsMissileReady
	{
        get {
            // Ready when either side has reloaded.
            return LeftMissileReloaded || RightMissileReloaded;
        }
	}

	[ShowInInspector("", AttributeColor.Magenta, false)]
	public bool IsMissileGrReady
	{
        get {
            return LeftMissileGrReloaded || RightMissileGrReloaded;
        }
	}

	[ShowInInspector("", AttributeColor.Magenta, false)]
	public bool IsDecoyReady
	{
        get {
            return Time.time - _lastFireDecoyTime > DecoyProperty.ColdTime;
        }
	}

	public bool InSpeedUp
	{
        get {
            return flyController.powerState == PowerState.SpeedUp;
        }
	}

	public bool InSpeedDown
	{
        get {
            return flyController.powerState == PowerState.SpeedDown;
        }
	}

	public bool IsAutoPilot
	{
        get {
            return _autoPilotSystem.isAutoPiloting;
        }
	}

	public float GetCannonProgress()
	{
        // Fraction of heat time used: 0 when full and 1 when empty. For example, HotTime 4 with 1
        // second left gives 0.75.
        return Mathf.Clamp01(((float)CannonProperty.HotTime - (float)_cannonLeftTime) / (float)CannonProperty.HotTime);
	}

	private bool IsInTutorial()
	{
        return BattleContext.GameMode == GameMode.TUTORIAL;
	}

	private void InternalFireMissile(WeaponType missileType, UnitManager missileTarget)
	{
        // At least one side of the chosen missile type must have reloaded. The left side is
        // preferred when both are ready.
        bool flag = missileType == WeaponType.Missile ? (LeftMissileReloaded || RightMissileReloaded) : (LeftMissileGrReloaded || RightMissileGrReloaded);
        if (flag)
        {
            float currentSpeed = flyController.powerSystem.currentSpeed;
            Vector3 currentRotateSpeed = flyController.flySystem.currentRotateSpeed;
            Dravinix.MissileProperty missileProperty = ((missileType == WeaponType.MissileGr) ? MissilePropertyToGround : MissilePropertyToAir);
            if (missileType == WeaponType.Missile)
            {
                // Air missiles use mount slot 0 on each side. The missile leaves from the mount
                // position with the plane's rotation.
                Transform transform = _leftMissiles[0];
                Transform transform2 = _rightMissiles[0];
                LastMissileFireId += 1;
                MissileFireParameters[173] = (int)LastMissileFireId;
                if (LeftMissileReloaded)
                {
                    MissileFireParameters[125] = true;
                    MissileFire_Base((int)LastMissileFireId, UnitManager, missileProperty, currentSpeed, currentRotateSpeed, transform.position, base.transform.rotation, missileTarget, true);
                    LeftMissileFireTime = Time.time;
                }
                else
                {
                    MissileFireParameters[125] = false;
                    MissileFire_Base((int)LastMissileFireId, UnitManager, missileProperty, currentSpeed, currentRotateSpeed, transform2.position, base.transform.rotation, missileTarget, true);
                    RightMissileFireTime = Time.time;
                }
                // Only air missile launches broadcast PlayerFireMissile.
                Messenger<int>.Broadcast("PlayerFireMissile", (int)missileProperty.Id);
            }
            else
            {
                Transform transform = _leftMissiles[1];
                Transform transform2 = _rightMissiles[1];
                LastMissileGrFireId += 1;
                MissileFireParameters[173] = (int)LastMissileGrFireId;
                if (LeftMissileGrReloaded)
                {
                    MissileFireParameters[125] = true;
                    MissileFire_Base((int)LastMissileGrFireId, UnitManager, missileProperty, currentSpeed, currentRotateSpeed, transform.position, base.transform.rotation, missileTarget, true);
                    LeftMissileGrFireTime = Time.time;
                }
                else
                {
                    MissileFireParameters[125] = false;
                    MissileFire_Base((int)LastMissileGrFireId, UnitManager, missileProperty, currentSpeed, currentRotateSpeed, transform2.position, base.transform.rotation, missileTarget, true);
                    RightMissileGrFireTime = Time.time;
                }
            }
            // These keys are shared by both types and are filled after the side branch. Entry 209
            // holds the target's hash, or 0 for a missile with no target.
            MissileFireParameters[207] = UnitManager.HashCode;
            MissileFireParameters[120] = (int)missileProperty.Id;
            MissileFireParameters[121] = Time.realtimeSinceStartup;
            MissileFireParameters[209] = (missileTarget != null ? missileTarget.HashCode : 0);
            int num2 = (int)missileProperty.Id;
            Game.CloudContainer.MissileFire(MissileFireParameters);
            // The tutorial neither decrements Count nor records consumption.
            if (!IsInTutorial())
            {
                missileProperty.Count -= 1;
                FightConsumeMgr.ConsumeWeapon(num2, 1);
            }
            // The switch decision uses the profile amount, not the property's Count.
            if (!IsInTutorial() && !CfgDataCollection.GetWeaponPriceCfgData(true).IsFreeWeapon(num2))
            {
                int amount = ProfileMgr.WeaponProfile.GetAmount(num2);
                if (amount <= 0)
                {
                    if (missileType == WeaponType.MissileGr)
                    {
                        SwitchGroundMissile();
                    }
                    else if (missileType == WeaponType.Missile)
                    {
                        SwitchAirMissile();
                    }
                }
            }
        }
	}

	private void ReloadMissile()
	{
        if (_keeper != null)
        {
            // Slot 0 is the air missile and slot 1 the ground missile, with true for the left side
            // and false for the right. A model shows once its side has reloaded.
            _keeper.SetMissileModeVisible(LeftMissileReloaded, 0, true);
            _keeper.SetMissileModeVisible(LeftMissileGrReloaded, 1, true);
            _keeper.SetMissileModeVisible(RightMissileReloaded, 0, false);
            _keeper.SetMissileModeVisible(RightMissileGrReloaded, 1, false);
        }
	}

	/// <summary>
	/// Keeps each current target if it is alive, its root is within lock range, and it is in camera
	/// view. Otherwise it scans for the nearest visible enemy lockable by that missile type. The
	/// range shrinks as matches are found: with range 1000, units at 800 and then 600 pick 800
	/// first and end on 600.
	/// </summary>
	private void ChangeGlobalTargetLikeLocker()
	{
        UnitManager unitManager = null;
        UnitManager unitManager2 = null;
        float num = airMissileLockDisSqr;
        float num2 = groundMissileLockDisSqr;
        if (airMissileGlobalTarget != null && airMissileGlobalTarget.IsAlive)
        {
            Transform root = ((!airMissileGlobalTarget.Keeper) ? null : airMissileGlobalTarget.Keeper.Root);
            if ((bool)root)
            {
                float sqrMagnitude = Vector3.SqrMagnitude(root.position - base.transform.position);
                if (sqrMagnitude <= num && Utils.IsObjInCameraView(root, MonoSingleton<CameraManager>.Inst.CurrentCamera))
                {
                    unitManager = airMissileGlobalTarget;
                }
            }
        }
        if (groundMissileGlobalTarget != null && groundMissileGlobalTarget.IsAlive)
        {
            Transform root2 = ((!groundMissileGlobalTarget.Keeper) ? null : groundMissileGlobalTarget.Keeper.Root);
            if ((bool)root2)
            {
                float sqrMagnitude2 = Vector3.SqrMagnitude(root2.position - base.transform.position);
                if (sqrMagnitude2 <= num2 && Utils.IsObjInCameraView(root2, MonoSingleton<CameraManager>.Inst.CurrentCamera))
                {
                    unitManager2 = groundMissileGlobalTarget;
                }
            }
        }
        // The scan runs only when the kept target failed, so a valid target stays selected even if
        // a closer one appears.
        if (null == unitManager)
        {
            List<UnitManager> allUnits = BattleContext.GetAllUnits();
            for (int i = 0; i < allUnits.Count; i++)
            {
                UnitManager unitManager3 = allUnits[i];
                if (null != unitManager3 && !(unitManager3 == UnitManager) && unitManager3.IsAlive && !BattleContext.IsPlayerTeamate(unitManager3.Camp) && unitManager3.targetManager.CanBeLockedBy(MissilePropertyToAir.TargetType))
                {
                    Transform transform = unitManager3.transform;
                    float sqrMagnitude3 = Vector3.SqrMagnitude(transform.position - base.transform.position);
                    if (sqrMagnitude3 <= num && Utils.IsObjInCameraView(transform, MonoSingleton<CameraManager>.Inst.CurrentCamera))
                    {
                        num = sqrMagnitude3;
                        unitManager = unitManager3;
                    }
                }
            }
        }
        if (null == unitManager2)
        {
            List<UnitManager> allUnits2 = BattleContext.GetAllUnits();
            for (int j = 0; j < allUnits2.Count; j++)
            {
                UnitManager unitManager4 = allUnits2[j];
                if (null != unitManager4 && !(unitManager4 == UnitManager) && unitManager4.IsAlive && !BattleContext.IsPlayerTeamate(unitManager4.Camp) && unitManager4.targetManager.CanBeLockedBy(MissilePropertyToGround.TargetType))
                {
                    Transform transform2 = unitManager4.transform;
                    float sqrMagnitude4 = Vector3.SqrMagnitude(transform2.position - base.transform.position);
                    if (sqrMagnitude4 <= num2 && Utils.IsObjInCameraView(transform2, MonoSingleton<CameraManager>.Inst.CurrentCamera))
                    {
                        num2 = sqrMagnitude4;
                        unitManager2 = unitManager4;
                    }
                }
            }
        }
        airMissileGlobalTarget = unitManager;
        groundMissileGlobalTarget = unitManager2;
        // Only the air target is published as the battle's global target.
        BattleContext.GlobalTarget = airMissileGlobalTarget;
	}

	private void RecoverInputAcceleration()
	{
        // Scene-scoped values. A null means nothing has been recorded, so the current tilt is left
        // as is.
        object obj = SGData.Get("inputAcceleration_az", SGData.DataScope.Scene);
        object obj2 = SGData.Get("inputAcceleration_ax", SGData.DataScope.Scene);
        InputAcceleration inputAcceleration = flyController.inputSystem.inputAcceleration;
        if (obj != null)
        {
            inputAcceleration.Az = (Vector3)obj;
        }
        if (obj2 != null)
        {
            inputAcceleration.Ax = (Vector3)obj2;
        }
	}

	private void RecordInputAcceleration()
	{
        InputAcceleration inputAcceleration = flyController.inputSystem.inputAcceleration;
        Vector3 az = inputAcceleration.Az;
        Vector3 ax = inputAcceleration.Ax;
        SGData.Put("inputAcceleration_az", az, SGData.DataScope.Scene);
        SGData.Put("inputAcceleration_ax", ax, SGData.DataScope.Scene);
	}

	/// <summary>
	/// These three checks also spend the energy when they succeed, so they should be called only
	/// when the move actually starts.
	/// </summary>
	public bool EnoughEnergyToClimbout()
	{
        return EnoughEnergyAndNotInSpecialMove(CfgDataCollection.GetPlaneCommonAttrCfgData(true).ClimboutConsumption);
	}

	public bool EnoughEnergyToBackRoll()
	{
        return EnoughEnergyAndNotInSpecialMove(CfgDataCollection.GetPlaneCommonAttrCfgData(true).BackRollConsumption);
	}

	public bool EnoughEnergyToHoriRoll()
	{
        return EnoughEnergyAndNotInSpecialMove(CfgDataCollection.GetPlaneCommonAttrCfgData(true).HoriRollConsumption);
	}

	/// <summary>
	/// progress is an energy fraction like GetEnergyProgress. For example, a cost of 30 with a 0.2
	/// reduction gives 24, and over MaxEnergy 120 the threshold is 0.2, which progress must exceed.
	/// Nothing is spent here.
	/// </summary>
	public bool EnoughEnergyToSpecialMove(float progress)
	{
        float horiRollConsumption = CfgDataCollection.GetPlaneCommonAttrCfgData(true).HoriRollConsumption;
        if (PlaneProperty == null)
        {
            return false;
        }
        horiRollConsumption -= horiRollConsumption * (float)PlaneProperty.MotionConsumeReduce;
        return progress > horiRollConsumption / (float)PlaneProperty.MaxEnergy;
	}

	/// <summary>
	/// Fails during aerobatics and succeeds for free in the tutorial. Otherwise the discounted cost
	/// must be strictly below the current energy and is then deducted.
	/// </summary>
	private bool EnoughEnergyAndNotInSpecialMove(float _needEnergy)
	{
        if (flyController.isAerobatic)
        {
            return false;
        }
        if (BattleContext.GameMode == GameMode.TUTORIAL)
        {
            return true;
        }
        _needEnergy -= _needEnergy * (float)PlaneProperty.MotionConsumeReduce;
        if (nowEnergy > _needEnergy)
        {
            nowEnergy -= _needEnergy;
            return true;
        }
        return false;
	}

	private void AutoChangeTarget()
	{
        ChangeGlobalTargetLikeLocker();
	}

	private void EnergyRecover()
	{
        // No regeneration happens during aerobatics or speed-up. At 10 energy per second and 60
        // fps, each frame adds about 0.167, clamped at MaxEnergy.
        if (flyController.isAerobatic || InSpeedUp)
        {
            return;
        }
        if (nowEnergy < (float)PlaneProperty.MaxEnergy)
        {
            nowEnergy += (float)PlaneProperty.EnergyAddPerSec * Time.deltaTime;
            if (nowEnergy > (float)PlaneProperty.MaxEnergy)
            {
                nowEnergy = PlaneProperty.MaxEnergy;
            }
        }
	}

	private void ArmorRecover()
	{
        // Regenerates HP only when the rate is positive and HP is below the maximum, and clamps HP
        // at PlaneProperty.HP.
        if ((float)PlaneProperty.ArmorRecoverPerSec > 0f && HP < (float)PlaneProperty.HP)
        {
            HP += (float)PlaneProperty.ArmorRecoverPerSec * Time.deltaTime;
            if (HP > (float)PlaneProperty.HP)
            {
                HP = PlaneProperty.HP;
            }
            if (Time.time - lastSynArmorRecoverTime > 2f)
            {
                lastSynArmorRecoverTime = Time.time;
            }
        }
	}

	private void SetEnergyBar()
	{
        // Broadcasts only when energy changed. quickInEnergy is true when energy dropped by at
        // least the climb-out cost since the last broadcast.
        if (!Mathf.Approximately(_lastEnergy, nowEnergy))
        {
            bool quickInEnergy = _lastEnergy - nowEnergy >= CfgDataCollection.GetPlaneCommonAttrCfgData(true).ClimboutConsumption;
            _lastEnergy = nowEnergy;
            Messenger<float, bool>.Broadcast("SetEnergyBar", GetEnergyProgress(), quickInEnergy);
        }
	}

	/// <summary>
	/// The flag array size matches FLAG_CANNON_CNT. With _lastFireDecoyTime at 0, the decoy is
	/// ready once Time.time exceeds its ColdTime.
	/// </summary>
	public PlayerPlaneAction()
	{
        _obscuredUpdateInterval = 2f;
        _isCannonFireLeft = true;
        cannonFireIdFlag = new int[10];
        _lastFireDecoyTime = 0f;
        ColorSmokeParameters = new Dictionary<byte, object>();
	}
}

/*
 * Owns an air and a ground TargetLocker for the player's plane and advances both in Update, then
 * passes each locker's first locked target back to PlayerPlaneAction. SetPara must run before the
 * first Update: it stores the plane action and both lock ranges and creates or reconfigures the
 * lockers, and Update calls all three directly. Canlock is the check the lockers ask each frame:
 * matching type, scaled range, view angle, in front of the plane and no terrain in between.
 * MissileTarget destroy messages go to both lockers so they drop dead entries.
 */
using ObscuredTypes;
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Dravinix;

/// <summary>
/// 导弹锁定管理类
/// </summary>
public class TargetLockerManager : MonoBehaviour
{
    private Transform myTransform;
    private ObscuredFloat lockDistance;
    private ObscuredFloat lockDistanceGr;

    public PlayerPlaneAction playerPlaneAction { get; private set; }

    /// <summary>
    /// Reads 0 until SetPara supplies a plane action.
    /// </summary>
    public ObscuredFloat AntiInterference
    {
        get
        {
            if (playerPlaneAction!=null)
            {
                return playerPlaneAction.UnitProperty.AntiInterference;
            }
            return 0;
        }
    }
    private TargetLocker airTargetLocker;
    private TargetLocker groundTargetLocker;
    public UnitManager UnitManager;

    /// <summary>
    /// OnValidate runs in the editor, filling UnitManager from the same GameObject when it is left
    /// empty.
    /// </summary>
    void OnValidate()
    {
        if (UnitManager == null)
        {
            UnitManager = GetComponent<UnitManager>();
        }
    }

    void Awake()
    {
        myTransform = transform;
        AddListener();
    }

    void Update()
    {
        if (airTargetLocker != null)
        {
            airTargetLocker.SearchTargets();
        }
        if (groundTargetLocker != null)
        {
            groundTargetLocker.SearchTargets();
        }

        // Passes null when a locker has no locked target.
        playerPlaneAction.SetAirMissileLockedTarget(airTargetLocker.GetFirstLockedTargetTrans());
        playerPlaneAction.SetGroundMissileLockedTarget(groundTargetLocker.GetFirstLockedTargetTrans());
    }

    void OnDestroy()
    {
        RemoveListener();
    }

    void AddListener()
    {
        Messenger<MissileTarget>.AddListener("MissileTargetManagerDestroy", OnMissileTargetManagerDestroy);
    }

    void RemoveListener()
    {
        Messenger<MissileTarget>.RemoveListener("MissileTargetManagerDestroy", OnMissileTargetManagerDestroy);
    }

    void OnMissileTargetManagerDestroy(MissileTarget targetManager)
    {
        // Null messages are ignored; each locker only removes the target if it holds it.
        if (targetManager != null)
        {
            if (airTargetLocker != null)
            {
                airTargetLocker.NotifyDestroy(targetManager);
            }

            if (groundTargetLocker != null)
            {
                groundTargetLocker.NotifyDestroy(targetManager);
            }
        }
    }

    public void SetPara(PlayerPlaneAction playerPlaneAction,Dravinix.MissileProperty airMissileProperty,
        Dravinix.MissileProperty groundMissileProperty)
    {
        this.playerPlaneAction = playerPlaneAction;
        lockDistance = airMissileProperty.LockDistance;
        lockDistanceGr = groundMissileProperty.LockDistance;
        // A repeat SetPara reuses the lockers, and their SetPara clears all current locks.
        if (airTargetLocker == null)
        {
            airTargetLocker = new TargetLocker(this, Dravinix.WeaponType.Missile, airMissileProperty.TargetType,
                airMissileProperty.LockTime);
        }
        else
        {
            airTargetLocker.SetPara(this, Dravinix.WeaponType.Missile, airMissileProperty.TargetType,
                airMissileProperty.LockTime);
        }
        if (groundTargetLocker == null)
        {
            groundTargetLocker = new TargetLocker(this, Dravinix.WeaponType.MissileGr, groundMissileProperty.TargetType,
                groundMissileProperty.LockTime);
        }
        else
        {
            groundTargetLocker.SetPara(this, Dravinix.WeaponType.MissileGr, groundMissileProperty.TargetType,
                groundMissileProperty.LockTime);
        }
    }
    /// <summary>
    /// 是否可以锁定
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="tgt"></param>
    /// <param name="careTargetType"></param>
    /// <returns></returns>
    public bool Canlock(Transform trans, MissileTarget tgt, Dravinix.TargetType careTargetType)
    {
        try
        {
            if (!CameraManager.Exist() || trans == null || tgt == null || tgt.UnitManager == null)
            {
                return false;
            }
            //如果导弹适合锁定这个目标，则返回true,否则返回false
            if (!IsMatchTarget(tgt.targetType, careTargetType))
            {
                return false;
            }

            float distance;
            if (tgt.targetType == Dravinix.TargetType.Ground)
            {
                distance = lockDistanceGr;
            }
            else if (tgt.targetType == Dravinix.TargetType.Air)
            {
                distance = lockDistance;
            }
            else
            {
                // Targets that are neither Ground nor Air use the longer of the two ranges.
                distance = Mathf.Max(lockDistance, lockDistanceGr);
            }

            // The factor is capped at 1, so anti-interference cannot extend range past the base.
            // Example: base 1000, own AntiInterference 0.2, target InterferLockDistance 0.5 gives
            // min(0.7, 1) = 0.7 and 700.
            var curDistance = distance *
                              Mathf.Min(1f + playerPlaneAction.UnitProperty.AntiInterference
                                        - tgt.UnitManager.Action.UnitProperty.InterferLockDistance, 1f);

            float dis = Vector3.Distance(myTransform.position, trans.position);
            // The off-nose angle is compared with the camera's fieldOfView value in degrees, so 60
            // admits targets up to 60° from forward.
            if (dis < curDistance
                && Vector3.Angle(trans.position - myTransform.position, myTransform.forward) < CameraManager.Inst.CurrentCamera.fieldOfView)
            {
                // Positive local z means the target lies ahead of the plane.
                if (myTransform.InverseTransformPoint(trans.position).z > 0)
                {
                    Ray ray = new Ray(myTransform.position, trans.position - myTransform.position);
                    int layerMask = LayerMgr.LayerMask_Terrain;
                    // Any terrain hit closer than the target blocks the lock.
                    if (Physics.Raycast(ray, dis, layerMask))
                    {
                        return false;
                    }
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception is logged with its stack trace and treated as not lockable.
            Debug.LogError(ex.StackTrace);
        }

        return false;
    }

    public float GetDistance(Transform targetTrans)
    {
        if (targetTrans == null)
        {
            // A missing target reads as infinitely far.
            return float.MaxValue;
        }
        float dis = Vector3.Distance(myTransform.position, targetTrans.position);
        return dis;
    }

    public List<MissileTarget> GetAirTargets()
    {
        // Returns the locker's live list; requires SetPara to have created the locker.
        return airTargetLocker.GetTargets();
    }

    public List<MissileTarget> GetGroundTargets()
    {
        return groundTargetLocker.GetTargets();
    }

    /// <summary>
    /// An attacker type of Both matches every target type.
    /// </summary>
    public static bool IsMatchTarget(Dravinix.TargetType targetType, Dravinix.TargetType attackerCareType)
    {
        // Otherwise the types must be equal, so a target of type Both only matches an attacker
        // that also cares about Both.
        if (attackerCareType == Dravinix.TargetType.Both || attackerCareType == targetType)
        {
            return true;
        }
        return false;
    }
}

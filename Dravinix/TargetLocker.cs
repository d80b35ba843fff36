/*
 * Tracks the lock progress of one missile kind against the global target chosen on the player's
 * PlayerPlaneAction. SearchTargets runs each frame: it drops every lock when that target is
 * missing, has just changed, or fails the manager's Canlock check. Otherwise it releases every
 * other target, then starts locking or records a lock according to the target's own LockState.
 * SetLocked, SetLocking and SetUnlock each take a target out of the other list, so a target sits
 * in at most one of the two lists. SetPara must supply a manager whose playerPlaneAction is set
 * before SearchTargets runs.
 */
using System;
using System.Collections.Generic;
using ObscuredTypes;
using UnityEngine;
using Dravinix;

/// <summary>
/// 导弹锁定控制类
/// 每种导弹都有各自独立的Locker
/// </summary>
[Serializable]
public class TargetLocker
{
    public TargetLocker(TargetLockerManager lockerManager, Dravinix.WeaponType weaponType, Dravinix.TargetType eType, float lockTime)
    {
        SetPara(lockerManager, weaponType, eType, lockTime);
    }

    public void SetPara(TargetLockerManager lockerManager, Dravinix.WeaponType weaponType, Dravinix.TargetType eType, float lockTime)
    {
        careTargetType = eType;
        this.lockTime = lockTime;
        this.lockerManager = lockerManager;
        this.weaponType = weaponType;
        AllUnlock();
    }

    /// <summary>
    /// 搜寻目标
    /// </summary>
    public void SearchTargets()
    {
        // MissileGr reads the ground target and every other weapon type reads the air target.
        var unitManager = weaponType == Dravinix.WeaponType.MissileGr
            ? lockerManager.playerPlaneAction.GroundMissileGlobalTarget
            : lockerManager.playerPlaneAction.AirMissileGlobalTarget;
        globalTarget = unitManager == null ? null : unitManager.Keeper.Root;

        // A newly chosen target is only recorded on its first frame, so locking starts one frame
        // later and only if the choice holds.
        if (globalTarget == null || lastGlobalTarget != globalTarget)
        {
            lastGlobalTarget = globalTarget;
            AllUnlock();
            return;
        }
        MissileTarget _globalTargetManager = globalTarget.GetComponent<MissileTarget>();
        // Without a MissileTarget component the method returns and leaves the existing lists as
        // they are.
        if (_globalTargetManager == null)
            return;
        if (!lockerManager.Canlock(globalTarget, _globalTargetManager, careTargetType))
        {
            AllUnlock();
            return;
        }
        // SetUnlock removes entries from both lists, so the loop walks a copy.
        List<MissileTarget> lst = new List<MissileTarget>();
        lst.AddRange(lockedTargetLists);
        lst.AddRange(lockingTargetLists);
        foreach (var targetManager in lst)
        {
            if (targetManager.transform != globalTarget)
            {
                SetUnlock(targetManager);
            }
        }

        // An already locked target is left alone; while the target reports any state other than
        // UnLock or Locked, the locker waits for it.
        if (!lockedTargetLists.Contains(_globalTargetManager))
        {
            if (_globalTargetManager.GetLockState() == LockState.UnLock && _globalTargetManager.CanBeLockedBy(careTargetType))
            {
                SetLocking(_globalTargetManager, lockerManager.GetDistance(globalTarget));
            }
            else if (_globalTargetManager.GetLockState() == LockState.Locked)
            {
                SetLocked(_globalTargetManager);
            }
        }
    }

    /// <summary>
    /// 清除所有锁定
    /// </summary>
    public void AllUnlock()
    {
        // Walks backward because SetUnlock removes the entry at the current index.
        for (int i = lockedTargetLists.Count - 1; i >= 0; i--)
        {
            MissileTarget tgt = lockedTargetLists[i];
            SetUnlock(tgt);
        }

        for (int i = lockingTargetLists.Count - 1; i >= 0; i--)
        {
            MissileTarget tgt = lockingTargetLists[i];
            SetUnlock(tgt);
        }

        lockedTargetLists.Clear();
        lockingTargetLists.Clear();
    }

    /// <summary>
    /// 通知目标销毁,把目标从列表中移除
    /// </summary>
    /// <param name="targetManager">Target manager.</param>
    public void NotifyDestroy(MissileTarget targetManager)
    {
        if (lockedTargetLists.Contains(targetManager))
        {
            lockedTargetLists.Remove(targetManager);
            SetUnlock(targetManager);
        }
        if (lockingTargetLists.Contains(targetManager))
        {
            lockingTargetLists.Remove(targetManager);
            SetUnlock(targetManager);
        }
    }

    /// <summary>
    /// 获取当前挂载导弹的锁定状态
    /// </summary>
    public List<MissileTarget> GetTargets()
    {
        // Returns the live list, so callers see later changes made by SearchTargets.
        return lockedTargetLists;
    }

    public Transform GetFirstLockedTargetTrans()
    {
        if (lockedTargetLists.Count > 0)
        {
            return lockedTargetLists[0].transform;
        }
        return null;
    }

    void SetLocked(MissileTarget tgt)
    {
        if (lockingTargetLists.Contains(tgt))
        {
            lockingTargetLists.Remove(tgt);
        }
        if (!lockedTargetLists.Contains(tgt))
        {
            lockedTargetLists.Add(tgt);
        }
    }

    void SetLocking(MissileTarget tgt, float distacne)
    {
        // The factor is never below 1, so interference can only lengthen the lock. Example:
        // lockTime 2, AntiInterference 0.2, InterferLockSpeed 0.5 gives max(1.3, 1) = 1.3 and 2.6
        // s.
        var targetLockTime = lockTime *
                             Mathf.Max(1f - lockerManager.AntiInterference + tgt.InterferLockSpeed, 1f);
        tgt.BeLocking(distacne,targetLockTime);

        if (!lockingTargetLists.Contains(tgt))
        {
            lockingTargetLists.Add(tgt);
        }
        if (lockedTargetLists.Contains(tgt))
        {
            lockedTargetLists.Remove(tgt);
        }
    }

    void SetUnlock(MissileTarget tgt)
    {
        // Destroyed or null targets skip the callback, but the list removal below still runs so
        // their entries go away.
        if (tgt != null)
        {
            tgt.UnLocked();
        }

        if (lockingTargetLists.Contains(tgt))
        {
            lockingTargetLists.Remove(tgt);
        }
        if (lockedTargetLists.Contains(tgt))
        {
            lockedTargetLists.Remove(tgt);
        }
    }

    List<MissileTarget> lockedTargetLists = new List<MissileTarget>();       //导弹当前锁定的目标信息
    List<MissileTarget> lockingTargetLists = new List<MissileTarget>();      //导弹当前正在锁定中的目标列表
    Dravinix.TargetType careTargetType;    //关心要搜寻的目标类型
    /// <summary>
    /// Base lock duration, scaled by the interference factor in SetLocking.
    /// </summary>
    ObscuredFloat lockTime = 1; //导弹的锁定时间
    TargetLockerManager lockerManager;
    Transform globalTarget;
    /// <summary>
    /// Last frame's global target, compared with the current one to detect a new choice.
    /// </summary>
    Transform lastGlobalTarget;
    Dravinix.WeaponType weaponType;
}

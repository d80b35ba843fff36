/*
 * Tracks whether a unit is unlocked, being locked or locked by a missile lock-on, and mirrors each
 * change onto the on-screen target rectangle found by the unit's hash code. BeLocking starts a
 * timed lock that BeLockedByMis completes, and UnLocked cancels it; when the current player's unit
 * is destroyed, every listening target unlocks.
 */
using UnityEngine;
using Dravinix;

public class MissileTarget : MonoBehaviour
{
    public UnitManager UnitManager;
    public Dravinix.TargetType targetType;
    private LockState lockState;

    void Awake()
    {
        // Fills UnitManager from the same GameObject when it was not assigned, before anything
        // reads it.
        OnValidate();
        Messenger<UnitManager>.AddListener("UnitDestroy", OnUnitDestroy);
    }

    void OnDestroy()
    {
        Messenger<UnitManager>.RemoveListener("UnitDestroy", OnUnitDestroy);
    }

    void OnDisable()
    {
        Messenger<MissileTarget>.Broadcast("MissileTargetManagerDestroy", this);
    }

    public float InterferLockSpeed
    {
        get
        {
            if (UnitManager != null)
                return UnitManager.Action.UnitProperty.InterferLockSpeed;

            return 0;
        }
    }

    public bool CanBeLockedBy(Dravinix.TargetType attackerCareType)
    {
        return TargetLockerManager.IsMatchTarget(targetType, attackerCareType);
    }

    public LockState GetLockState()
    {
        return lockState;
    }

    public void BeLocking(float distance, float time)
    {
        lockState = LockState.Locking;

        // Unity calls BeLockedByMis by name after time seconds unless UnLocked cancels it first;
        // e.g. time 2 turns Locking into Locked two seconds later.
        Invoke("BeLockedByMis", time);

        if (UnitManager != null)
        {
            var targetRect = GetTargetRect(UnitManager.HashCode);
            if (targetRect != null)
                targetRect.Locking(distance, time);
        }
    }

    public void BeLockedByMis()
    {
        lockState = LockState.Locked;

        if (UnitManager != null)
        {
            CancelInvoke();

            var targetRect = GetTargetRect(UnitManager.HashCode);
            if (targetRect != null)
                targetRect.Locked();
        }
    }

    public void UnLocked()
    {
        if (lockState != LockState.Unlocked)
        {
            lockState = LockState.Unlocked;

            // The bool conversion is false once the component has been destroyed, so CancelInvoke
            // is skipped on a dead object.
            if ((bool)this)
                CancelInvoke();

            if (UnitManager != null)
            {
                var targetRect = GetTargetRect(UnitManager.HashCode);
                if (targetRect != null)
                    targetRect.UnLock();
            }
        }
    }

    private void OnValidate()
    {
        if (UnitManager == null)
        {
            UnitManager = GetComponent<UnitManager>();
        }
    }

    private static TargetRect GetTargetRect(int hashCode)
    {
        // Returns null rather than creating the manager when no TargetRectMgr exists, so callers
        // skip the rectangle update.
        return MonoSingleton<TargetRectMgr>.Exist() ? MonoSingleton<TargetRectMgr>.Inst.GetTargetRect(hashCode) : null;
    }

    private void OnUnitDestroy(UnitManager unitManager)
    {
        // Fires for any destroyed unit that is the current player, not only for this target's own
        // unit.
        if (unitManager.IsCurrentPlayer)
        {
            UnLocked();
        }
    }
}

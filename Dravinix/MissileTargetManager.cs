/*
 * Lock-state front for a unit that missiles can target. In Awake it adds a MissileTarget component
 * to the same object. It then forwards lock queries and changes to that component, and clears any
 * lock when a PlayerDestroy message arrives.
 */
using UnityEngine;

public class MissileTargetManager : MonoBehaviour {
    public Dravinix.TargetType targetType;
    public float interferLockDistance;
    MissileTarget myTargets;

	void Awake() {
        myTargets = gameObject.AddComponent<MissileTarget>();
        Messenger.AddListener("PlayerDestroy", OnPlayerDestroy);
	}

	void OnDestroy() {
        // Broadcasts with itself as the argument, so listeners know which manager is going away.
        Messenger<MissileTargetManager>.Broadcast("MissileTargetManagerDestroy", this);
        Messenger.RemoveListener("PlayerDestroy", OnPlayerDestroy);
	}

    public bool CanBeLockedBy(Dravinix.TargetType attackerCareType) {
        return TargetLockerManager.IsMatchTarget(targetType, attackerCareType);
    }

    public LockState GetLockState() {
        return myTargets.GetLockState();
    }

    public void BeLocking(float distance, float time) {
        myTargets.BeLocking(distance, time);
    }

    public void UnLocked() {
        myTargets.UnLocked();
    }

    void OnPlayerDestroy() {
        UnLocked();
    }
}

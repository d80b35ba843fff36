/*
 * Keeps the player's missile lock-on state. Each frame the manager's Update calls the locker's
 * SearchTargets. That method reads the player's globalTarget and checks it with the manager's
 * Canlock: range scaled by interference, camera field-of-view angle, in front, and no hit on layer
 * 11. It then drops every other tracked target and moves the global target from locking to locked
 * as its reported state changes. Update copies the first locked target into the player's
 * lockedTarget. The locker reaches the manager through the singleton, and an "EnableLocker"
 * message can stop searching and release every lock.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MissileLocker {
	public TargetType myType;
	int missileId;
	/// <summary>
	/// Targets whose lock timer was started with BeLocking but that are not yet reported LOCKED;
	/// the methods below move a target between this list and the locked list rather than adding it
	/// to both.
	/// </summary>
	public List<MissileTargetManager> lockingTargetLists = new List<MissileTargetManager>();
	public List<MissileTargetManager> lockedTargetLists = new List<MissileTargetManager>();
	Transform globalTarget;
	float lockTime = 1;


	public MissileLocker(TargetType eType, int nId, int nMaxLockCount, float lockTime){
		this.myType = eType;
		this.missileId = nId;
		this.lockTime = lockTime;
	}


	/// <summary>
	/// Starts the timed lock on the target and moves it into the locking list; the Contains checks
	/// keep duplicates out.
	/// </summary>
	void SetLocking(MissileTargetManager tgt){
		tgt.BeLocking(lockTime, missileId);
		if(!lockingTargetLists.Contains(tgt)){
			lockingTargetLists.Add(tgt);
		}
		if(lockedTargetLists.Contains(tgt)){
			lockedTargetLists.Remove(tgt);
		}
	}

	/// <summary>
	/// Moves a target into the locked list without calling into the target, so the caller must
	/// already have set its lock state.
	/// </summary>
	public void SetLocked(MissileTargetManager tgt){
		if(lockingTargetLists.Contains(tgt)){
			lockingTargetLists.Remove(tgt);
		}
		if(!lockedTargetLists.Contains(tgt)){
			lockedTargetLists.Add(tgt);
		}
	}

	/// <summary>
	/// Tells the target to drop this missile's lock, then removes it from both lists.
	/// </summary>
	void SetUnlock(MissileTargetManager tgt){
		tgt.UnLocked(missileId);
		if(lockingTargetLists.Contains(tgt)){
			lockingTargetLists.Remove(tgt);
		}
		if(lockedTargetLists.Contains(tgt)){
			lockedTargetLists.Remove(tgt);
		}
	}
	public void SearchTargets(){
		globalTarget = MonoSingleton<MissileLockerManager>.inst.playerPlaneAction.globalTarget;
		// if player has no target
		if(globalTarget == null){
			AllUnlock();
			return;
		}
		MissileTargetManager globalTargetManager = globalTarget.GetComponent<MissileTargetManager>();
		// A target without a MissileTargetManager leaves current locks as they are, whereas a null
		// or unlockable target releases them.
		if(globalTargetManager == null){
			return;
		}
		if(!MonoSingleton<MissileLockerManager>.inst.Canlock(globalTarget, globalTargetManager)){
			AllUnlock();
			return;
		}
		// Iterate over a copy, because SetUnlock removes entries from the lists being walked and
		// would break a foreach over them.
		List<MissileTargetManager> targetLists = new List<MissileTargetManager>();
		targetLists.AddRange(lockedTargetLists);
		targetLists.AddRange(lockingTargetLists);
		foreach(MissileTargetManager tgt in targetLists){
			if(tgt.transform != globalTarget){
				SetUnlock(tgt);
			}
		}
		// Locking advances by polling: a target first seen UNLOCKED starts its timer here, and
		// when it later reports LOCKED it moves to the locked list. Any other state leaves it
		// where it is.
		if(!lockedTargetLists.Contains(globalTargetManager)){
			//unlocked
			if(globalTargetManager.GetLockState(missileId) == LockState.UNLOCKED &&
				globalTargetManager.CanBeLockedBy(myType)){
				SetLocking(globalTargetManager);
			}
			else if(globalTargetManager.GetLockState(missileId) == LockState.LOCKED){
				SetLocked(globalTargetManager);
			}
		}
	}
	public void AllUnlock(){
		// Counts down because SetUnlock removes the current entry, which keeps the remaining
		// indices valid.
		for(int i = lockedTargetLists.Count-1; i >= 0 ; --i){
			MissileTargetManager tgt = lockedTargetLists[i];
			SetUnlock(tgt);
		}
		for(int i = lockingTargetLists.Count-1; i >= 0 ; --i){
			MissileTargetManager tgt = lockingTargetLists[i];
			SetUnlock(tgt);
		}
		lockedTargetLists.Clear();
		lockingTargetLists.Clear();
	}
	/// <summary>
	/// Drops a destroyed target from both lists without calling UnLocked on it.
	/// </summary>
	public void NotifyDestroy(MissileTargetManager targetManager){
		// if in locked list
		if(lockedTargetLists.Contains(targetManager)){
			lockedTargetLists.Remove(targetManager);
		}
		// if in locking list
		if(lockingTargetLists.Contains(targetManager)){
			lockingTargetLists.Remove(targetManager);
		}
	}
	/// <summary>
	/// Returns the live list, not a copy, so a caller's changes alter the locker's state.
	/// </summary>
	public List<MissileTargetManager> GetTargets(){
		return lockedTargetLists;
	}
}

public class MissileLockerManager : MonoSingleton<MissileLockerManager> {
	
	Transform myTransform;
	int canLockCount = 1;
	float lockTime = 1;
	float lockDistance;
	float lockDistanceGr;
	public PlayerPlaneAction playerPlaneAction;
	MissileLocker missileLocker;
	bool enableLocker = true;

	public MissileLockerManager(){

	}
	
	void Awake () {
		myTransform = transform;
		Messenger<bool>.AddListener("EnableLocker", EnableLocker);
	}
	
	void Start () {
	}
	/// <summary>
	/// Disabling releases all locks at once; Update still runs its state check, so the player's
	/// lockedTarget becomes null on the next frame.
	/// </summary>
	void EnableLocker(bool val){
		enableLocker = val;
		if(!enableLocker && missileLocker != null){
			missileLocker.AllUnlock();
		}
	}
	/// <summary>
	/// Must run before the first Update, since Update reads both missileLocker and
	/// playerPlaneAction.
	/// </summary>
	public void InitMissileLockerManager(PlayerPlaneAction playerPlaneAction, MissileProperty missileProperty){
		this.playerPlaneAction = playerPlaneAction;
		canLockCount = missileProperty.canLockCount;
		lockDistance = missileProperty.lockDistance;
		lockDistanceGr = missileProperty.lockDistanceGr;
		lockTime = missileProperty.lockTime;
		missileLocker = new MissileLocker(missileProperty.targetType, 0, canLockCount, lockTime);
	}
	public override void Release(){
		Messenger<bool>.RemoveListener("EnableLocker", EnableLocker);
	}
	public bool Canlock(Transform trans, MissileTargetManager tgt){
		if(trans == null || tgt == null){
			return false;
		}
		// 地面目标无法被空对空导弹锁定
		if(tgt.targetType == TargetType.GROUND && missileLocker.myType == TargetType.AIR){
			return false;
		}
		float distance = 0;
		//可锁定的最大距离受到干扰程度影响
		if(tgt.targetType == TargetType.GROUND){
			distance = lockDistanceGr * (1 - tgt.interferLockDistance);
		}else{
			distance =  lockDistance * (1 - tgt.interferLockDistance);
		}
		float currentDistance = 0;
		currentDistance = Vector3.Distance(myTransform.position, trans.position);
		//锁定范围内，以及导弹可视范围内
		if(currentDistance < distance 
			&& (Vector3.Angle(trans.position-myTransform.position, myTransform.forward) < CameraManager.inst.CurrentCamera.fieldOfView)
			){
			// A positive local z means the target lies in front of this transform.
			if(myTransform.InverseTransformPoint(trans.position).z  > 0){
				Ray ray = new Ray(myTransform.position, (trans.position-myTransform.position));
				// The mask selects only layer 11, and the ray stops at the target's distance.
				int layer = 1 << 11;
				if(Physics.Raycast(ray, currentDistance, layer)){
					return false; // 导弹和目标之间存在障碍物
				}
				return true;
			}
		}
		return false;
	}
	
	public List<MissileTargetManager> GetTargets(int missileId){
		return missileLocker.GetTargets();
	}
	public void NotifyDestroy(MissileTargetManager targetManager){
		if(missileLocker == null){
			return;
		}
		missileLocker.NotifyDestroy(targetManager);
	}
	/// <summary>
	/// After searching, mirrors the first locked target into the player's lockedTarget, or clears
	/// it when nothing is locked.
	/// </summary>
	void Update () {
		if(enableLocker){
			missileLocker.SearchTargets();
		}
		// State Check
		if(missileLocker.lockedTargetLists.Count > 0){
			if(playerPlaneAction.lockedTarget != missileLocker.lockedTargetLists[0].transform){
				playerPlaneAction.lockedTarget = missileLocker.lockedTargetLists[0].transform;
			}
		}
		else{
			playerPlaneAction.lockedTarget = null;
		}
	}
	/// <summary>
	/// Skips the locking phase, locking a target that passes Canlock at once. If it is not the
	/// player's globalTarget, the next SearchTargets unlocks it.
	/// </summary>
	public void ImmediatelyLock(Transform target){
		if(target == null){
			return;
		}
		MissileTargetManager targetManager = target.GetComponent<MissileTargetManager>();
		if(targetManager != null && Canlock(target, targetManager)){
			targetManager.ImmediatelyLock();
			missileLocker.SetLocked(targetManager);
			playerPlaneAction.lockedTarget = target;
		}
	}
	
}
public class GameProperties{
	// Max number of players in room.
	public const byte MaxPlayers = 255;
	
	// System property: if the room is visible for matchmaking.
	public const byte IsVisible = 254;
	
	// System property: if the room is open to join.
	public const byte IsOpen = 253;
	
	// System property: current count of players. Runtime-only and has no effect on matchmaking.
	public const byte PlayerCount = 252;
	
	// System property: a deletion flag. Runtime-only and has no effect on matchmaking. Can be used to recognize rooms in the master server's room-list update.
	public const byte Removed = 251;
	
	// System property: set of names (a list) for custom room properties that are will be in the room-list (in the lobby, too).
	public const byte PropsListedInLobby = 250;
	
	// Client flag: If the room properties should be kept after players leave (for rejoin) or more importantly: automatically cleaned up when the last player left.
	public const byte CleanupCacheOnLeave = 249;
}

/*
 * Flies an entity around a fixed waypoint loop. AIEnter aims at the closest waypoint. Each
 * AIExcute first checks the aware distance and, if it is met, switches the state machine to
 * RunAwayPlayerFollowState and returns false. Otherwise the entity steers toward the current
 * waypoint, advances when within pickNextWaypointDistance, and re-aims every changeRotateTime
 * seconds.
 */
using UnityEngine;

public class FixedPatrolState : State {
	
	private static FixedPatrolState single;
	public float pickNextWaypointDistance = 800;
	public float changeRotateTime = 1.0f;
	
	private FixedPatrolState(){
		
	}
	
	public static FixedPatrolState Instance(){
		if(single == null){
			single = new FixedPatrolState();
		}
		return single;
	}
	
	public void AIEnter(AIEntity entity){
		Transform wanderer = entity.AIObj.transform;
		FixedAutoWayPointManager point = entity.fixedAutoWayPointManager;
		entity.curPointTF = point.FindClosest(ref entity,wanderer.position);
		// Needs entity.fixedAutoWayPointManager assigned before entering. The stored heading is an
		// Euler angle set from LookRotation.
		entity.rotateTowardDirection = Quaternion.LookRotation(entity.curPointTF.position - wanderer.position,Vector3.up).eulerAngles;
		EnemyAIUtil.startRotateDirection_new(ref entity);
		entity.lastRotateTime = Time.time;
	}
	
	public bool AIExcute(ref AIEntity entity){
		if(EnemyAIUtil.IsInAwareDistance(ref entity)){
			// The entry time is stamped before the change, so the next state can read it.
			entity.lastEnterTime = Time.time;
			entity.sm.ChangeState(RunAwayPlayerFollowState.Instance());
			return false;
		}
		EnemyAIUtil.debugInfo("execute PatrolState");
		FixedPatrol(ref entity);
		return true;
	}
	
	public void AIExit(AIEntity entity){
		
	}
	
	public void FixedPatrol(ref AIEntity entity){
		Transform wanderer = entity.AIObj.transform;
		FixedAutoWayPointManager point = entity.fixedAutoWayPointManager;
		// Within 800 units of the current waypoint, the next one in the loop becomes the target.
		if(Vector3.Distance(entity.curPointTF.position, wanderer.position) < pickNextWaypointDistance){
			entity.curPointTF = point.FixedPickNextWayPoint(ref entity);
			entity.rotateTowardDirection = Quaternion.LookRotation(entity.curPointTF.position - wanderer.position,Vector3.up).eulerAngles;
			EnemyAIUtil.startRotateDirection_new(ref entity);
			entity.lastRotateTime = Time.time;
		}
		float persistTime = entity.fixedPatrolPersistTime;
		EnemyAIUtil.setRotateDirection_new(ref entity,entity.rotateTowardDirection,persistTime);
		// As the entity moves, the direction computed earlier goes stale, so it is recomputed from
		// the current position every changeRotateTime seconds.
		if(entity.lastRotateTime + changeRotateTime < Time.time){
			entity.rotateTowardDirection = Quaternion.LookRotation(entity.curPointTF.position - wanderer.position,Vector3.up).eulerAngles;
			EnemyAIUtil.startRotateDirection_new(ref entity);
			entity.lastRotateTime = Time.time;
		}
	}
}

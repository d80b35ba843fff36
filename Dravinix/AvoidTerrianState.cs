/*
 * Steers an AI entity away from nearby obstacles found by raycasts. Every
 * detectTerrianIntervalTime seconds it casts rays around the entity. On a hit it sets
 * isTouchTerrian and stores a new heading in currentDir, and every tick it turns toward that
 * heading at rotateSpeed for as long as the flag stays set. AIExcute returns true while avoiding,
 * so the tick counts as handled.
 */
using UnityEngine;

public class AvoidTerrianState : State {

	private static AvoidTerrianState single;
	
	/// <summary>
	/// Passed as the speed argument to EnemyAIUtil.setRotateDirection_new2 while avoiding.
	/// </summary>
	private float rotateSpeed = 45.0f;
	
	public static float avoidTerrianPersistTime = 2.0f;

	private AvoidTerrianState(){
		
	}
	
	public static AvoidTerrianState Instance(){
		if(single == null){
			single = new AvoidTerrianState();
		}
		return single;
	}
	
	public void AIEnter(AIEntity entity){
		
	}
	
	public bool AIExcute(ref AIEntity entity){
		// avoidTerrianStartTime serves as the time of the last check. Between checks,
		// isTouchTerrian keeps the result of the previous check.
		if(entity.avoidTerrianStartTime + entity.detectTerrianIntervalTime < Time.time){
			entity.avoidTerrianStartTime = Time.time;
			Vector3 thisDir = Vector3.zero;
			if(isInAvoidTerrianCondition(ref entity,ref thisDir)){
				entity.isTouchTerrian = true;
				entity.currentGlobalLastRotateTime = Time.time;
				entity.currentDir = thisDir;
			}else{
				entity.isTouchTerrian = false;
			}
		}
		if(entity.isTouchTerrian){
			doAvoidTerrian(ref entity);
			EnemyAIUtil.debugInfo("execute AvoidTerrianState");
			return true;
		}
		return false;
	}
	
	public void AIExit(AIEntity entity){
		
	}
	
	/// <summary>
	/// Any hit makes GetAvoidDir return Vector3.up. That differs from forward unless the nose
	/// points straight up, so the result is true on a hit.
	/// </summary>
	public bool isInAvoidTerrianCondition(ref AIEntity srcEntity, ref Vector3 dir){
		Transform src = srcEntity.AIObj.transform;
		Vector3 fwd = src.forward;
		dir = GetAvoidDir(ref srcEntity);
		if(dir != fwd){
			return true;
		}
		return false;
	}
	
	public Vector3 getUpdatedDir(Vector3 direction){
		Vector3 dir = direction.normalized;
		return dir;
	}
	
	public void doAvoidTerrian(ref AIEntity entity){
		entity.currentGlobalQuaternion = Quaternion.LookRotation(entity.currentDir,Vector3.up);
		EnemyAIUtil.setRotateDirection_new2(ref entity,entity.currentGlobalQuaternion,rotateSpeed);
	}
	
	
	/// <summary>
	/// Casts six rays and the first hit wins: two along forward from points 10 units to the local
	/// left and right, then left, right, up and down from the center. With no hit, the entity's own
	/// forward is returned unchanged.
	/// </summary>
	public Vector3 GetAvoidDir (ref AIEntity srcEntity) {
		Transform src = srcEntity.AIObj.transform;
		float distance = srcEntity.hitActorDistance;
		RaycastHit hit;
		Vector3 fwd = src.forward;
		
		// The bits combine layers 4, 10 and 11 (1<<4, 1<<10, 1<<11).
		int mask = 16 | 1024 | 2048;
		
		if(Physics.Raycast(src.TransformPoint(new Vector3(-10.0f,0.0f,0.0f)), src.forward, out hit, distance,mask)){
			fwd += -src.forward * 2.0f;
			return Vector3.up;
		}
		
		if(Physics.Raycast(src.TransformPoint(new Vector3(10.0f,0.0f,0.0f)), src.forward, out hit, distance,mask)){
			fwd += -src.forward*2.0f;
			return Vector3.up;
		}
		
		
		if(Physics.Raycast(src.position, -src.right, out hit, distance,mask)){
			fwd += src.right;
			return Vector3.up;
		}
		
		if(Physics.Raycast(src.position, src.right, out hit, distance,mask)){
			fwd += -src.right;
			return Vector3.up;
		}
		
		
		if(Physics.Raycast(src.position, src.up, out hit, distance, mask)){
			fwd += -src.up;
			return Vector3.up;
		}
		
		
		if(Physics.Raycast(src.position, -src.up, out hit, distance, mask)){
			fwd += src.up;
			return Vector3.up;
		}
		
		
		return fwd;	
		
	}
	
	/// <summary>
	/// True when the hit object is tagged "Terrain" or "SkyBox".
	/// </summary>
	public bool isHitSpecifyObject(ref AIEntity srcEntity, RaycastHit hit){
		if(hit.transform.tag == "Terrain" || hit.transform.tag == "SkyBox"){
			return true;
		}
		return false;
	}
}

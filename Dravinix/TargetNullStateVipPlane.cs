/*
 * Each tick, sets the entity's target to the closest unit on the opposite side. Entities tagged
 * "Enemy" search GameInfo's friend list, and all others search the enemy list. The result goes to
 * both targetTransform and aiPlaneAction.target, and AIExcute returns false.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetNullStateVipPlane : TargetNullState {

	private static TargetNullStateVipPlane single;
	
	public TargetNullStateVipPlane(){
		
	}
	
	public static TargetNullStateVipPlane Instance(){
		if(single == null){
			single = new TargetNullStateVipPlane();
		}
		return single;
	}
	
	public override void AIEnter(AIEntity aiObj){
		
	}
	
	public override bool AIExcute(ref AIEntity aiObj){
		EnemyAIUtil.debugInfo("execute TargetNullStateVipPlane");
		Transform src = aiObj.AIObj.transform;
		if(aiObj.AIObj.tag == "Enemy"){
			aiObj.targetTransform = GetTarget(src,MonoSingleton<GameInfo>.inst.friendUnitMangerList);
		}else{
			aiObj.targetTransform = GetTarget(src,MonoSingleton<GameInfo>.inst.enemyUnitMangerList);
		}
	
		aiObj.aiPlaneAction.target = aiObj.targetTransform;
		return false;
	}
	
	/// <summary>
	/// min = -1 marks that no unit has been seen, so the first unit seeds it. The comparison uses
	/// squared distances, and ties keep the earlier unit. An empty list returns null.
	/// </summary>
	private Transform GetTarget(Transform me,List<UnitManager> list){  
		float min = -1;  
		Transform ret = null;  
		foreach(UnitManager target in list){
			float distance = Vector3.SqrMagnitude(target.transform.position - me.position);  
			if(min == -1) {  
				min = distance;  
				ret = target.transform;  
			}  
			if(distance < min) {  
				min = distance;  
				ret = target.transform;  
			}  
		}
		return ret;  
	}
	
	public override void AIExit(AIEntity aiObj){
		
	}
}

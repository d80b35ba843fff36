/*
 * Retargets an AI entity to the nearest entry in its targets list, at most once every
 * chargetTimeInterval seconds. AIExcute always returns false, so it never claims the tick.
 * clearObj drops the singleton so that the next Instance call builds a new one.
 */
using UnityEngine;


public class ChangeTargetStateCoop : ChangeTargetState {
	
	private static ChangeTargetStateCoop single;
	public float chargetTimeInterval = 1.0f;
	
	private ChangeTargetStateCoop(){
		
	}
	
	public static ChangeTargetStateCoop Instance(){
		if(single == null){
			single = new ChangeTargetStateCoop();
		}
		return single;
	}
	
	public override void AIEnter(AIEntity entity){
		
	}
	
	public override bool AIExcute(ref AIEntity entity){
		// chargeTargetTime holds the last retarget time, and this entity field is what throttles
		// the scan.
		if(entity.chargeTargetTime + chargetTimeInterval < Time.time){
			entity.chargeTargetTime = Time.time;
			entity.targetTransform = findNearstTarget(ref entity);
		}
		return false;
	}
	
	
	public override void AIExit(AIEntity AIObj){
		
	}
	
	/// <summary>
	/// Removes null entries first, then scans by squared distance, which avoids square roots. On a
	/// tie the earlier entry is kept. An empty list yields a null target.
	/// </summary>
	private Transform findNearstTarget(ref AIEntity entity){
		EnemyAIUtil.removeNullTargets(ref entity);
		int count = entity.targets.Count;
		if(count == 0){
			return null;
		}
		Transform curTF = entity.AIObj.transform;
		float distance = (entity.targets[0].position - curTF.position).sqrMagnitude;
		Transform target = entity.targets[0];
		for(int i = 1; i < count; i++){
			Transform temp = entity.targets[i];
			float dis = (temp.position - curTF.position).sqrMagnitude;
			if(dis < distance){
				distance = dis;
				target = temp;
			}
		}
		return target;
	}
	
	public static void clearObj(){
		single = null;
	}
}

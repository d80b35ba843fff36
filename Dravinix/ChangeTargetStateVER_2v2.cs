/*
 * Handles exactly two targets. When both entries are present, it sets targetTransform to the
 * closer one, at most once every chargetTimeInterval seconds. Any other count or a null entry
 * leaves the target unchanged, and AIExcute always returns false.
 */
using UnityEngine;

public class ChangeTargetStateVER_2v2 : ChangeTargetState {
	
	private static ChangeTargetStateVER_2v2 single;
	
	public float chargetTimeInterval = 1.0f;
	
	private ChangeTargetStateVER_2v2(){
		
	}
	
	public static ChangeTargetStateVER_2v2 Instance(){
		if(single == null){
			single = new ChangeTargetStateVER_2v2();
		}
		return single;
	}
	
	public override void AIEnter(AIEntity entity){
		
	}
	
	public override bool AIExcute(ref AIEntity entity){
		
		int count = entity.targets.Count;
		
		// Lists of any other length are ignored entirely.
		if(count == 2){
			Transform player1Transform = entity.targets[0];
			Transform player2Transform = entity.targets[1];
			if(player1Transform == null){
                return false;
			}
			if(player2Transform == null){
                return false;
			}
			// The timer only advances when both targets exist, so the first check after a target
			// returns runs immediately.
			if(entity.chargeTargetTime + chargetTimeInterval < Time.time){
				entity.chargeTargetTime = Time.time;
				Transform curTF = entity.AIObj.transform;
				float player1SqrDistance = (player1Transform.position - curTF.position).sqrMagnitude;
				float player2SqrDistance = (player2Transform.position - curTF.position).sqrMagnitude;
				
				// Equal squared distances pick the second target.
				if(player1SqrDistance < player2SqrDistance){
					entity.targetTransform = player1Transform;
				}else{
					entity.targetTransform = player2Transform;
				}
			}
		}
		return false;
	}
	
	public override void AIExit(AIEntity AIObj){
		
	}
	
	public static void clearObj(){
		single = null;
	}
}

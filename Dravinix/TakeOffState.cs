/*
 * Runs a timed takeoff while needTakeOff is set. The first tick zeroes speed, records the start
 * time and stores a target rotation pitched 45 degrees from the current one. After
 * takeOffDelayTime, speed eases toward normalSpeed; the slide phase then holds the rotation, and
 * the pull phase turns toward the target. After that, needTakeOff is cleared. The state returns
 * true throughout and false afterward.
 */
using UnityEngine;

public class TakeOffState : State {

	private static TakeOffState single;
	
	private TakeOffState(){
		
	}
	
	public static TakeOffState Instance(){
		if(single == null){
			single = new TakeOffState();
		}
		return single;
	}
	
	public void AIEnter(AIEntity entity){
		EnemyAIUtil.debugInfo("enter TakeOffState");
		
	}
	
	public bool AIExcute(ref AIEntity entity){
		EnemyAIUtil.debugInfo("excute TakeOffState");
		if(entity.needTakeOff){
			Transform transform = entity.AIObj.transform;
			
			// A zero takeOffStartTime marks a takeoff not yet begun, so it must be zero
			// beforehand.
			if(entity.takeOffStartTime == 0){
				entity.takeOffStartTime = Time.time;
				entity.aiPlaneAction.unitProperty.nowSpeed = 0;
				entity.takeOffTargetRotation = transform.rotation * Quaternion.Euler(-45.0f,0,0);
				return true;
			}
			if(Time.time - entity.takeOffStartTime < entity.takeOffDelayTime){
				return true;
			}else{
				// Lerp with t = deltaTime * 0.5 closes a fraction of the gap each frame. At 60 fps
				// that is about 0.83% per frame, so normalSpeed is approached but not exactly
				// reached.
				entity.aiPlaneAction.unitProperty.nowSpeed = Mathf.Lerp(entity.aiPlaneAction.unitProperty.nowSpeed,entity.aiPlaneAction.unitProperty.normalSpeed,Time.deltaTime * 0.5f);
				if(Time.time - entity.takeOffStartTime < entity.takeOffDelayTime + entity.takeOffSlideTime){
					
				}else if(Time.time - entity.takeOffStartTime < entity.takeOffDelayTime + entity.takeOffSlideTime + entity.takeOffPullTime){
					// The pitch-up eases the same way, moving a fraction of the remaining angle
					// each frame.
					transform.rotation = Quaternion.Lerp(transform.rotation,entity.takeOffTargetRotation,Time.deltaTime * 0.5f);
				}else{
					// This is the last tick that returns true, and the next call returns false.
					entity.needTakeOff = false;
				}
				return true;
			}
		}
		return false;
	}
	
	public void AIExit(AIEntity entity){
		
	}
}

/*
 * Chooses evasive moves for robot and boss planes in reaction to incoming fire. While doSpecial is
 * set, each tick turns toward the predicted aim when cannon conditions hold, runs the current
 * command and returns true. Otherwise judgeCannonFire watches for a burst of cannon hits and may
 * start "back", and judgeMissileFire2 watches a locked missile and may start "left" or "right".
 * Both start moves through SpecialMoveState.startSpecial, and AIExcute returns false on every path
 * except an active move.
 */
using UnityEngine;

public class RobotSpecialMoveState : SpecialMoveState {

	private static RobotSpecialMoveState single;
	
	/// <summary>
	/// Both thresholds are squared distances (1000 and 1500 units), compared against squared
	/// values.
	/// </summary>
	public float beFiringDistance = 1000.0f*1000.0f;
	public float judgeRotateTargetDistance = 1500.0f*1500.0f;
	
	private RobotSpecialMoveState(){
		
	}
	
	public static RobotSpecialMoveState Instance(){
		if(single == null){
			single = new RobotSpecialMoveState();
		}
		return single;
	}
	
	public override void AIEnter(AIEntity entity){
		
	}
	
	public override bool AIExcute(ref AIEntity entity){
		if(entity.doSpecial){
			EnemyAIUtil.debugInfo("execute RobotSpecialMoveState");
			if(EnemyAIUtil.isInCannonCondition(ref entity)){
				cannonFireRotate(ref entity);
				cannonFire(ref entity);
			}
			doSpecialMove(ref entity);
			return true;
		}
		if(judgeCannonFire(ref entity)){
			return false;
		}
		if(judgeMissileFire2(ref entity))
		{
			return false;
		}
		
		return false;
	}
	
	public override void AIExit(AIEntity entity){
		
	}
	
	/// <summary>
	/// The burst window opens at the first hit and is reset once it is more than 2 seconds old.
	/// Each tick on which isBeCannonFired holds adds one to the count. Five or more within 1 second
	/// of the first hit start "back", unless the entity faces against the target's forward (dot
	/// &lt; -0.7, over about 134 degrees apart), in which case the window is reset.
	/// </summary>
	private bool judgeCannonFire(ref AIEntity entity){
		if(!entity.isCannonFireFirst && entity.cannonFireFirstTime + 2.0f < Time.time){
			EnemyAIUtil.beCannonFireReset(ref entity);
		}
		if(entity.aiPlaneAction.isBeCannonFired){
			if(entity.isCannonFireFirst){
				entity.isCannonFireFirst = false;
				entity.cannonFireFirstTime = Time.time;
			}
			entity.cannonFireCount++;
			if(entity.cannonFireCount >= 5 && Time.time - entity.cannonFireFirstTime < 1.0f){
				Transform curTF = entity.AIObj.transform;
				Transform targetTF = entity.targetTransform;
                if (targetTF == null)
                {
                    return false;
                }
				float dotValue = Vector3.Dot(curTF.forward,targetTF.forward);
				if(dotValue < -0.7f){
					EnemyAIUtil.beCannonFireReset(ref entity);
				}else{
					startSpecial(ref entity,"back");
					return true;
				}
			}
		}
		return false;
	}
	
	private bool judgeMissileFire(ref AIEntity entity){
		if(EnemyAIUtil.BeLocked(ref entity)  && entity.beFiringDistanceSqrm != 0 && !entity.isBeLocked){
			entity.isBeLocked = true;
			entity.specailAwareTime = Time.time;	
			if( entity.beFiringDistanceSqrm <beFiringDistance){
				entity.specailAwareIntervalTime = 0.2f;			
			}else{
				entity.specailAwareIntervalTime = 0.5f;	
			}
		}
		if(entity.isBeLocked){
			cannonFireRotate(ref entity);
			if(entity.specailAwareTime + entity.specailAwareIntervalTime < Time.time && entity.beFiringDistanceSqrm < entity.beFiringAwareDistance){
				startSpecialMove(ref entity);
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Converting beFiringMissileTF to bool is false for a null or destroyed transform. On the
	/// first lock with a nonzero distance it records the time, sets a 0.1 second delay and fixes
	/// the turn direction. After the delay, and inside beFiringAwareDistance, it breaks only if the
	/// missile is ahead. It returns true for as long as the lock lasts.
	/// </summary>
	private bool judgeMissileFire2(ref AIEntity entity){
		if(!entity.beFiringMissileTF){
			return false;
		}
		if(EnemyAIUtil.BeLocked(ref entity)  && entity.beFiringDistanceSqrm != 0 && !entity.isBeLocked){
			entity.isBeLocked = true;
			entity.specailAwareTime = Time.time;	
			entity.specailAwareIntervalTime = 0.1f;
			
			entity.isFiringRotateTarget = isRotateTarget(ref entity);

		}
		if(entity.isBeLocked){
			Transform curTF = entity.AIObj.transform;
			if(entity.specailAwareTime + entity.specailAwareIntervalTime < Time.time && entity.beFiringDistanceSqrm < entity.beFiringAwareDistance){
				// A positive local z means the missile lies in the entity's forward half.
				if(curTF.InverseTransformPoint(entity.beFiringMissileTF.position).z > 0){
					startSpecialMove(ref entity);
				}
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Defaults to true. Within 1500 units, it returns false when the angle between the
	/// missile-to-entity direction and the entity's forward is between about 66 and 90 degrees (dot
	/// between 0 and 0.4).
	/// </summary>
	private bool isRotateTarget(ref AIEntity entity){
		bool isRotateTarget = true;
		Transform curTF = entity.AIObj.transform;
		Transform missileTF = entity.beFiringMissileTF;
		if(missileTF == null){
            return isRotateTarget;
		}
		if(entity.beFiringDistanceSqrm < judgeRotateTargetDistance){	
			Vector3 temp1 = curTF.position - missileTF.position;
			Vector3 temp2 = curTF.forward;
			float dotValue = Vector3.Dot(temp1.normalized,temp2.normalized);
			if(dotValue > 0.0f && dotValue < 0.4f){
				isRotateTarget = false;
			}
		}
		return isRotateTarget;
	}
	
	private void setBeFireRotation(ref AIEntity entity){
		Transform curTF = entity.AIObj.transform;
		Transform missileTF = entity.beFiringMissileTF;
		if(missileTF == null){
            return;
		}
		
		Quaternion quaRotateTarget = Quaternion.identity;
		if(entity.isFiringRotateTarget){
			quaRotateTarget = Quaternion.LookRotation(missileTF.position - curTF.position,Vector3.up);
		}else{
			quaRotateTarget = Quaternion.LookRotation(curTF.position - missileTF.position,Vector3.up);
		}
		EnemyAIUtil.setRotateDirection_new2(ref entity,quaRotateTarget,60.0f);
		
	}
	
	/// <summary>
	/// Projects the missile offset onto the entity's right axis. A positive value, meaning the
	/// missile is on the right-hand side, starts "left", and zero or a negative value starts
	/// "right". Nothing starts if either the target or the missile is missing.
	/// </summary>
	private void startSpecialMove(ref AIEntity entity){
		Transform curTF = entity.AIObj.transform;
		Transform targetTF = entity.targetTransform;
		Transform missileTF = entity.beFiringMissileTF;
		if(targetTF == null || missileTF == null){
			return;
		}
		Vector3 temp1 = missileTF.position - curTF.position;
		Vector3 temp2 = curTF.right;
		float leftWingLength = Vector3.Dot(temp1,temp2);//矢量点计算,ab cosA
		if(leftWingLength > 0.0f){//left 
			startSpecial(ref entity,"left");
		}else{//right wing
			startSpecial(ref entity,"right");
		}
		return;
	}
	
	public bool judgeSpecialMove(float specialProp){
		float prop = Random.value;
		if(prop > (1.0f - specialProp)){
			return true;
		}
		return false;
	}
	
	private void doSpecialMove(ref AIEntity entity){
		doCommand(ref entity,entity.currentSpecialBehaviour.command);
	}
	
	/// <summary>
	/// Any unmatched string, "top" included, runs DoTop.
	/// </summary>
	private void doCommand(ref AIEntity entity, string commandStr){
		if(commandStr == "left"){
			EnemyAIUtil.DoLeft(ref entity);
		}else if(commandStr == "right"){
			EnemyAIUtil.DoRight(ref entity);
		}else if(commandStr == "back"){
			EnemyAIUtil.DoBack(ref entity);
		}else if(commandStr == "rapidBack"){
			EnemyAIUtil.DoRapidBack(ref entity);
		}else{//top
			EnemyAIUtil.DoTop(ref entity);
		}
	}
	
	public void cannonFire(ref AIEntity entity){
	}
	
	/// <summary>
	/// Delegates turning to EnemyAIUtil.setRotateDirection_predict at the entity's
	/// searchRotateSpeed.
	/// </summary>
	public void cannonFireRotate(ref AIEntity entity){
		EnemyAIUtil.setRotateDirection_predict(ref entity,  entity.searchRotateSpeed );
	}
	
}

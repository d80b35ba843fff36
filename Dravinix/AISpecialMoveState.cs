/*
 * Picks and runs an evasive maneuver once an AI entity has stayed locked on for a while. A
 * singleton builds a shared list of four weighted behaviours and turns their weights into running
 * totals. AIExcute records when a lock begins, waits startSpecialTime, then rolls against
 * entity.specialProp to either start a randomly chosen maneuver or reset. While entity.doSpecial
 * is set, each call runs the chosen command and returns true, which claims the tick.
 */
using UnityEngine;
using System.Collections.Generic;

public class AISpecialMoveState : SpecialMoveState {
		
	private static AISpecialMoveState single;
	/// <summary>
	/// Static and shared by every user of the class; the constructor clears and refills it.
	/// </summary>
	public static List<AISpecialBehaviour> specialBehaviourList = new List<AISpecialBehaviour>();

	private AISpecialMoveState(){
		specialBehaviourList.Clear();
		specialBehaviourList.Add(new AISpecialBehaviour("left",0.35f));
		specialBehaviourList.Add(new AISpecialBehaviour("right",0.35f));
		specialBehaviourList.Add(new AISpecialBehaviour("back",0.2f));
		specialBehaviourList.Add(new AISpecialBehaviour("top",0.1f));
		// The props are now running totals: 0.35, 0.7, 0.9 and 1.0 (within float rounding).
		updateBehaviourListPropValue(ref specialBehaviourList);
	}
	
	public static AISpecialMoveState Instance(){
		if(single == null){
			single = new AISpecialMoveState();
		}
		return single;
	}
	
	public override void AIEnter(AIEntity entity){
		
	}
	
	public override bool AIExcute(ref AIEntity entity){
		if(entity.doSpecial){
			EnemyAIUtil.debugInfo("execute AISpecialMoveState");
			doSpecialMove(ref entity);
			return true;
		}
		// The lock start time is stamped only on the first tick of a lock, because isBeLocked is
		// set in the same step.
		if(EnemyAIUtil.BeLocked(ref entity) && !entity.isBeLocked){
			entity.specailAwareTime = Time.time;
			entity.isBeLocked = true;
		}
		// After the delay a failed roll resets the special-move state instead of leaving the
		// entity waiting, so a single lock gives at most one roll until the reset clears
		// isBeLocked.
		if(entity.isBeLocked && entity.specailAwareTime + entity.startSpecialTime < Time.time){
			if(judgeSpecialMove(entity.specialProp)){
				initSpecial(ref entity);
			}else{
				EnemyAIUtil.setSpecialMoveReset(ref entity);
			}
				
		}
		return false;
	}
	
	public override void AIExit(AIEntity entity){
		
	}

	private void initSpecial(ref AIEntity entity){
		entity.doSpecial = true;
		entity.currentSpecialBehaviour = getBehaviour();
		Transform aiTF = entity.AIObj.transform;
		// This is the current orientation turned 180 degrees about its local X axis, with 180 then
		// added to the Z Euler angle.
		entity.balanceRotate = (aiTF.rotation * Quaternion.Euler(180, 0, 0)).eulerAngles + new Vector3(0,0,180);
		entity.balanceRotateQua = Quaternion.Euler(entity.balanceRotate);
	}
	
	/// <summary>
	/// True with probability about specialProp. For example, specialProp 0.3 succeeds when
	/// Random.value &gt; 0.7.
	/// </summary>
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
	/// Rewrites the weights in place as cumulative sums, so the list must hold raw weights when
	/// this is called.
	/// </summary>
	private void updateBehaviourListPropValue(ref List<AISpecialBehaviour> behaviourList){
		int count = behaviourList.Count;
		float prop = 0;
		for(int i = 0; i < count; i++){
			prop+=behaviourList[i].prop;
			behaviourList[i].prop = prop;
		}
	}
	
	/// <summary>
	/// Returns the first entry whose interval [previous total, own total) contains a random roll.
	/// For example, a roll of 0.8 falls in [0.7, 0.9) and picks "back". If no interval contains the
	/// roll, the result is null.
	/// </summary>
	private AISpecialBehaviour getBehaviour(){
		AISpecialBehaviour behaviour = null;
		float prop = Random.value; 
		for(int i = 0, l = specialBehaviourList.Count; i < l; i++){
			AISpecialBehaviour temp = specialBehaviourList[i];
			float prop1 = temp.prop;
			float prop2 = 0;
			if(i != 0){
				prop2 = specialBehaviourList[i-1].prop;
			}
			
			if((prop < prop1) && (prop >= prop2)){
				behaviour = temp;
				break;
			}
		}
		return behaviour;
	}
	
	
	/// <summary>
	/// Linear search by command string that returns the first match, or null if there is none.
	/// </summary>
	private static AISpecialBehaviour getBehaviour(string commandStr){
		AISpecialBehaviour behaviour = null;
		for(int i = 0, l = specialBehaviourList.Count; i < l; i++){
			AISpecialBehaviour temp = specialBehaviourList[i];
			if(temp.command == commandStr){
				behaviour = temp;
				break;
			}
		}
		return behaviour;
	}
	
	/// <summary>
	/// Any string not matched below, "top" included, runs DoTop.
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
}

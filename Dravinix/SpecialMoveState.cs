/*
 * Base for special-move states. Instance returns the robot variant for RobotPlanes and BossPlanes
 * and AISpecialMoveState for every other type. startSpecial arms a move from a command string and
 * sets doSpecial, so the next AIExcute of either subclass runs that command.
 */
using UnityEngine;

public abstract class SpecialMoveState : State {

	private static SpecialMoveState single;
	
	public abstract void AIEnter(AIEntity aiObj);
	public abstract bool AIExcute(ref AIEntity aiObj);
	public abstract void AIExit(AIEntity aiObj);
	
	protected SpecialMoveState(){
		
	}
	
	/// <summary>
	/// single is overwritten on every call, and clearObj clears only this cached reference, not the
	/// subclass singletons.
	/// </summary>
	public static SpecialMoveState Instance(SpecificType specificType){ 
		if(specificType == SpecificType.RobotPlanes || specificType == SpecificType.BossPlanes){
			single = RobotSpecialMoveState.Instance();
		}else{
			single = AISpecialMoveState.Instance();
		}
		return single;
	}
	
	public static void clearObj(){
		single = null;
	}
	
	public static void startSpecial(ref AIEntity entity, string commandStr){
		entity.doSpecial = true;
		entity.currentSpecialBehaviour = new AISpecialBehaviour(commandStr);
		Transform aiTF = entity.AIObj.transform;
		// The balance rotation is the current orientation turned 180 degrees about its local X
		// axis with 180 added to the Z Euler angle, and balanceRotateQua stores the same angles as
		// a quaternion.
		entity.balanceRotate = (aiTF.rotation * Quaternion.Euler(180, 0, 0)).eulerAngles + new Vector3(0,0,180);
		entity.balanceRotateQua = Quaternion.Euler(entity.balanceRotate);
	}
}

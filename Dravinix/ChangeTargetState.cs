/*
 * Abstract AI state base with enter, execute and exit hooks, plus one static slot shared by all
 * subclasses that Instance reads and clearObj empties.
 */
using UnityEngine;

public abstract class ChangeTargetState : State {
	
	private static ChangeTargetState single;
	
	public abstract void AIEnter(AIEntity aiObj);
	public abstract bool AIExcute(ref AIEntity aiObj);
	/// <summary>
	/// Passes a local copy, so any reassignment of aiObj by the ref overload never reaches this
	/// caller.
	/// </summary>
	public bool AIExcute(AIEntity aiObj) { return AIExcute(ref aiObj); }
	public abstract void AIExit(AIEntity aiObj);
	
	protected ChangeTargetState(){
		
	}
	
	public static ChangeTargetState Instance(){ 
		return single;
	}
	
	public static void clearObj(){
		single = null;
	}
}

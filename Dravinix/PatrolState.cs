/*
 * A patrol state with no behaviour. AIExcute takes the entity by value and always returns true,
 * and AIEnter and AIExit do nothing.
 */
using UnityEngine;

public class PatrolState : State {
	
	private static PatrolState single;
	
	private PatrolState(){
		
	}
	
	public static PatrolState Instance(){
		if(single == null){
			single = new PatrolState();
		}
		return single;
	}
	
	public void AIEnter(AIEntity entity){
		
	}
	
	public bool AIExcute(AIEntity entity){
		return true;
	}
	
	public void AIExit(AIEntity entity){
		
	}
}

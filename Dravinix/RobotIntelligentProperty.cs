/*
 * Adds to AIIntelligentProperty a special-move chance, specialProp, and a start delay,
 * startSpecialMoveTime, which defaults to 2 seconds.
 */
using UnityEngine;

public class RobotIntelligentProperty : AIIntelligentProperty{
	
	public float specialProp;
	
	public float startSpecialMoveTime = 2.0f;

	public RobotIntelligentProperty(){

	}
}

/*
 * Defines a singleton state whose execute always returns true and moves nothing. Enter zeroes
 * lastRotateTime and records lastEnterTime, and exit clears lastRandomSignal. It also holds
 * direction helpers that match RunAwayPlayerFollowState. Several of its methods return
 * Vector3.zero or have empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using MyDebug;

public class RunAwayPlayerFollowState_reback : State
{

    private static RunAwayPlayerFollowState_reback single;

    private RunAwayPlayerFollowState_reback()
    {
    }

	public float backDirectionTimeScale = 1.2f;
	public float leftRightDirectionTimeScale = 2f;
	public float topDirectionTimeScale = 1f;

    public static RunAwayPlayerFollowState_reback Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowState_reback();
        }
        return single;
    }

    public void AIEnter(AIEntity entity)
    {
		entity.lastRotateTime = 0;
		entity.lastEnterTime = Time.time;
        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowState");
    }

    public bool AIExcute(ref AIEntity entity)
    {
        // Returns true on every call without reading the entity, so while this state is current
        // the entity keeps its rotation.
        return true;
    }

    public void AIExit(AIEntity entity)
    {
		entity.lastRandomSignal = Vector3.zero;
    }

	/// <summary>
	/// Picks the behaviour whose running total of times is still past now, measured from
	/// lastRotateTime. Once all have expired, it restarts the timer and returns a new default
	/// AIBehaviour.
	/// </summary>
	private AIBehaviour getCommandPara(ref AIEntity entity)
	{
		List<AIBehaviour> behaviourList = entity.behaviourList;
		AIBehaviour commandParaTemp = new AIBehaviour();
		int count = behaviourList.Count;
		float totalTime = 0;
		for( int i = 0; i < count; i++ )
		{
			AIBehaviour para = behaviourList[i];
			totalTime += para.time;
			if( entity.lastRotateTime + totalTime > Time.time )
			{
				commandParaTemp = para;
				break;
			}
			if( i == count - 1 )
			{
				entity.lastRotateTime = Time.time;
				entity.currentAIBehaviour.command = string.Empty;
			}
		}
		return commandParaTemp;
	}

	/// <summary>
	/// Gives Euler angles for "top", "keep", "horizon" or "down". Any other command, or a null
	/// target, gives zero.
	/// </summary>
	private Vector3 doCommand(AIBehaviour behaviour,ref AIEntity entity)
	{
		Transform tfAI = entity.AIObj.transform;
		Transform targetTransform = entity.targetTransform;
		string command = behaviour.command;
		if( targetTransform == null )
		{
			return Vector3.zero;
		}

		Quaternion quaternionTowardRunAwayPlayer = Quaternion.identity; 
		if( command == "top" )
		{
			quaternionTowardRunAwayPlayer = Quaternion.Euler(-90,tfAI.eulerAngles.y,0);
		}
		else if(command == "keep")
		{
			quaternionTowardRunAwayPlayer = tfAI.rotation;
		}
		else if( command == "horizon" )
		{
			quaternionTowardRunAwayPlayer = Quaternion.Euler(0,targetTransform.eulerAngles.y,0)*Quaternion.Euler(0,90,0);
		}
		else if(command == "down" )
		{
			quaternionTowardRunAwayPlayer = Quaternion.Euler(90,tfAI.eulerAngles.y,0);
		}
		else
		{
			quaternionTowardRunAwayPlayer = Quaternion.identity;
		}

		return quaternionTowardRunAwayPlayer.eulerAngles;
		
	}

	public void RotateTowardRunAwayFollow(ref AIEntity entity)
	{

	}

	public bool InRunAwayFollowRotateInterval(ref AIEntity entity)
	{
		return false;
	}

	public Vector3 getRandomDirection_bf(ref AIEntity entity)
	{
		return Vector3.zero;
	}

	public Vector3 getRandomDirection(ref AIEntity entity)
	{
		return Vector3.zero;
	}

	public Vector3 getBackDirection(Transform destTF)
	{
		Vector3 backDirection = -destTF.forward;
		backDirection = backDirection.normalized;
		// Flattens the backward vector to at most ±0.1 vertical after normalizing.
		backDirection.y = Mathf.Clamp(backDirection.y,-0.1f,0.1f);
		return backDirection;
	}

	public Vector3 getRightDirection(Transform destTF)
	{
		Vector3 rightDirection = destTF.right;
		rightDirection = rightDirection.normalized;
		// Flattens the right vector to at most ±0.2 vertical after normalizing.
		rightDirection.y = Mathf.Clamp(rightDirection.y,-0.2f,0.2f);
		return rightDirection;
	}

	public Vector3 getTopDirection(Transform destTF)
	{
		float direction = UnityEngine.Random.value;
		int coefficient = 1;
		if( direction > 0.5 )
		{
			coefficient = -1;
		}

		// Chooses up or down at random, with a small positive x and z tilt of up to 0.1, and then
		// normalizes.
		Vector3 rightDirection = new Vector3(UnityEngine.Random.Range(0f,0.1f),1*coefficient,UnityEngine.Random.Range(0f,0.1f));
		rightDirection = rightDirection.normalized;
		return rightDirection;
	}

	public Vector3 getRandomDirection2(ref AIEntity entity)
	{
		return Vector3.zero;
	}
	
	public void RotateTowardRunAwayAllureFollow(ref AIEntity entity)
	{

	}
	
	public Vector3 getRandomAllureDirection(ref AIEntity entity)
	{
		return Vector3.zero;
	}

}

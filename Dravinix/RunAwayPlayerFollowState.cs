/*
 * Controls an AI entity fleeing at mid range. Each execute checks four things in order: the search
 * timeout, leaving the aware distance (go to the far state), and getting near the target (go to
 * the near state). After that comes a warm-up period, in which only a left or right behaviour list
 * is picked at random each frame. Once warm-up ends, each time the current behaviour's time runs
 * out, a new behaviour is drawn, with a chance to switch lists, and given a random duration. The
 * entity then turns toward the rotation it gives every frame. StateMachine.ChangeState may swap
 * this state for its High or Low variant.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using MyDebug;

public class RunAwayPlayerFollowState : State
{

    private static RunAwayPlayerFollowState single;

    /// <summary>
    /// Filled with 6 to 14 seconds by the private constructor, and used for each new behaviour's
    /// duration.
    /// </summary>
    public static List<float> behaviourTimeList = new List<float>();

    private RunAwayPlayerFollowState()
    {
		behaviourTimeList.Clear();
		behaviourTimeList.Add(6);
		behaviourTimeList.Add(8);
		behaviourTimeList.Add(10);
		behaviourTimeList.Add(12);
		behaviourTimeList.Add(14);
    }

    public static RunAwayPlayerFollowState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowState();
        }
        return single;
    }

    public void AIEnter(AIEntity entity)
    {
		entity.lastEnterStateTime = Time.time;
		// Zeroing this makes the first behaviour check after warm-up pass once the game clock is
		// past the current behaviour's time.
		entity.lastRotateTime = 0;

        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowState");
    }

    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowState");
		
		if( EnemyAIUtil.canSearchTime(ref entity) )
		{
			entity.sm.ChangeState(SearchTargetState.Instance());
			return false;
		}

		if( !EnemyAIUtil.IsInAwareDistance(ref entity) )
		{
			entity.sm.ChangeState(RunAwayPlayerFollowFarState.Instance());
			return false;
		}

		if( EnemyAIUtil.isNearTarget(ref entity) )
		{
			entity.sm.ChangeState(RunAwayPlayerFollowNearState.Instance());
			return false;
		}

		// During warm-up the list is re-rolled every frame, and lastChangeDirectionTime keeps
		// being refreshed. The changeDirectionTime countdown therefore starts only when warm-up
		// ends.
		if( entity.lastEnterStateTime+entity.startRunAwayFollowTimeInterval > Time.time )
		{
			entity.lastChangeDirectionTime = Time.time;
			changeBehaviourListRandom(ref entity);
			return true;
		}

		if( entity.lastRotateTime + entity.currentAIBehaviour.time < Time.time )
		{
			entity.lastRotateTime = Time.time;
			entity.currentAIBehaviour = getCommandPara_new(ref entity);
			// The drawn behaviour's own time is replaced by a random 6, 8, 10, 12 or 14 seconds.
			entity.currentAIBehaviour.time = getBehaviourTime();
			entity.lastRunAwayQuaternion = EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour,ref entity);
		}
		
		float otherRotateSpeed = entity.otherRotateSpeed;
		EnemyAIUtil.setRotateDirection_new2(ref entity,entity.lastRunAwayQuaternion,otherRotateSpeed);
		return true;
    }

    public void AIExit(AIEntity entity)
    {
		entity.lastRandomSignal = Vector3.zero;
    }


	public static float getBehaviourTime()
	{
		int count = behaviourTimeList.Count;
		// The integer Range excludes its maximum, so with 5 entries the index is 0 to 4.
		int index = UnityEngine.Random.Range(0,count);
		return behaviourTimeList[index];
	}

	/// <summary>
	/// Walks the running total of behaviour times to find the one active now. For example, with
	/// times 3 and 5, lastRotateTime 10 and now 14: 13 is not past 14, but 18 is, so the second one
	/// is picked. If every behaviour has expired, the timer restarts, the command is cleared and a
	/// new AIBehaviour is returned.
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

	private AIBehaviour getCommandPara_new(ref AIEntity entity)
	{
		AIBehaviour para = new AIBehaviour();
		// After changeDirectionTime, the list flips with a 50% chance, and the timer restarts
		// either way.
		if( entity.lastChangeDirectionTime + entity.changeDirectionTime < Time.time )
		{
			float direction = UnityEngine.Random.value;
			if( direction > 0.5 )
			{
				changeBehaviourList(ref entity);
			}
			entity.lastChangeDirectionTime = Time.time;
		}

		// With a null list, the new default AIBehaviour is returned.
		if( entity.behaviourList != null )
		{
			para = EnemyAIUtil.getBehaviour(entity.behaviourList);
		}
		return para;
	}

	private void changeBehaviourListRandom(ref AIEntity entity)
	{
		float direction = UnityEngine.Random.value;
		if( direction > 0.5 )
		{
			entity.currentLeft = false;
			entity.behaviourList = entity.rightBehaviourList;
		}
		else
		{
			entity.currentLeft = true;
			entity.behaviourList = entity.leftBehaviourList;
		}
	}

	private void changeBehaviourList(ref AIEntity entity)
	{
		if( entity.currentLeft )
		{
			entity.currentLeft = false;
			entity.behaviourList = entity.rightBehaviourList;
		}
		else
		{
			entity.currentLeft = true;
			entity.behaviourList = entity.leftBehaviourList;
		}
	}

	/// <summary>
	/// Maps a command name to Euler angles. "top" and "down" pitch 90 degrees up or down at the
	/// entity's yaw, "keep" holds the current rotation, and "horizon" turns 90 degrees from the
	/// target's yaw. Unknown names and a null target both give zero angles.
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

	public Vector3 getBackDirection(Transform destTF)
	{
		Vector3 backDirection = -destTF.forward;
		backDirection = backDirection.normalized;
		// The clamp comes after normalizing, so a steep forward loses its vertical part and the
		// result can be shorter than one.
		backDirection.y = Mathf.Clamp(backDirection.y,-0.1f,0.1f);
		return backDirection;
	}

	public Vector3 getRightDirection(Transform destTF)
	{
		Vector3 rightDirection = destTF.right;
		rightDirection = rightDirection.normalized;
		// Same as getBackDirection, but along the right axis, with a looser vertical limit of
		// ±0.2.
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

		// Mostly straight up or down, picked 50/50, with up to 0.1 of positive x and z jitter
		// before normalizing.
		Vector3 rightDirection = new Vector3(UnityEngine.Random.Range(0f,0.1f),1*coefficient,UnityEngine.Random.Range(0f,0.1f));
		rightDirection = rightDirection.normalized;
		return rightDirection;
	}
}

/*
 * Drives an AI entity that is close to its target, in one of two ways. Entities with intelligent 0
 * start a random sideways escape at once. Others pick from nearBehaviourList: a circle command
 * first flies a six-point waypoint loop (step one) and then a timed escape (step two), and any
 * other command starts the timed escape straight away. Each execute first checks the search
 * timeout. When step two runs out, control passes to RunAwayPlayerFollowState. The one shared
 * instance holds no per-entity progress; timers, waypoints and the loop index all live on the
 * AIEntity.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using MyDebug;
using Debug = MyDebug.Debug;

public class RunAwayPlayerFollowNearState : State
{

    private static RunAwayPlayerFollowNearState single;

	/// <summary>
	/// Static and refilled by the private constructor, so it holds the five values 6, 8, 10, 12 and
	/// 14 only after Instance has run once.
	/// </summary>
	public static List<float> behaviourTimeList = new List<float>();

    /// <summary>
    /// Kept squared (150 * 150 = 22500) because doStepOne compares it with sqrMagnitude, so no
    /// square root is taken.
    /// </summary>
    public float pickNextWaypointDistance = Mathf.Pow(150,2);
	/// <summary>
	/// Seconds between re-aims at the current waypoint in doStepOne, which correct the heading as
	/// the entity moves.
	/// </summary>
	public float changeRotateTime = 0.3f;

    private RunAwayPlayerFollowNearState()
    {
		behaviourTimeList.Clear();
		behaviourTimeList.Add(6);
		behaviourTimeList.Add(8);
		behaviourTimeList.Add(10);
		behaviourTimeList.Add(12);
		behaviourTimeList.Add(14);
    }

    public static RunAwayPlayerFollowNearState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowNearState();
        }
        return single;
    }

    public void AIEnter(AIEntity entity)
    {
		// An intelligent value of 0 takes the immediate sideways escape; every other value goes
		// through the behaviour list.
		if( entity.intelligent == 0 )
		{
			missileEnter(ref entity);
		}
		else
		{
			cannonEnter(ref entity);
		}

        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowNearState");
    }

	public void cannonEnter(ref AIEntity entity)
	{
		entity.lastEnterStateTime = Time.time;
		entity.isStepTwoStart = true;

		// Only the two circle commands set inNearCircle, and that flag later decides which branch
		// cannonExecute runs.
		AIBehaviour tempAIBehaviour = EnemyAIUtil.getBehaviour(entity.nearBehaviourList);
		if( tempAIBehaviour.command == "leftCircle" || tempAIBehaviour.command == "rightCircle" )
		{
			entity.inNearCircle = true;
			getDirection(ref entity);
			getCirclePoints(ref entity);
			// Index 0 means the entity starts at point 0, its own position, and heads for point 1
			// first.
			entity.currentNearIndex = 0;
		}
		else
		{
			entity.inNearCircle = false;
			// Step two is timed from stepTwoStartTime, so it begins at once here, with no waypoint
			// loop.
			entity.stepTwoStartTime = Time.time;
			entity.stepTwoStartChangeTime = Time.time;
			entity.currentAIBehaviour = tempAIBehaviour;
			entity.lastRunAwayQuaternion = EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour,ref entity);
		}
	}

	public void missileEnter(ref AIEntity entity)
	{
		entity.lastEnterStateTime = Time.time;
		entity.isStepTwoStart = true;
		entity.inNearCircle = false;
		entity.stepTwoStartTime = Time.time;
		entity.stepTwoStartChangeTime = Time.time;
		// Random left or right horizontal escape with a time of 5.
		entity.currentAIBehaviour = getCurrentAIBehaviour();
		entity.lastRunAwayQuaternion = EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour,ref entity);
	}

    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowNearState");

		// Both branches run cannonExecute. The result is false when a state change happens on the
		// early-exit paths.
		bool running = true;
		if( entity.intelligent == 0 )
		{
			running = cannonExecute(ref entity);
		}
		else
		{
			running = cannonExecute(ref entity);
		}
		return running;
    }

	public bool cannonExecute(ref AIEntity entity)
	{
		// The search timeout is checked before any movement, so it ends this state whatever step
		// is under way.
		if( EnemyAIUtil.canSearchTime(ref entity) )
		{
			entity.sm.ChangeState(SearchTargetState.Instance());
			return false;
		}

		if( !entity.inNearCircle )
		{
			if( !IsStepTwoOver(ref entity) )
			{
				doStepTwo(ref entity);
				return true;
			}
			else
			{
				entity.sm.ChangeState(RunAwayPlayerFollowState.Instance());
				return false;
			}
		}
		else
		{
			if( !IsStepOneOver(ref entity) )
			{
				doStepOne(ref entity);
				return true;
			}
			else
			{
				// isStepTwoStart is set at enter and cleared here, so step two is set up only
				// once. Its timer starts when the loop ends, so step two lasts its full
				// nearStepTwoTime after step one.
				if( entity.isStepTwoStart )
				{
					entity.isStepTwoStart = false;
					entity.stepTwoStartTime = Time.time;
					entity.stepTwoStartChangeTime = Time.time;
					entity.currentAIBehaviour = getCurrentAIBehaviour();
					entity.lastRunAwayQuaternion = EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour,ref entity);
				}

				if( !IsStepTwoOver(ref entity) )
				{
					doStepTwo(ref entity);
					return true;
				}
				else
				{
					entity.sm.ChangeState(RunAwayPlayerFollowState.Instance());
					return true;
				}
			}
		}
	}

    public void AIExit(AIEntity entity)
    {
		entity.lastRandomSignal = Vector3.zero;
    }

	public static float getBehaviourTime()
	{
		int count = behaviourTimeList.Count;
		// Picks an index with a float range. With 5 entries, Range(0, 4.99) truncates to 0 to 4,
		// so each entry can be chosen.
		int index =  (int)UnityEngine.Random.Range(0.0f,count-0.01f);
		return behaviourTimeList[index];
	}

    public bool IsStepOneOver(ref AIEntity entity)
    {
        // Uses a strict comparison, so at exactly nearStepOneTime after entering, step one is
        // still running.
        if (entity.lastEnterStateTime + entity.nearStepOneTime < Time.time)
        {
            return true;
        }
        return false;
    }

    public bool IsStepTwoOver(ref AIEntity entity)
    {
        if (entity.stepTwoStartTime + entity.nearStepTwoTime < Time.time)
        {
            return true;
        }
        return false;
    }

    public void doStepOne(ref AIEntity entity)
    {
        Transform transform = entity.AIObj.transform;
        Vector3 dest = transform.position;
		Vector3 positionDest = getDestPosition(ref entity);
        // Once the entity is within 150 units of its waypoint, it moves to the next vertex and
        // aims at it at once.
        if ((positionDest - dest).sqrMagnitude < pickNextWaypointDistance)
        {
            updateIndex(ref entity);
			positionDest = getDestPosition(ref entity);
			entity.lastRunAwayQuaternion = Quaternion.LookRotation(positionDest - dest, Vector3.up);
			entity.lastRotateTime = Time.time;
        }

        float otherRotateSpeed = entity.otherRotateSpeed;
		// Turns a bit toward the stored rotation each call. The stored rotation is refreshed only
		// every changeRotateTime (0.3 s), not every frame.
		EnemyAIUtil.setRotateDirection_new2(ref entity,entity.lastRunAwayQuaternion,otherRotateSpeed);
		if( entity.lastRotateTime + changeRotateTime < Time.time )
		{
			entity.lastRunAwayQuaternion = Quaternion.LookRotation(positionDest - dest, Vector3.up);
			entity.lastRotateTime = Time.time;
		}
    }
    
	private AIBehaviour getCurrentAIBehaviour()
	{
		AIBehaviour tempAIBehaviour = new AIBehaviour();
		tempAIBehaviour.time = 5;
		float diretion = UnityEngine.Random.value;
		if( diretion > 0.5 )
		{
			tempAIBehaviour.command = "leftHorizonOut";
		}
		else
		{
			tempAIBehaviour.command = "rightHorizonOut";
		}
		return tempAIBehaviour;
	}

	public void doStepTwo(ref AIEntity entity)
	{
		// Resets the change timer every nearStepTwoChangeTime seconds. Nothing else in this class
		// reads it.
		if( entity.stepTwoStartChangeTime + entity.nearStepTwoChangeTime < Time.time )
		{
			entity.stepTwoStartChangeTime = Time.time;
		}

		// Recomputes the target rotation from the current behaviour on every call, then turns
		// toward it at otherRotateSpeed.
		entity.lastRunAwayQuaternion = EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour,ref entity);
		float otherRotateSpeed = entity.otherRotateSpeed;
		EnemyAIUtil.setRotateDirection_new2(ref entity,entity.lastRunAwayQuaternion,otherRotateSpeed);
	}

	public void getDirection(ref AIEntity entity)
	{
		float direction = UnityEngine.Random.value;
		if( direction > 0.5 )
		{
			entity.nearDirectionLeft = true;
		}
		else
		{
			entity.nearDirectionLeft = false;
		}
	}

	/// <summary>
	/// Builds a hexagon of radius 800 on a level plane at the mean height of the entity and its
	/// target. The centre lies 800 units from the entity, horizontally toward the target, so the
	/// entity sits on vertex 0. Each later vertex is 60 degrees further round, or -60 when
	/// nearDirectionLeft is set. nearCirclePoints must already hold six entries, because the points
	/// are set by index. With a null target, the old points are kept.
	/// </summary>
	private void getCirclePoints(ref AIEntity entity)
	{
		Transform transformAI = entity.AIObj.transform;
		Transform targetTransform = entity.targetTransform;
		List<Vector3> nearCirclePoints = entity.nearCirclePoints;
		if (targetTransform == null)
		{
			return;
		}
		Vector3 vector3Forward = transformAI.position - targetTransform.position;
		vector3Forward.y = 0;

		float height = (transformAI.position.y + targetTransform.position.y)*0.5f;
		nearCirclePoints[0] = new Vector3(transformAI.position.x,height,transformAI.position.z);
		Quaternion quaternionTemp = Quaternion.LookRotation(vector3Forward, Vector3.up);


		Vector3 center = transformAI.position - vector3Forward.normalized*800;
		center.y = height;
		float angle = 60;
		if( entity.nearDirectionLeft )
		{
			angle = -60;
		}
		for( int i = 1; i < 6; i++ )
		{
			Quaternion q = quaternionTemp*Quaternion.Euler(0,angle,0);
			Vector3 temPoint = center + (q*Vector3.forward).normalized*800;
			nearCirclePoints[i] = temPoint;
			quaternionTemp = q;
		}

	}

	private Vector3 getDestPosition(ref AIEntity entity)
	{
		Vector3 destPosition = Vector3.zero;
		// Wraps from vertex 5 back to 0, so the destination is always the vertex after
		// currentNearIndex.
		if( entity.currentNearIndex == 5 )
		{
			destPosition = entity.nearCirclePoints[0];
		}
		else
		{
			destPosition = entity.nearCirclePoints[entity.currentNearIndex+1];
		}
		return destPosition;
	}

	private void updateIndex(ref AIEntity entity)
	{
		// Keeps the index cycling through 0 to 5, which matches the six points from
		// getCirclePoints.
		if( entity.currentNearIndex == 5 )
		{
			entity.currentNearIndex = 0;
		}
		else
		{
			entity.currentNearIndex++;
		}
	}

	private void drawCircleLine(ref AIEntity entity)
	{
		List<Vector3> nearCirclePoints = entity.nearCirclePoints;
		// Draws the closed hexagon in red, with the last segment joining vertex 5 back to vertex
		// 0.
		for( int i = 0; i < 6; i++ )
		{
			if( i == 5 )
			{
				Debug.DrawLine(nearCirclePoints[i],nearCirclePoints[0],Color.red);
				break;
			}
			Debug.DrawLine(nearCirclePoints[i],nearCirclePoints[i+1],Color.red);
		}
	}


}

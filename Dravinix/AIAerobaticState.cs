/*
 * Drives an AI plane's evasive manoeuvres. When the entity has no manoeuvre running, AIExcute
 * polls the battle's missile list for a missile locked on this plane. A found lock may, by the
 * entity's probability, schedule a manoeuvre after a reaction delay. When that time passes, a
 * weighted random pick from the static command table sets the entity's aerobatic flag and command,
 * and later ticks play the manoeuvre. The manoeuvre routines build up angles in specialRotated
 * with SmoothDamp across ticks, and when finished clear both this instance's and the entity's
 * flags through setSpecialMoveReset. Per-manoeuvre state lives on the instance, while the command
 * table is shared by every instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XLua;
using Dravinix;

public class AIAerobaticState : State
{
	//数据
	private static List<AIAerobaticCmd> aerobaticCmdList = new List<AIAerobaticCmd>();

	//姿态管理数据
	private static float DetectMissileInterval = 0.5f;
	/// <summary>
	/// After a lock is found, the next poll waits this many seconds instead of
	/// DetectMissileInterval, whether or not a manoeuvre was scheduled.
	/// </summary>
	private static float DetectMissileFreeze = 3f;
	private float nextDetectMissileTime = 0f;

	private bool curInAerobatic = false;
	/// <summary>
	/// A negative value means no manoeuvre is pending; otherwise it holds the Time.time at which
	/// InitAerobaticMove fires.
	/// </summary>
	private float nextAerobaticTime = -1f;
	/// <summary>
	/// Set to the current rotation times Euler(180, 0, 180), which equals a 180-degree turn about
	/// the local up axis: upright, facing back the way the plane came.
	/// </summary>
	private Quaternion reverseRotation = Quaternion.identity;
	private float horizSpeed = 200f;
	/// <summary>
	/// Velocity x and z belong to the pitch and roll accumulators; y is reused for easing
	/// horizSpeed.
	/// </summary>
	private Vector3 specialRotateVelocity = Vector3.zero;
	private Vector3 specialRotated = Vector3.zero;
	/// <summary>
	/// False while a back or rapidBack recovery is still easing toward reverseRotation.
	/// </summary>
	private bool isAutoAdjustOver = true;
	private Vector3 autoAdjustVelocity = Vector3.zero;
	private float verticalRotateStartTime = 0f;
	private float verticalSpeedStartTime = 0f;
	static AIAerobaticState()
	{
		InitAerobaticParams();
	}

	static void InitAerobaticParams()
	{
		aerobaticCmdList.Clear();
		aerobaticCmdList.Add(new AIAerobaticCmd(AIAerobaticType.left, 0.35f));
		aerobaticCmdList.Add(new AIAerobaticCmd(AIAerobaticType.right, 0.35f));
		aerobaticCmdList.Add(new AIAerobaticCmd(AIAerobaticType.back, 0.2f));
		aerobaticCmdList.Add(new AIAerobaticCmd(AIAerobaticType.top, 0.1f));
	}

	/// <summary>
	/// Only sets the entity's flags. The next AIExcute on an instance whose curInAerobatic is false
	/// latches the manoeuvre and captures reverseRotation.
	/// </summary>
	public static void StartAerobaticMove(AIEntity entity, AIAerobaticType aerobaticType)
	{
		entity.isInAerobatic = true;
		entity.aerobaticCmd = aerobaticType;
	}

	/// <summary>
	/// Clears the schedule and latch but not specialRotated, which only setSpecialMoveReset zeroes.
	/// </summary>
	public void AIEnter(AIEntity entity)
	{
		curInAerobatic = false;
		nextAerobaticTime = -1f;
	}

	/// <summary>
	/// Returns true only on ticks that ran a manoeuvre step.
	/// </summary>
	public bool AIExcute(AIEntity entity)
	{
		if (entity.isInAerobatic)
		{
			// Latching on the first tick means reverseRotation is captured once per manoeuvre
			// rather than every frame.
			if(!curInAerobatic)
			{
				curInAerobatic = entity.isInAerobatic;
				reverseRotation = entity.AITrans.rotation * Quaternion.Euler(180, 0, 180);
			}
            DoAerobaticMove(entity);
			return true;
		}
		else
		{
			// Polls only when nothing is scheduled, so a pending manoeuvre suppresses detection
			// until it starts.
			if(nextAerobaticTime < 0f)
			{
				DetectMissile(entity);
			}
			else
			{
				if(Time.time > nextAerobaticTime)
				{
					nextAerobaticTime = -1f;
					InitAerobaticMove(entity);
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Matches the lock by the target unit manager's HashCode. Example: with enterAerobaticProb
	/// 0.4, a lock schedules a manoeuvre on 40% of draws; either way the next poll waits 3 s,
	/// against 0.5 s when no lock is seen.
	/// </summary>
	void DetectMissile(AIEntity entity)
	{
		if(Time.time < nextDetectMissileTime)
		{
			return;
		}
		bool found = false;
		List<MissileTrace> missiles = BattleContext.GetMissileList();
		for (int i = 0; i < missiles.Count; i++)
		{
			MissileTrace mt = missiles[i];
			if (mt.TargetUnitManager != null &&
				mt.TargetUnitManager.HashCode == entity.aiPlaneAction.UnitManager.HashCode)
			{
				found = true;
				break;
			}
		}
		if (found)
		{	
			float prop = UnityEngine.Random.Range(0f, 1f);
			if(prop < entity.enterAerobaticProb)
			{
				//在副状态的时候按概率打姿态
				nextAerobaticTime = Time.time + entity.aerobaticReactDelay;	// 故意来一个反应时间
			}
		}
		if(found)
		{
			nextDetectMissileTime = Time.time + DetectMissileFreeze;
		}
		else
		{
			nextDetectMissileTime = Time.time + DetectMissileInterval;
		}
	}

	public void AIExit(AIEntity entity)
	{
		
	}

	void InitAerobaticMove(AIEntity entity)
	{
		AIAerobaticType aerobaticType = ChooseAerobatic();
		StartAerobaticMove(entity, aerobaticType);
	}

	/// <summary>
	/// Roulette pick over the table's weights 0.35, 0.35, 0.2 and 0.1 (total 1.0). A draw of 0.8
	/// skips left (0.45 remains) and right (0.1 remains), then lands in back since 0.1 &lt; 0.2.
	/// rapidBack is not in the table, so it is never chosen here. If no bucket catches the draw,
	/// left is returned.
	/// </summary>
	AIAerobaticType ChooseAerobatic()
	{
		AIAerobaticType type = AIAerobaticType.left;
		int count = aerobaticCmdList.Count;
		float propSum = 0f;
		for (int i = 0; i < count; i++)
		{
			propSum += aerobaticCmdList[i].prop;
		}
		float randOffset = UnityEngine.Random.Range(0f, propSum);
		for (int i = 0; i < count; i++)
		{
			AIAerobaticCmd cmd = aerobaticCmdList[i];
			float prop = cmd.prop;
			if (randOffset < prop)
			{
				type = cmd.command;
				break;
			}
			else 
			{
				randOffset -= prop;
			}
		}
		return type;
	}

	void DoAerobaticMove(AIEntity entity)
	{
		// Any command other than left, right, back or rapidBack, top included, runs DoTop.
		switch (entity.aerobaticCmd) 
		{
		case AIAerobaticType.left :
			HorizRoll(entity, -1);
			break;
		case AIAerobaticType.right :
			HorizRoll(entity, 1);
			break;
		case AIAerobaticType.back :
			DoBack(entity);
			break;	
		case AIAerobaticType.rapidBack :
			DoRapidBack(entity);
			break;	
		default :
			DoTop(entity);
			break;	
		}
	}		

	/// <summary>
	/// SmoothDamp aims at 810 but the last step is clipped to 720, so two full turns finish in
	/// bounded time instead of creeping up on the goal. The roll goes on the Fighter model with
	/// sign opposite to direct, while the sideways slide goes on AITrans with the sign of direct.
	/// </summary>
	void HorizRoll(AIEntity entity, int direct)
	{
		float angleDelta = 0f;
		Transform tr = entity.AITrans;
		if (specialRotated.z <= 720f)
		{
            float rotateZ = Mathf.SmoothDamp(specialRotated.z, 810f, ref specialRotateVelocity.z, 1f);
			if (rotateZ >= 720f)
			{
				angleDelta = 720f - specialRotated.z;
			}
			else
			{
				angleDelta = rotateZ - specialRotated.z;
			}
			specialRotated.z = rotateZ;
	        entity.Fighter.Rotate(0, 0, angleDelta * -direct);
			if (specialRotated.z <= 360f)
			{
				horizSpeed = Mathf.SmoothDamp(horizSpeed, 200, ref specialRotateVelocity.y, 0.5f);
			}
			else 
			{
				horizSpeed = Mathf.SmoothDamp(horizSpeed, 0, ref specialRotateVelocity.y, 0.5f);
			}

            tr.Translate(horizSpeed * direct * Time.deltaTime, 0, 0);
		}
		else
		{
			// Runs on the tick after the cap is reached. horizSpeed stays 0, so the next roll
			// eases up from 0.
			horizSpeed = 0f;
			setSpecialMoveReset(entity);
		}
	}

	/// <summary>
	/// Three phases: pitch up to 180 degrees (a half loop), hold for one second, then ease the
	/// model's roll and the body toward reverseRotation. Once both are within 0.5 degrees, the
	/// flags are reset on the following tick.
	/// </summary>
	void DoBack(AIEntity entity)
	{			
		float angleDelta = 0f;
		Transform tr = entity.AITrans;
		if (specialRotated.x <= 180f)
		{
			float rotateX = Mathf.SmoothDamp(specialRotated.x, 270f, ref specialRotateVelocity.x, 1f);
			if (rotateX >= 180f)
			{
				angleDelta = 180f - specialRotated.x;
			}
			else
			{
				angleDelta = rotateX - specialRotated.x;
			}
			specialRotated.x = rotateX;
			// A negative rotation about local x raises the nose.
			tr.Rotate(-angleDelta, 0, 0);
			if(specialRotated.x > 180f)
			{
				isAutoAdjustOver = false;
				// Set only once, because the next tick takes the else branch.
				verticalRotateStartTime = Time.time;
			}
		}
		else
		{
			if(isVerticalRotateStaticTime(entity))
				return;
			else
			{
				if(!isAutoAdjustOver)
				{
					autoAdjustModel(entity, 0.300000f);
					autoAdjustPlayer2(entity, 120f);
					Transform model = entity.Fighter;
					float angle = Quaternion.Angle(tr.rotation, reverseRotation);
					if(Mathf.Abs(Mathf.DeltaAngle(model.localEulerAngles.z, 0f)) < 0.5f &&
						angle < 0.5f)
					{
						isAutoAdjustOver = true;
					}
				}
				else
				{
					setSpecialMoveReset(entity);
					autoAdjustVelocity = Vector3.zero;
				}
			}
				
		}
	}

	// 尽可能的不离开目标 背着对方后立刻拉起来
	void DoRapidBack(AIEntity entity)
	{			
		// Works like DoBack, but the pitch targets 235 degrees over a 2.5 s smoothing time and
		// stops early once the nose is within 10 degrees of the target. There is no one-second
		// hold. With no target it returns without progress.
		float angleDelta = 0f;
		Transform tr = entity.AITrans;
		Transform target = entity.targetTransform;
		if (target == null)
		{
			return;
		}
		float fDeltaBack = 235;
		if (specialRotated.x <= fDeltaBack)	// 可调区
		{
			float rotateX = Mathf.SmoothDamp(specialRotated.x, fDeltaBack + 90, ref specialRotateVelocity.x, 2.5f);
			if (rotateX >= fDeltaBack)
			{
				angleDelta = fDeltaBack - specialRotated.x;
			}
			else
			{
				angleDelta = rotateX - specialRotated.x;
			}
			specialRotated.x = rotateX;
			tr.Rotate(-angleDelta, 0, 0);
			if(Vector3.Angle(tr.forward, target.position - tr.position) < 10)
			{
				isAutoAdjustOver = false;
				verticalRotateStartTime = Time.time;
				// Pushing the accumulator just past 235 sends the next tick into recovery.
				specialRotated.x = fDeltaBack + 0.1f;
				return;
			}
			if(specialRotated.x > fDeltaBack)
			{
				isAutoAdjustOver = false;
				verticalRotateStartTime = Time.time;
			}
		}
		else
		{
			if(!isAutoAdjustOver)
			{
				autoAdjustModel(entity, 0.300000f);
				autoAdjustPlayer2(entity, 120f);
				Transform model = entity.Fighter;
				float angle = Quaternion.Angle(tr.rotation, reverseRotation);
				if(Mathf.Abs(Mathf.DeltaAngle(model.localEulerAngles.z, 0f)) < 0.5f &&
					angle < 0.5f)
				{
					isAutoAdjustOver = true;
				}
			}
			else
			{
				setSpecialMoveReset(entity);
				autoAdjustVelocity = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Pitches up 70 degrees (SmoothDamp aims at 90 and the last step is clipped), holds for one
	/// second, then resets with no recovery toward reverseRotation.
	/// </summary>
	void DoTop(AIEntity entity)
	{			
		float angleDelta = 0f;
		Transform tr = entity.AITrans;
		if (specialRotated.x <= 70f)
		{
            float rotateX = Mathf.SmoothDamp(specialRotated.x, 90f, ref specialRotateVelocity.x, 0.5f);
			if (rotateX >= 70f)
			{
				angleDelta = 70f - specialRotated.x;
			}
			else
			{
				angleDelta = rotateX - specialRotated.x;
			}
			specialRotated.x = rotateX;
            tr.Rotate(-angleDelta, 0, 0);
			if(specialRotated.x > 70f)
			{
				verticalSpeedStartTime = Time.time;
			}
		}
		else
		{
			if(isVerticalSpeedStaticTime(entity))
				return;
			else
			{
				setSpecialMoveReset(entity);
			}
		}
	}

	/// <summary>
	/// Clearing the entity flag sends the next AIExcute back to missile polling. The accumulators
	/// must be zeroed because every manoeuvre counts up from 0.
	/// </summary>
	void setSpecialMoveReset(AIEntity entity)
	{

		specialRotated = Vector3.zero;
		specialRotateVelocity = Vector3.zero;
		curInAerobatic = false;
		entity.isInAerobatic = false;
	}

	/// <summary>
	/// Eases only the model's local roll toward 0 over roughly needTime seconds, keeping its pitch
	/// and yaw.
	/// </summary>
	void autoAdjustModel(AIEntity entity, float needTime)
	{
		Transform model = entity.Fighter;
		Vector3 eulerAngles = model.localEulerAngles;
		eulerAngles.z = Mathf.SmoothDampAngle(eulerAngles.z, 0f, ref autoAdjustVelocity.z, needTime);
		model.localRotation = Quaternion.Euler(eulerAngles);
	}

	/// <summary>
	/// needTime is used as a rate in degrees per second: 120 closes a 60-degree gap in 0.5 s.
	/// </summary>
	void autoAdjustPlayer2(AIEntity entity, float needTime)
	{
		Transform tr = entity.AITrans;
		Quaternion r = reverseRotation;
		tr.rotation = Quaternion.RotateTowards(tr.rotation, r, Time.deltaTime * needTime);
	}

	/// <summary>
	/// True for one second after the pitch phase ends.
	/// </summary>
	bool isVerticalRotateStaticTime(AIEntity entity)
	{
		if(verticalRotateStartTime + 1f > Time.time)
		{
			return true;
		}
		return false;
	}

	bool isVerticalSpeedStaticTime(AIEntity entity)
	{
		if(verticalSpeedStartTime + 1f > Time.time)
		{
			return true;
		}
		return false;
	}
}

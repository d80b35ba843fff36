/*
 * Drives an AI plane's cannon attack. Each AIExcute call first steers toward the target. One
 * second after entry it opens a firing window as long as the cannon's HotTime and fires no faster
 * than every 0.2 seconds. When that window ends, or the cannon conditions fail, it calls
 * AIUtilities.ChangeStateByDistance. Steering picks either a predicted turn or a locked rotation
 * facing opposite the target's heading, using proximity flags that persist on the instance between
 * entries.
 */
using UnityEngine;
using Dravinix;

public class CannonFireState : State
{
	/// <summary>
	/// Shared by every instance: the minimum gap in seconds between CannonFire calls.
	/// </summary>
	private static float cannonFireRateTime = 0.2f;
    private float lastCannonFireTime = 0.0f;

    /// <summary>
    /// Only a default, since AIEnter overwrites it with the cannon's HotTime, which sets how long
    /// the firing window stays open.
    /// </summary>
    float cannonOverheatThreshold = 3.0f;

	const float rotateTimeBeforeFire = 1f;	

	/// <summary>
	/// Steering variant switch: 1 selects RotateTowardCannonTargetV1, and any other value selects
	/// V2.
	/// </summary>
	private static int RotateTowardScheme = 2;	
    /// <summary>
    /// AIEnter does not reset these flags, so they carry over between entries until the target is
    /// found outside the 200 zone.
    /// </summary>
    bool isVeryNear_200 = false;
    bool isVeryNear_100 = false;    
	bool isVeryNearRotating = false;
    bool isDoingCannonFire = false;
    Quaternion veryNearRotation = Quaternion.identity;

    public CannonFireState()
    {

	}

	public void AIEnter(AIEntity entity)
	{
        isDoingCannonFire = false;
		// Starting the rate timer at entry makes the first shot wait at least the fire-rate gap,
		// although the one-second turn-in gate already covers it.
		lastCannonFireTime = Time.time;
		entity.lastEnterStateTime = Time.time;

		//Adjust missile fire to enter cannon 
		if (AIUtilities.CanFireMissile(entity))
		{
			entity.lastFireMissileTime = Time.time;
			entity.aiPlaneAction.MissileFire (entity.targetUnitManager);
		}

		cannonOverheatThreshold = entity.aiPlaneAction.CannonProperty.HotTime;
	}

    public bool AIExcute(AIEntity entity)
    {
        RotateTowardCannonTarget(entity);
		
        // Steering runs on every call, but firing and the cannon-condition check wait until one
        // second after entry.
        if (entity.lastEnterStateTime + rotateTimeBeforeFire < Time.time)
        {
            if (!AIUtilities.isInCannonCondition(entity))
            {
                AIUtilities.ChangeStateByDistance(entity);
            }

            cannonFire(entity);
        }

        return true;
    }

	public void AIExit(AIEntity entity)
    {
        // The cannon is stopped only if CannonFireStart was issued during this stay.
        if (isDoingCannonFire)
        {

            entity.aiPlaneAction.CannonFireStop();
        }
	}
	
	void cannonFire(AIEntity entity)
    {
        // Example: HotTime 3 and entry at t=10 allow shots between t=11 and t=14, after which
        // ChangeStateByDistance is called.
        if (entity.lastEnterStateTime + cannonOverheatThreshold + rotateTimeBeforeFire > Time.time)
        {
            if (lastCannonFireTime + cannonFireRateTime < Time.time)
            {
                lastCannonFireTime = Time.time;

                if(!isDoingCannonFire)
                {
                    // Because this flag is set here, CannonFireStart is sent once per stay, just
                    // before the first CannonFire, with the window length and the fire rate.
                    isDoingCannonFire = true;

                    entity.aiPlaneAction.CannonFireStart(cannonOverheatThreshold, cannonFireRateTime);
                }

                entity.aiPlaneAction.CannonFire();
            }
        }
        else
        {
            AIUtilities.ChangeStateByDistance(entity);
        }
    }

    void RotateTowardCannonTarget(AIEntity entity)
	{
		if (RotateTowardScheme == 1)
			RotateTowardCannonTargetV1 (entity);
		else
			RotateTowardCannonTargetV2 (entity);
	}	

	void RotateTowardCannonTargetV1(AIEntity entity)
	{
		float distance = AIUtilities.GetSqrDisToTarget(entity);
		if (distance < 40000f)
		{
			// The intercept decision is made once, on first coming inside squared distance 40000
			// (200 units), and it is kept until the target moves back out.
			if (!isVeryNear_200 && entity.targetTransform != null) {
				isVeryNear_200 = true;
				isVeryNearRotating = false;

				UnitManager targetUnit = entity.targetTransform.GetComponent<UnitManager>();
				if (targetUnit != null) {
					float targetVelocity = targetUnit.GetSpeed();
					if (!Mathf.Approximately (targetVelocity, 0)) {					
						float velocity = entity.CurrentSpeed;
						float dis = AIUtilities.GetDisToTarget(entity);
						// Closing time assumes a head-on approach. With 150 units, target speed 50
						// and own speed 100, timeCost is 1, and with searchRotateSpeed 90
						// angleCost is 90. The locked turn is chosen only if the heading gap
						// exceeds 90 degrees.
						float timeCost = dis / (targetVelocity + velocity);					
						float angle = Vector3.Angle (-entity.targetTransform.forward, entity.AITrans.forward);
						float angleCost = timeCost * entity.searchRotateSpeed;													
						if (angleCost < angle) {
							isVeryNearRotating = true;
							Vector3 lookDir = -entity.targetTransform.forward;
							veryNearRotation = Quaternion.LookRotation (lookDir);
						}
					}
				}
			} 

			if (isVeryNearRotating)
			{				
				AIUtilities.setRotateDirection_new2 (entity, veryNearRotation, entity.searchRotateSpeed);
			}
			else
			{
				AIUtilities.setRotateDirection_predict(entity, entity.searchRotateSpeed + 20f);
			}
		}	
		else
		{
			isVeryNear_200 = false;									
			AIUtilities.setRotateDirection_predict(entity, entity.searchRotateSpeed + 20f);
		}
	}

	void RotateTowardCannonTargetV2(AIEntity entity)
	{
		float distance = AIUtilities.GetSqrDisToTarget(entity);
		if (distance < 40000f)
		{
			if (!isVeryNear_200 && entity.targetTransform != null) {
				isVeryNear_200 = true;
				isVeryNearRotating = false;

				float angle = Vector3.Angle (-entity.targetTransform.forward, entity.AITrans.forward);
				// The plane locks onto the reverse of the target's heading only when it is already
				// within 12 degrees of it. Inside 100 units the check runs once more with a
				// 4-degree limit and can release the lock.
				if (angle < 12) { 
					isVeryNearRotating = true;
					Vector3 lookDir = -entity.targetTransform.forward;
					veryNearRotation = Quaternion.LookRotation (lookDir);
				}		
			} 

			if (distance < 10000f && !isVeryNear_100 && entity.targetTransform != null) {
				isVeryNear_100 = true;

				float angle = Vector3.Angle (-entity.targetTransform.forward, entity.AITrans.forward);
				if (angle < 4) { 
					isVeryNearRotating = true;
					Vector3 lookDir = -entity.targetTransform.forward;
					veryNearRotation = Quaternion.LookRotation (lookDir);
				}	
				else
				{
					isVeryNearRotating = false;
				}
			}


			if (isVeryNearRotating)
			{
				AIUtilities.setRotateDirection_new2 (entity, veryNearRotation, entity.searchRotateSpeed);
			}
			else
			{
				AIUtilities.setRotateDirection_predict(entity, entity.searchRotateSpeed + 20f);
			}
		}	
		else
		{
			isVeryNear_200 = false;
			isVeryNear_100 = false;
			AIUtilities.setRotateDirection_predict(entity, entity.searchRotateSpeed + 20f);
		}
	}	
}

/*
 * Runs an AI plane's search phase. On the first entry of an instance it idles for 2, 4, 6 or 8
 * seconds, then steers toward the target for up to searchTime seconds. Once the target can be
 * seen, it switches to the cannon state within 1400 units or to the missile state beyond that. If
 * the search time runs out it calls ChangeStateByDistance. While searching, close range uses a
 * one-time head-on intercept decision, and otherwise a predicted turn or, for robot AIs, a
 * chance-based rapid-back aerobatic.
 */
using UnityEngine;
using System.Collections.Generic;
using Dravinix;

public class SearchTargetState : State
{
    private float firstSearchWaitTime;
    
    static readonly float enterCannonStateDistance = Mathf.Pow(1400, 2);//1400 is very close

    /// <summary>
    /// This index is static, so consecutive picks across all instances never repeat the same wait
    /// time back to back.
    /// </summary>
    static int lastWaitTimeIndex = 0;
    static List<float> firstSearchWaitTimeList = new List<float>() { 2f, 4f, 6f, 8f };

    static readonly float closeDistanceSqrtm = Mathf.Pow(1000, 2);
    bool isVeryNear = false;    
    /// <summary>
    /// Only the first entry of this instance waits: the flag is cleared when the wait ends and is
    /// never set again.
    /// </summary>
    bool isFirstEnterSearch = true;
    bool isVeryNearRotating = false;
    Quaternion veryNearRotation = Quaternion.identity;

    public SearchTargetState()
    {
    }
    
    public void AIEnter(AIEntity entity)
    {
        entity.lastEnterStateTime = Time.time;	

        if (isFirstEnterSearch)
        {
            firstSearchWaitTime = GetRandomFirstSearchWaitTime();
        }

    }

    public bool AIExcute(AIEntity entity)
    {
        if (isFirstEnterSearch)
        {
            // Returns false while waiting, which skips both searching and steering.
            if (IsWaitForFirstSearch(entity))
            {
                return false;
            }
            else
            {            
                isFirstEnterSearch = false;
                // Restarting the clock here makes the searchTime interval count from the end of
                // the wait rather than from entry.
                entity.lastEnterStateTime = Time.time;
            }
        }
     
        if (!InSearchTimeInterval(entity))
        {
            AIUtilities.ChangeStateByDistance(entity);
            return false;
        }

        if (AIUtilities.CanSeeTarget(entity))
        {
            float sqrDis = AIUtilities.GetSqrDisToTarget(entity);
            // The distance is compared squared: 1400 squared is 1,960,000.
            if(sqrDis < enterCannonStateDistance)
                entity.sm.EnterFireCannonState();
            else
                entity.sm.EnterFireMissileState();

            return false;
        }

        // The same one-time intercept check as the cannon state's V1 steering: it is decided on
        // first coming inside 200 units and cleared on leaving that range.
        if (AIUtilities.GetSqrDisToTarget(entity) < 40000f)
        {
            if (!isVeryNear && entity.targetTransform != null)
            {
                isVeryNear = true;
                isVeryNearRotating = false;

                UnitManager targetUnit = entity.targetTransform.GetComponent<UnitManager>();
                if (targetUnit != null)
                {
                    float targetVelocity = targetUnit.GetSpeed();
                    if (!Mathf.Approximately(0, targetVelocity))
                    {
                        float velocity = entity.CurrentSpeed;
                        float dis = AIUtilities.GetDisToTarget(entity);
                        float timeCost = dis / (targetVelocity + velocity);
                        float angle = Vector3.Angle(-entity.targetTransform.forward, entity.AITrans.forward);
                        float angleCost = timeCost * entity.searchRotateSpeed;
                        if (angleCost < angle)
                        {
                            Vector3 lookDir = -entity.targetTransform.forward;
                            veryNearRotation = Quaternion.LookRotation(lookDir);
                            isVeryNearRotating = true;
                        }
                    }
                }
            }

            if (isVeryNearRotating)
            {
                AIUtilities.setRotateDirection_new2(entity, veryNearRotation, entity.searchRotateSpeed);
            }
            else
            {
                RotateTowardSearchTarget(entity);
            }
        }
        else
        {
            isVeryNear = false;
            RotateTowardSearchTarget(entity);
        }

        return true;
    }

    public void AIExit(AIEntity entity)
    {        
        // Records the exit time in lastEnterTime, a different field from lastEnterStateTime.
        entity.lastEnterTime = Time.time;
    }  
    
    bool IsWaitForFirstSearch(AIEntity entity)
    {       
        if ((entity.lastEnterStateTime + firstSearchWaitTime) > Time.time)
        {
            return true;
        }

        return false;
    }

    bool InSearchTimeInterval(AIEntity entity)
    {
        // Example: a start at t=5 with searchTime 10 ends searching after t=15.
        if(entity.lastEnterStateTime + entity.searchTime < Time.time)
        {    
            return false;
        }

        return true;
    }

    void RotateTowardSearchTarget(AIEntity entity)
    {
        float speed = entity.searchRotateSpeed;
        Transform thisTrans = entity.AITrans;
        Transform searchTarget = entity.targetTransform;
        
        if(searchTarget == null)
        {
            return;
        }

        bool specialRotate = false;
       
        float sqrDis = (searchTarget.position - thisTrans.position).sqrMagnitude;
        // CanSearchSpecialBack is evaluated last, so the short-circuiting && spends its two-second
        // timer only when every other condition holds. The 1000-unit limit is compared squared.
        if (sqrDis < closeDistanceSqrtm
            && AIUtilities.isFrontOfTarget(entity)
            && !entity.isInAerobatic
            && entity.isRobotAI
            && CanSearchSpecialBack(entity))
        {
            specialRotate = true;
        }

        if(specialRotate)
        {
            AIAerobaticState.StartAerobaticMove(entity, AIAerobaticType.rapidBack);
        }
        else
        {
            AIUtilities.setRotateDirection_predict(entity, speed);
        }           
    }

    private static float GetRandomFirstSearchWaitTime()
    {
        int count = firstSearchWaitTimeList.Count;

        int index = UnityEngine.Random.Range(0, count);
        // A repeated roll steps to the next index, wrapping around: last index 3 with roll 3
        // becomes 4, wraps to 0, and gives 2 seconds.
        if (lastWaitTimeIndex == index)
        {
            index = (index + 1);
            if(index == count)
            {
                index = 0;
            }
        }

        lastWaitTimeIndex = index;
        return firstSearchWaitTimeList[index];
     }


      public bool CanSearchSpecialBack(AIEntity srcEntity)
      {
          // Allows at most one roll every two seconds, and the timestamp is updated whether or not
          // the roll succeeds.
          if ((Time.time - srcEntity.lastSearchSpecialBackTime) > 2.0f)
          {
              srcEntity.lastSearchSpecialBackTime = Time.time;
              // The chance scales with intelligent: 5 gives 0.5, and 10 or more makes success
              // nearly certain.
              float stimulateRatio = srcEntity.intelligent * 0.1f;
              if (Random.value < stimulateRatio)
              {
                  return  true;                  
              }
          }

          return false;
      }   

}

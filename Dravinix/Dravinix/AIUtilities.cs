/*
 * Stateless helpers for AI plane logic. They cover geometry tests between an entity and its target
 * (distance, view cone, in front or behind), timing and probability gates for searching and
 * firing, and flag-recapture state checks. They also provide steering that turns the body toward a
 * point or rotation while banking the model, random wander targets, and an eight-sector
 * classification of a point around a viewer. Steering flows from RotateTowardPosition or the
 * setRotateDirection wrappers into RotateTowardRotation. That method keeps the bank-smoothing
 * velocity on the entity between frames.
 */
using UnityEngine;
using System;
using XLua;

namespace Dravinix
{
	public class AIUtilities
	{
		public const float DIR_DIS = 9000f;

		/// <summary>
		/// A missing transform returns 0, which cannot be told apart from a plane at y 0.
		/// </summary>
		public static float GetHeight(AIEntity entity)
		{
			Transform trans = entity.AITrans;
			if (trans == null)
			{
				return 0;
			}
			Vector3 pos = entity.AITrans.position;
			return pos.y;
		}

		/// <summary>
		/// Returning float.MaxValue when either transform is missing makes any upper-limit distance
		/// check fail.
		/// </summary>
		public static float GetSqrDisToTarget(IAIPlaneEntity entity)
		{
			if(entity.AITrans == null || entity.AttackTarget == null)
			{
				return float.MaxValue;
			}
			Vector3 pos = entity.AITrans.position;
			Vector3 targetPos = entity.AttackTarget.position;
			Vector3 delta = targetPos - pos;
			return delta.sqrMagnitude;
		}

		/// <summary>
		/// The missing-target case stays huge after the square root, about 1.8e19.
		/// </summary>
		public static float GetDisToTarget(AIEntity entity)
		{
			float sqrDis = GetSqrDisToTarget(entity);
			return Mathf.Sqrt(sqrDis);
		}

		/// <summary>
		/// Both a squared-distance test against sqrLockDistance and a cone of canSeeAngle degrees
		/// around the nose must pass. sqrLockDistance is compared as a squared value.
		/// </summary>
		public static bool CanSeeTarget(AIEntity srcEntity)
		{
			Transform srcTrans = srcEntity.AITrans;
			Transform targetTransform = srcEntity.targetTransform;
			if (targetTransform == null)
			{
				return false;
			}
			Vector3 dir = targetTransform.position - srcTrans.position;
			float canSeeAngle = srcEntity.canSeeAngle;
			float sqrDis = (srcTrans.position - targetTransform.position).sqrMagnitude;
			if (sqrDis <= srcEntity.sqrLockDistance && Vector3.Angle(srcTrans.forward, dir) <= canSeeAngle)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A positive dot of the target's forward with the vector from this plane to the target
		/// means the target points away from us, so we are behind it. No range or cone limit
		/// applies.
		/// </summary>
		public static bool isBackOfTarget(AIEntity srcEntity)
		{
			Transform srcTrans = srcEntity.AITrans;
			Transform targetTransform = srcEntity.targetTransform;
			if (targetTransform == null)
			{
				return false;
			}
			Vector3 dir = targetTransform.position - srcTrans.position;
			if (Vector3.Dot(targetTransform.forward, dir) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// f &lt; -0.5 puts the target more than 120 degrees off our nose (cos 120 = -0.5). The
		/// angle test requires both headings to be within 55 degrees of each other, so both fly
		/// roughly the same way with the target behind us.
		/// </summary>
		public static bool isFrontOfTarget(AIEntity srcEntity)
		{
			Transform srcTrans = srcEntity.AITrans;
			Transform targetTransform = srcEntity.targetTransform;
			if (targetTransform == null)
			{
				return false;
			}
			Vector3 dir = targetTransform.position - srcTrans.position;
			float f = Vector3.Dot(srcTrans.forward, dir.normalized);
			float angle = Vector3.Angle(srcTrans.forward, targetTransform.forward);
			if (f < -0.5f && angle < 55)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only checks that the target is in the forward half-space, at any angle under 90 degrees.
		/// </summary>
		public static bool IsFaceTarget(AIEntity srcEntity)
		{
			Transform srcTrans = srcEntity.AITrans;
			Transform targetTransform = srcEntity.targetTransform;
			if (targetTransform == null)
			{
				return false;
			}
			Vector3 dir = targetTransform.position - srcTrans.position;
			if (Vector3.Dot(srcTrans.forward, dir) > 0)
			{
				return true;
			}
			return false;
		}

		public static void ChangeStateByDistance(AIEntity entity)
		{
			AIMoveStateBeta.SwitchState(entity);
		}

		/// <summary>
		/// True once canSearchTime seconds have passed since lastEnterTime.
		/// </summary>
		public static bool canSearchTime(AIEntity entity)
		{
			if(entity.lastEnterTime + entity.canSearchTime < Time.time)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// dis2 is squared, so enterCannonDistance is compared as a squared distance. The cone is
		/// 15 degrees off the nose.
		/// </summary>
		public static bool isInCannonCondition(AIEntity srcEntity)
		{
			Transform srcTrans = srcEntity.AITrans;
			Transform targetTransform = srcEntity.targetTransform;
			if (targetTransform == null)
			{
				return false;
			}
			Vector3 dir = targetTransform.position - srcTrans.position;
			float dis2 = dir.sqrMagnitude;
			float angle = Vector3.Angle(srcTrans.forward, dir);
			if (dis2 < srcEntity.enterCannonDistance && angle < 15)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A draw above 1 - fireProb happens with probability fireProb; for example, 0.3 passes
		/// draws above 0.7. fireMissileInterval must also have elapsed. lastFireMissileTime is not
		/// updated here.
		/// </summary>
		public static bool CanFireMissile(AIEntity srcEntity)
		{
			bool can = false;
			float rand = UnityEngine.Random.value;
			if (rand > 1.0f - srcEntity.fireProb && srcEntity.lastFireMissileTime + srcEntity.fireMissileInterval < Time.time)
			{
				can = true;
			}
			return can;
		}


		/// <summary>
		/// Narrower than IsRecaptureFlag, because it also requires Substep 1.
		/// </summary>
		public static bool IsCloseToRecaptureFlag(AIPlaneEntity entity)
		{
			IAIPlaneState curState = entity.MajorStateMachine.CurrentState;
			if (curState != null && curState.StateType == AIPlaneStateType.Flag_Recapture && curState.Substep == 1)
				return true;
			return false;
		}

		public static bool IsRecaptureFlag(AIPlaneEntity entity)
		{
			IAIPlaneState curState = entity.MajorStateMachine.CurrentState;
			if (curState != null && curState.StateType == AIPlaneStateType.Flag_Recapture)
				return true;
			return false;
		}

		/// <summary>
		/// Only when no aerobatic is running and the point lies more than 150 degrees off the nose
		/// does it roll moveAwayFlipFlopProb for a back manoeuvre.
		/// </summary>
		public static void TryAerobaticWhenMoveAway(AIPlaneEntity entity, Vector3 targetPosition)
		{
			AIAerobaticType aerobaticType = entity.AerobaticType;
			if (aerobaticType == AIAerobaticType.none)
			{
				Vector3 dir = targetPosition - entity.AITrans.position;
				float angle = Vector3.Angle(entity.AITrans.forward, dir);
				if (angle > 150)
				{
					float flipProb = entity.GradeParam.moveAwayFlipFlopProb;
					if (UnityEngine.Random.Range(0f, 1f) < flipProb)
					{
						entity.MajorStateMachine.StartAerobatic(AIAerobaticType.back);
					}
				}
			}
		}

		/// <summary>
		/// 飞机主体旋转
		/// </summary>
		/// <param name="srcEntity">Source entity.</param>
		/// <param name="targetPosition">Target position.</param>
		/// <param name="rotateSpeed">Rotate speed.</param>
		public static void RotateTowardPosition(IAIPlaneEntity srcEntity, Vector3 targetPosition, float rotateSpeed)
		{
			Transform srcTrans = srcEntity.AITrans;

			Vector3 srcPos = srcTrans.position;
			// LookRotation with world up keeps the body unrolled. Banking is applied to the model
			// separately.
			Quaternion destQua = Quaternion.LookRotation(targetPosition - srcPos, Vector3.up);

			RotateTowardRotation(srcEntity, destQua, rotateSpeed);
		}

		/// <summary>
		/// 飞机主体旋转
		/// </summary>
		/// <param name="srcEntity">Source entity.</param>
		/// <param name="destQua">Destination rotation.</param>
		/// <param name="rotateSpeed">Rotate speed.</param>
		public static void RotateTowardRotation(IAIPlaneEntity srcEntity, Quaternion destQua, float rotateSpeed)
		{
			// Turns the body at most rotateSpeed degrees per second. It then derives a bank from
			// the yaw remaining between the pre-turn rotation and the goal, and eases the model
			// toward it over about 0.6 s.
			Transform srcTrans = srcEntity.AITrans;
			Transform srcFighter = srcEntity.Fighter;

			Quaternion srcQua = srcTrans.rotation;
			Quaternion preQua = srcTrans.rotation;
			Quaternion newQua = Quaternion.RotateTowards(srcQua, destQua, Time.deltaTime * rotateSpeed);

			srcTrans.rotation = newQua;

			float destZ = getRotateZ_new(srcTrans, preQua, destQua);
			Vector3 localEuler = srcFighter.localEulerAngles;
			float newZ = localEuler.z;

			// SmoothDampAngle needs its velocity carried across calls, and this class holds no
			// state, so the entity keeps it.
			float rotateZVelocity = srcEntity.RotateZVelocity;
			newZ = Mathf.SmoothDampAngle(newZ, destZ, ref rotateZVelocity, 0.6f);
			srcEntity.RotateZVelocity = rotateZVelocity;

			// Pitch and yaw are written as 0, so the model only carries roll relative to the body.
			srcFighter.localEulerAngles = new Vector3(0, 0, newZ);
		}

		public static void setRotateDirection_new2(AIEntity srcEntity, float rotateSpeed)
		{
			Transform tar = srcEntity.targetTransform;
			if (tar == null)
			{
				return;
			}
			RotateTowardPosition(srcEntity, tar.position, rotateSpeed);
		}

		public static void setRotateDirection_new2(AIEntity srcEntity, Quaternion destQua, float rotateSpeed)
		{
			RotateTowardRotation(srcEntity, destQua, rotateSpeed);
		}

		/// <summary>
		/// Leads the target by 200 times the cannon round's flight time along the target's forward.
		/// Example: 3000 away at cannon speed 1500 gives 2 s, so the aim point is 400 ahead.
		/// </summary>
		public static void setRotateDirection_predict(AIEntity srcEntity, float rotateSpeed)
		{
			Transform srcTrans = srcEntity.AITrans;
			Transform tar = srcEntity.targetTransform;
			if (tar == null)
			{
				return;
			}
			Vector3 tarPos = tar.position;
			Vector3 srcPos = srcTrans.position;
			float dis = Vector3.Distance(tarPos, srcPos);
			float cannonSpeed = CfgDataCollection.GetPlaneCommonAttrCfgData(true).CannonSpeed;
			float time = dis / cannonSpeed;
			Vector3 pre = tar.position + 200 * time * tar.forward;

			RotateTowardPosition(srcEntity, pre, rotateSpeed);
		}

		/// <summary>
		/// y is the negated remaining yaw, normalised to -180..180. Under 10 degrees there is no
		/// bank; from 10 to 30 the magnitude curves from 31 to 45; beyond 30 it is fixed at 45.
		/// Example: 20 degrees of yaw remaining gives y = -20 and rotateZ = 10.5 - 52 = -41.5.
		/// </summary>
		private static float getRotateZ_new(Transform srcTF, Quaternion preQua, Quaternion destQua)
		{
			float rotateZ = 0f;
			Quaternion deltaQua = Quaternion.Inverse(preQua) * destQua;
			Vector3 eurler = deltaQua.eulerAngles;
			float y = Mathf.DeltaAngle(eurler.y, 0.0f);
			if (Mathf.Abs(y) < 10f)
			{
				rotateZ = 0f;
			}
			else
			{
				if (Mathf.Abs(y) < 30f)
				{
					if (y < 0)
					{
						rotateZ = -210 / y - 52;
					}
					else 
					{
						rotateZ = -210 / y + 52;
					}
				}
				else
				{
					if (y < 0f)
					{
						rotateZ = -45f;
					}
					else 
					{
						rotateZ = 45f;
					}
				}
			}
			return rotateZ;
		}
			
		/// <summary>
		/// Steps each axis 400 units from the current position inside a fixed box: x and z within
		/// ±8000, y from 500 to 4000.
		/// </summary>
		public static Vector3 CalcRandomTargetPoition(IAIPlaneEntity entity)
		{
			Vector3 cur = entity.AITrans.position;
			Vector3 dir = entity.AITrans.forward;
			Vector3 normal = dir.normalized;
			float minX = -8000f;
			float maxX = 8000f;
			float minY = 500f;
			float maxY = 4000f;
			float minZ = -8000f;
			float maxZ = 8000f;

			Vector3 target = new Vector3();
			target.x = CalcRandomAxisValue(cur.x, normal.x, minX, maxX);
			target.y = CalcRandomAxisValue(cur.y, normal.y, minY, maxY);
			target.z = CalcRandomAxisValue(cur.z, normal.z, minZ, maxZ);

			return target;
		}
			
		/// <summary>
		/// rate is cur's fraction of the way through [min, max], scaled by 1 - normalized. The
		/// value drops 400 with that probability, else rises 400, then clamps. Example: y 3125 is
		/// 0.75 of 500..4000. Flying level gives a 75% chance to drop to 2725; heading along +axis
		/// makes rate 0, so it always rises.
		/// </summary>
		private static float CalcRandomAxisValue(float cur, float normalized, float min, float max)
		{
			float ret = 0.0f;
			float rate = ((cur - min) / (max - min)) * (1.0f - normalized);
			float rand = UnityEngine.Random.Range(0f, 1f);
			ret = (rand < rate ? (cur - 400f) : (cur + 400f));
			ret = Mathf.Clamp(ret, min, max);
			return ret;
		}

		/// <summary>
		/// Splits a random total so that x² + y² = total², a point on that circle, and flips y's
		/// sign by coin. Range(0, 100) is the int overload, so 0..49 gives -1 at 50%.
		/// </summary>
		public static Vector2 CalcRandomRotateAngle(float minAngle, float maxAngle)
		{
			float totalAngle = UnityEngine.Random.Range(minAngle, maxAngle);
			float xAngle = UnityEngine.Random.Range(-totalAngle, totalAngle);
			float yAngle = Mathf.Sqrt(totalAngle * totalAngle - xAngle * xAngle);
			yAngle *= UnityEngine.Random.Range(0, 100) < 50 ? -1 : 1;
			return new Vector2(xAngle, yAngle);
		}

		/// <summary>
		/// Sectors are numbered clockwise from the nose as seen from above, with heights flattened.
		/// 1 to 4 cover the right side in 45-degree steps front to rear; 5 to 8 cover the left side
		/// rear to front, so 8 is front-left. A point straight ahead or behind counts as left. A
		/// null viewer yields 1.
		/// </summary>
		public static int CalcRelativeArea(Transform viewerTrans, Vector3 point)
		{
			int ret = 1;
			if (viewerTrans == null)
			{
				return ret;
			}
			Vector3 viewerPoint = viewerTrans.position;
			Vector3 delta = point - viewerPoint;
			Vector3 viewerFwd = viewerTrans.forward;
			Vector3 viewerRight = viewerTrans.right;
			viewerRight.y = viewerFwd.y = delta.y = 0f;
			bool isRight = Vector3.Dot(viewerRight, delta) > 0f;
			float deltaAngle = Vector3.Angle(viewerFwd, delta);
			if (isRight)
			{
				if (deltaAngle < 45f)
				{
					ret = 1;
				}
				else if (deltaAngle < 90f)
				{
					ret = 2;
				}
				else if (deltaAngle < 135f)
				{
					ret = 3;
				}
				else 
				{
					ret = 4;
				}
			}
			else 
			{
				if (deltaAngle < 45f)
				{
					ret = 8;
				}
				else if (deltaAngle < 90f)
				{
					ret = 7;
				}
				else if (deltaAngle < 135f)
				{
					ret = 6;
				}
				else 
				{
					ret = 5;
				}
			}
			return ret;
		}

		/// <summary>
		/// Area n maps to bit n, so bit 0 is never tested and a mask of 0 accepts anything.
		/// Example: mask 6 (binary 110) accepts areas 1 and 2.
		/// </summary>
		public static bool IsInArea(int curArea, int areaRangeMask)
		{
			if (areaRangeMask == 0)
			{
				return true;
			}
			int curMask = 1 << curArea;
			return (curMask & areaRangeMask) == curMask;
		}
	}

}

/*
 * Shared base for missile-fire states, which flies at a fixed random angular offset from the
 * attack target. Enter loads a distance band and an allowed area mask from the state's enter
 * config. Once a second, Excute checks the squared distance against the band and the target's
 * relative area against the mask, and reselects on a miss. Subclasses only supply the state type.
 */
using UnityEngine;


namespace Dravinix
{
	public abstract class AIPlaneState_MidMissileFire : AIPlaneState_CfgState
	{
		private const float kCHECK_DISTANCE_INTERVAL = 1;

		private float maxSqrDis = float.MaxValue;
		private float minSqrDis = float.MinValue;
		private float lastCheckDisTime;

		private int  targetAreaMask;	//目标在哪些方位区域有效，如果不在就会退出

		/// <summary>
		/// Rotate applies y as a turn about world up and x as a turn about world right.
		/// </summary>
		private Vector2 rotateAngle;	//phi--左右摆动的角度;theta--上下摆动、、

		public override void Enter(AIPlaneEntity entity) {
			
			SetDataOnEnter(entity);
			
			lastCheckDisTime = Time.time;

			var pickder = entity.MajorStateMachine.StatePicker;
			if (pickder != null) {
				var enterCfg = pickder.GetStateEnterCond(this.StateType);
				if (enterCfg != null) {
					maxSqrDis = enterCfg.MaxDistance * enterCfg.MaxDistance;
					minSqrDis = enterCfg.MinDistance * enterCfg.MinDistance;

					//方位
					targetAreaMask = enterCfg.AreaMask_B;
				}
			}

			rotateAngle = AIUtilities.CalcRandomRotateAngle(15, 30);
		}
		
		public override bool Excute() {
			if (!entity.HasTarget) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}
			
			//距离
			if (Time.time - lastCheckDisTime > kCHECK_DISTANCE_INTERVAL) {
				lastCheckDisTime = Time.time;
				var  sqrDis = entity.SqrDistanceToTarget();
				if (sqrDis < minSqrDis || sqrDis > maxSqrDis) {
					entity.MajorStateMachine.ReselectState();
					return false;
				}

				// 方位
				var areaMask = AIUtilities.CalcRelativeArea(entity.AITrans, entity.AttackTarget.position);
				if (!AIUtilities.IsInArea(areaMask, targetAreaMask)) {
					entity.MajorStateMachine.ReselectState();
				}
			}

			if (Time.time > exitTime) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

			Rotate();
			return true;
		}

		public override void Exit() {
			
		}

		//转向目标
		private void  Rotate() {
			var  cur = entity.AITrans.position;
			var  dir = entity.AttackTarget.position - cur;
			var  dir1 = MathUtil.RotateVector3(dir, Vector3.up, rotateAngle.y);
			dir1 = MathUtil.RotateVector3(dir1, Vector3.right, rotateAngle.x);

			// Normalising the direction and projecting it 9000 units out gives a distant aim point
			// along the offset direction, whatever the target's distance.
			var  desPos = cur + dir1.normalized * 9000.0f;
			AIUtilities.RotateTowardPosition(entity, desPos, entity.RotateSpeed);
			
			Debug.DrawLine(cur, desPos, Color.green);
		}

	}
}

/*
 * Turns the AI plane straight at its attack target while the target stays inside the configured
 * distance band, which is checked once per second. It reselects when the target is lost, leaves
 * the band, or the exit time passes.
 */
using UnityEngine;


namespace Dravinix
{
	public class AIPlaneState_MidAdjustDir : AIPlaneState_CfgState
	{
		private const float kCHECK_DISTANCE_INTERVAL = 1;

		/// <summary>
		/// With no picker or enter config these defaults leave the band unbounded. In that case
		/// only losing the target or the timeout end the state.
		/// </summary>
		private float maxSqrDis = float.MaxValue;
		private float minSqrDis = float.MinValue;

		private float lastCheckDisTime;

		protected override AIPlaneStateType GetStateType() {
			return AIPlaneStateType.MidAdjustDir;
		}

		public override void Enter(AIPlaneEntity entity) {
			
			SetDataOnEnter(entity);
			
			lastCheckDisTime = Time.time;

			var pickder = entity.MajorStateMachine.StatePicker;
			if (pickder != null) {
				var  enterCfg = pickder.GetStateEnterCond(this.StateType);
				if (enterCfg != null) {
					// The bounds are squared to match SqrDistanceToTarget. For example,
					// MaxDistance 2000 gives 4,000,000.
					maxSqrDis = enterCfg.MaxDistance * enterCfg.MaxDistance;
					minSqrDis = enterCfg.MinDistance * enterCfg.MinDistance;
				}
			}
		}
		
		public override bool Excute() {
			if (!entity.HasTarget) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

			//距离
			if (Time.time - lastCheckDisTime > kCHECK_DISTANCE_INTERVAL) {
				lastCheckDisTime = Time.time;
				var sqrDis = entity.SqrDistanceToTarget();
				if (sqrDis < minSqrDis || sqrDis > maxSqrDis) {
					entity.MajorStateMachine.ReselectState();
					return false;
				}
			}

			if (Time.time > exitTime) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

			Rotate();

			return true;
		}

		public override void  Exit() {
			
		}

		//转向目标
		private void  Rotate() {
			var target = entity.AttackTarget.position;
			AIUtilities.RotateTowardPosition(entity, target, entity.RotateSpeed);
			
			// Draws the line only in the Scene view, for debugging.
			Debug.DrawLine(entity.AITrans.position, target, Color.green);
		}
	}
}

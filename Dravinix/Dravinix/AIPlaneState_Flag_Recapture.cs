/*
 * Chases the AI camp's own flag while it is away from base. The state ends through ReselectState
 * once the flag is missing, back AtTheBase, or past the exit time. Enter caches the flag, resets
 * Substep and seeds three timers. Excute then updates Substep and arms a block trigger when the
 * plane is lined up with the flag. It also steers toward the flag outside straight-fly windows and
 * lowers speed after half the duration. Exit clears the trigger.
 */
using UnityEngine;

namespace Dravinix
{
	public class AIPlaneState_Flag_Recapture : AIPlaneState_CfgState
	{
		private static float CheckInterval = 0.5f;	//检测时间间隔
		private static float VeryCloseToFlagSqrDis = 1000*1000;	// 离旗帜开始变得非常近的距离

		private static float CheckForwardInterval = 1;	//检测面向更新的时间间隔
		private static float CheckStraightFlyInterval = 2;  //检测是否正在直飞的时间间隔

		private BattleFlag myFlag;

		private float nextCheckTime;  //下一次检测距离变化的时间点
		private float nextCheckForwardTime;

		//直飞相关
		private float straightFlyTime;      // 计时
		private float nextCheckStraightFlyTime; 	// 下一次检测是否直飞

		protected override AIPlaneStateType GetStateType() {
			return AIPlaneStateType.Flag_Recapture;
		}

		public override void Enter(AIPlaneEntity entity) {

			SetDataOnEnter(entity);
			
			myFlag = BattleFlagMgr.GetBattleFlag(entity.PlaneAction.UnitManager.Camp);
			Substep = 0;

			// Set to now so the Substep check runs on the first Excute rather than after a delay.
			nextCheckTime = Time.time;
			nextCheckForwardTime = Time.time + CheckForwardInterval;
			nextCheckStraightFlyTime = Time.time + CheckStraightFlyInterval;
			straightFlyTime = 0;
		}

		public override bool Excute() {
			if (myFlag == null) {
				entity.MajorStateMachine.ReselectState();
				return false;	
			} else if (myFlag.flagStatus == BattleFlagStatus.AtTheBase) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

			if (Time.time > exitTime) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

			//检测子步骤
			if (Time.time > nextCheckTime) {
				nextCheckTime = Time.time + CheckInterval;
				
				// Substep 1 marks an Idle flag within 1000 units, and it is then held for 3 s
				// instead of 0.5 s. For example, if it is set at t=20, it is not re-evaluated
				// until t=23.
				if (myFlag.flagStatus == BattleFlagStatus.Idle) {
					var direction = myFlag.position - entity.AITrans.position;
					if (direction.sqrMagnitude < VeryCloseToFlagSqrDis) {
						Substep = 1;
						nextCheckTime = Time.time + 3.0f;
					} else {
						Substep = 0;
					}
				} else {
					// A non-Idle flag, or an Idle one farther than 1000 units, falls back to
					// Substep 0 on the next check.
					Substep = 0;
				}
			}

			if (Time.time > nextCheckForwardTime) {
				nextCheckForwardTime = Time.time + CheckForwardInterval;

				var  direction = myFlag.position - entity.AITrans.position;
				if (direction.sqrMagnitude < 500 * 500 && Vector3.Angle(direction, entity.AITrans.forward) < 1.0f) {
					entity.SetBlockTrigger(AIPlaneTriggerType.T06, 36000);
				} 
			}

			// 直飞
			if (Time.time < straightFlyTime) {
			} else {
				// 检测是否直飞中
				if (Time.time > nextCheckStraightFlyTime) {
					nextCheckStraightFlyTime = Time.time + CheckStraightFlyInterval;
					var  direction = myFlag.position - entity.AITrans.position;
					// 当前朝向跟目标相反，且距离在指定范围内，则认为是直飞中
					if (Vector3.Dot(direction, entity.AITrans.forward) < 0 && direction.sqrMagnitude < 500 * 500) {
						// Facing away from the flag within 500 units starts a 3 s window with no
						// Rotate. The next check waits a further 2 s after that window.
						straightFlyTime = Time.time + 3.0f;
						nextCheckStraightFlyTime = straightFlyTime + CheckStraightFlyInterval;
					}
				}
				Rotate();
			}

			if (Time.time > (enterStateTime + duration * 0.5f) ){
				SpeedStatus = AIPlaneSpeedStatus.down;
			}
			return true;
		}

		public override void Exit() {
			entity.SetBlockTrigger(AIPlaneTriggerType.T06, 0);
		}

		// 转向目标
		private void Rotate() {
			if (myFlag != null) {
				AIUtilities.RotateTowardPosition(entity, myFlag.position, entity.RotateSpeed);
			}
		}

	}
}

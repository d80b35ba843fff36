/*
 * Flies the AI plane toward the enemy camp's flag, and leaves through ReselectState when the flag
 * is missing, reports Moving, or the state's exit time passes. Enter must run first: it caches the
 * flag and seeds the two check timers that Excute later advances. On each tick Excute may arm a
 * block trigger when the plane is lined up with the flag. It may also pause steering for a
 * straight-fly window, and it lowers speed in the second half of the duration. Exit clears the
 * trigger.
 */
using UnityEngine;

namespace Dravinix
{
	//占领旗子
	public class AIPlaneState_Flag_Capturing : AIPlaneState_CfgState
	{
		private static float CheckForwardInterval = 1;	//检测面向更新的时间间隔
		private static float CheckStraightFlyInterval = 2;  //检测是否正在直飞的时间间隔

		private Vector3  targetPosition; 	//目标位置(检测面向时使用)
		private BattleFlag enemyFlag;      //敌方旗子

		private float nextCheckForwardTime;

		//直飞相关
		private float straightFlyTime;      // 计时
		private float nextCheckStraightFlyTime; 	// 下一次检测是否直飞

		protected override AIPlaneStateType GetStateType() {
			return AIPlaneStateType.Flag_Capturing;
		}

		public override void Enter(AIPlaneEntity entity) {	
			
			SetDataOnEnter(entity);
		
			enemyFlag = BattleFlagMgr.GetEnemyBattleFlag(entity.PlaneAction.UnitManager.Camp);
			nextCheckForwardTime = Time.time + CheckForwardInterval;
			nextCheckStraightFlyTime = Time.time + CheckStraightFlyInterval;
			straightFlyTime = 0;
		}

		public override bool Excute() {
			if (enemyFlag == null) {
				entity.MajorStateMachine.ReselectState();
				return false;
			} else if (enemyFlag.flagStatus == BattleFlagStatus.Moving) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

            if (Time.time > exitTime) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

			if (Time.time > nextCheckForwardTime) {
				nextCheckForwardTime = Time.time + CheckForwardInterval;

				var  direction = enemyFlag.position - entity.AITrans.position;
				// Arms the trigger only when the flag is within 500 units and less than 1 degree
				// off the nose. Squaring 500 keeps the test on sqrMagnitude. The trigger stays
				// armed until Exit resets it to 0.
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
					var  direction = enemyFlag.position - entity.AITrans.position;
					// 当前朝向跟目标相反，且距离在指定范围内，则认为是直飞中
					if (Vector3.Dot(direction, entity.AITrans.forward) < 0 && direction.sqrMagnitude < 500 * 500) {
						// The flag is behind the plane and within 500 units, so steering is
						// skipped for 3 s. For example, a hit at t=10 means no Rotate until 13,
						// and the next check comes at 15.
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
			if (enemyFlag != null) {
				AIUtilities.RotateTowardPosition(entity, enemyFlag.position, entity.RotateSpeed);
			}
		}
	}
}

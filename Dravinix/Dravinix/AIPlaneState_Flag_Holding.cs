/*
 * Steers the AI plane back toward its own camp's flag base while the enemy flag reports Moving.
 * Enter caches the base and the enemy flag and seeds the check timers. Excute leaves through
 * ReselectState if either object is missing, if the enemy flag stops moving, or if the exit time
 * passes. Otherwise it arms a block trigger when the plane is lined up with the base, skips
 * steering during a 3 s straight-fly window, and lowers speed after half the duration. Exit clears
 * the trigger.
 */
using UnityEngine;

namespace Dravinix
{
	//持旗返回我方基地
	public class AIPlaneState_Flag_Holding : AIPlaneState_CfgState
	{
		private static float CheckForwardInterval = 1;	//检测面向更新的时间间隔
		private static float CheckStraightFlyInterval = 2;  //检测是否正在直飞的时间间隔

		private BattleFlagBase myFlagBase;  //我方旗子
		private BattleFlag enemyFlag;      //敌方旗子

		private float nextCheckForwardTime;

		//直飞相关
		private float straightFlyTime;      // 计时
		private float nextCheckStraightFlyTime; 	// 下一次检测是否直飞

		protected override AIPlaneStateType GetStateType() {
			return AIPlaneStateType.Flag_Holding;
		}

		public override void Enter(AIPlaneEntity entity) {

			SetDataOnEnter(entity);
			
			myFlagBase = BattleFlagMgr.GetBattleFlagBase(entity.PlaneAction.UnitManager.Camp);
			enemyFlag = BattleFlagMgr.GetEnemyBattleFlag(entity.PlaneAction.UnitManager.Camp);
			nextCheckForwardTime = Time.time + CheckForwardInterval;
			nextCheckStraightFlyTime = Time.time + CheckStraightFlyInterval;
			straightFlyTime = 0;
		}

		public override bool Excute() {
			if (myFlagBase == null || enemyFlag == null) {
				entity.MajorStateMachine.ReselectState();
				return false;
			} else if (enemyFlag.flagStatus != BattleFlagStatus.Moving) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

			if (Time.time > exitTime) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

			if (Time.time > nextCheckForwardTime) {
				nextCheckForwardTime = Time.time + CheckForwardInterval;

				var  direction = myFlagBase.position - entity.AITrans.position;
                // This uses the same 500-unit, 1-degree alignment test as the capture state, but
                // it measures against the base rather than the flag.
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
					var  direction = myFlagBase.position - entity.AITrans.position;
					// 当前朝向跟目标相反，且距离在指定范围内，则认为是直飞中
					if (Vector3.Dot(direction, entity.AITrans.forward) < 0 && direction.sqrMagnitude < 500 * 500) {
						// A base behind the plane within 500 units starts a 3 s window without
						// Rotate. The next check waits 2 s beyond that window.
						straightFlyTime = Time.time + 3.0f;
						nextCheckStraightFlyTime = straightFlyTime + CheckStraightFlyInterval;
					}
				}
				Rotate();
			}

			// Speed drops once the state is past its midpoint. For example, entering at t=4 with
			// duration 10 means down from t=9 onward.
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
			if (myFlagBase != null) {
				AIUtilities.RotateTowardPosition(entity, myFlagBase.position, entity.RotateSpeed);
			}
		}
	}
}

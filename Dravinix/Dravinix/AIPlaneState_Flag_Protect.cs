/*
 * Escorts the friendly unit found through the moving enemy flag by steering to a point beside it,
 * and switches to attacking when an enemy comes near. Enter picks the escort unit once, plus a
 * random side angle and offset distance. Rotate turns the escorted unit's forward vector by that
 * angle to place the point. Every 2 s Excute samples enemies within 3000 units; on a hit it sets
 * the attack target and reselects.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dravinix
{
	//护旗
	public class AIPlaneState_Flag_Protect : AIPlaneState_CfgState
	{
		private static float CheckEnemtInterval = 2;	//检测敌方距离的间隔
		private static float EnemySqrDis = 3000 * 3000;	//在该范围内的敌人，才有可能作为护旗目标

		private BattleFlag enemyFlag;      //敌方旗子

		private float rotateAngle;
		private float distance;

		private UnitManager friendNeedProtect;	// 被保护的飞机

		private float nextCheckEnemyTime;

		protected override AIPlaneStateType GetStateType() {
			return AIPlaneStateType.Flag_Protect;
		}

		public override void Enter(AIPlaneEntity entity) {

			SetDataOnEnter(entity);

			enemyFlag = BattleFlagMgr.GetEnemyBattleFlag(entity.PlaneAction.UnitManager.Camp);
			if (enemyFlag != null && enemyFlag.flagStatus == BattleFlagStatus.Moving) {
				// The unit is only resolved when the flag is already Moving at entry. Otherwise it
				// stays null and the first Excute reselects.
				friendNeedProtect = BattleContext.GetUnit(enemyFlag.hashCode);
			}

			// Integer Random.Range excludes its maximum, so the angle is 75 to 104 degrees. About
			// half the time it is then negated, which puts the escort point on the other side.
			rotateAngle = Random.Range(75, 105);
			rotateAngle *= Random.Range(0, 100) < 50 ? -1 : 1;

			distance = Random.Range(200, 400);

			nextCheckEnemyTime = Time.time + CheckEnemtInterval;
		}

		public override bool Excute() {
			if (enemyFlag == null) {
				entity.MajorStateMachine.ReselectState();
				return false;
			} else if (enemyFlag.flagStatus != BattleFlagStatus.Moving) {
				entity.MajorStateMachine.ReselectState();
				return false;
			} else if (friendNeedProtect == null || !friendNeedProtect.IsAlive) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}

			// 检测敌机
			if (Time.time > nextCheckEnemyTime) {
				nextCheckEnemyTime = Time.time + CheckEnemtInterval;

				// This check runs before the exit-time test, so a nearby enemy takes priority over
				// a timeout on the same tick.
				var  unit = FindRandomTargetByDis(EnemySqrDis);
				if (unit != null) {
					entity.SetAttackTarget(unit);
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

		public override void Exit() {

		}

		// 转向目标
		private void Rotate() {
			if (friendNeedProtect != null && friendNeedProtect.IsAlive) {
				var  targetTrans = friendNeedProtect.Keeper.Root;
				// 绕目标，在有个随机的角度的环绕
				var direction = MathUtil.RotateVector3(targetTrans.forward, Vector3.up, rotateAngle);
				var  position = targetTrans.position + direction.normalized * distance;
				AIUtilities.RotateTowardPosition(entity, position, entity.RotateSpeed);
			}
		}

		//寻找在一定距离内任一敌对单位，没有则返回null
		private UnitManager  FindRandomTargetByDis(float sqrDis) {
			// Collects every living enemy closer than sqrDis, comparing squared lengths, and
			// returns one at random. It returns null when none qualify.
			List<UnitManager>  allTarget = new List<UnitManager>();
			List<UnitManager>  allUnits = BattleContext.GetAllUnits();
			for(int i = 0;i < allUnits.Count;i++) {
				var unit = allUnits[i];
				if (!unit.IsAlive) {
					continue;
				}
				if (!entity.IsEnemy(unit)) {
					continue;
				}
				var direction = unit.Keeper.Root.position - entity.AITrans.position;
				if (direction.sqrMagnitude < sqrDis) {
					allTarget.Add(unit);
				}
			}
			if (allTarget.Count > 0) {
				int index = Random.Range(0, allTarget.Count);
				return allTarget[index];
			} 
			else {
				return null;
			}
		}	
	}
}

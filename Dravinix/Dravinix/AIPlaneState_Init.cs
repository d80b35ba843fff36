/*
 * A minimal start-up state. Enter stores the entity and picks an exit time 1 to 2 s ahead, and
 * Excute keeps returning true until that time, when it reselects.
 */
using UnityEngine;

namespace Dravinix
{
	public class AIPlaneState_Init : IAIPlaneState, IAIBasicState
	{
		public AIPlaneStateType  StateType {
			get {
				return AIPlaneStateType.Init;
			}	
		}

		public int Substep { get; private set;}

		private AIPlaneEntity entity;

		private float exitTime;

		public void Enter(AIPlaneEntity entity) {
			this.entity = entity;

			exitTime = Time.time + Random.Range(1.0f, 2.0f);
		}

		public bool Excute() {
			if (Time.time > exitTime) {
				entity.MajorStateMachine.ReselectState();
				return false;
			}
			return true;
		}

		public void Exit() {
		}
	}
}

/*
 * Steers the plane back toward a fixed point in the air after it leaves the configured horizontal
 * bounds or reaches the configured maximum height. Init caches the controller's transforms and the
 * boundary config. AutoPilot is then called each frame (its input argument is not read) and does
 * nothing during an aerobatic move. Once it triggers, each frame damps the plane's position toward
 * the centre, turns the plane to a heading fixed at the start, and levels the model and camera. It
 * ends only after autoPilotingPersistTime has passed and the plane is back in bounds; on ending it
 * zeroes its damping velocities and resyncs the follow and fly systems.
 */
using Common;
using System;
using UnityEngine;
using UICallbackHandler = System.Action<System.Collections.Hashtable>;


namespace Dravinix {
	[Serializable]
	public class AutoPilotSystem {
		/// <summary>
		/// 在空中的中点, 该点直接为绝对坐标.(美术统一设置位置)
		/// </summary>
		static Vector3 centerPoint = new Vector3(0, 1500, 0);

		/// <summary>
		/// 自动飞行持续时间
		/// </summary>
		static float autoPilotingPersistTime = 2.5f;

		/// <summary>
		/// 玩家归位时间
		/// </summary>
		static float playerPilotPositionTime = 10f;

		/// <summary>
		/// These transforms are copied from the controller in Init, so Init must run before
		/// AutoPilot.
		/// </summary>
		Transform planeTrans;
		Transform cameraTrans;
		Transform modelTrans;
		FlyController _controller;
		TerrainBoundaryCfgData _terrainBoundaryCfgData;

		public bool isAutoPiloting = false;
		float startTime = 0;

		/// <summary>
		/// Set once in StartAutoPiloting and not recomputed while the plane flies back, so the
		/// heading aims at where the centre lay when autopilot began.
		/// </summary>
		Quaternion destQua;

		// Position
		Vector3 planePositionVelocity;
		/// <summary>
		/// These hold SmoothDamp state between frames; EndAutoPiloting zeroes them so the next run
		/// starts from rest.
		/// </summary>
		Vector3 cameraPositionVelocity;
		// Angle
		Vector3 modelAngleVelocity;
		Vector3 cameraAngleVelocity;

		public void Init(FlyController controller) {
			_terrainBoundaryCfgData = CfgDataCollection.GetTerrainBoundaryCfgData();
			_controller = controller;
			planeTrans = controller.planeTrans;
			modelTrans = controller.modelTrans;
			cameraTrans = controller.cameraTrans;
		}

		public void AutoPilot(Vector3 input) {
			if (_controller.isAerobatic || _controller.aerobaticLastStep) {
				return;
			}

			// The condition check also shows the "Too Far" or "Too High" message each time it
			// returns true, so it is called here and again below.
			if (!isAutoPiloting && IsInAutoPolitingCondition()) {
				StartAutoPiloting();
			}


			if (isAutoPiloting) {
				// Both tests must pass to stop. For example, if autopilot starts at t=10 and the
				// plane is back in bounds at t=11, piloting continues until t=12.5.
				if (startTime + autoPilotingPersistTime < Time.time && !IsInAutoPolitingCondition()) {
					EndAutoPiloting();
				} else {
					PilotPosition();
					PilotRotation();
				}
			}
		}

		void StartAutoPiloting() {
			isAutoPiloting = true;

			startTime = Time.time;

			// The subtracted point has the centre's height, so the y difference is zero and the
			// heading stays level. A plane at (300, 800, -400) gives (-300, 0, 400).
			Vector3 temp = centerPoint - new Vector3(planeTrans.position.x, centerPoint.y, planeTrans.position.z);
			destQua = Quaternion.LookRotation(temp, Vector3.up);
			Messenger<bool>.Broadcast("ShowAutopilot", true);
		}

		void ResetVelocity() {
			planePositionVelocity = Vector3.zero;
			cameraPositionVelocity = Vector3.zero;
			modelAngleVelocity = Vector3.zero;
			cameraAngleVelocity = Vector3.zero;
		}

		void PilotPosition() {
			PilotPlanePosition();
			PilotCameraPosition();
		}

		/// <summary>
		/// 飞机飞回中心点
		/// </summary>
		void PilotPlanePosition() {
			Vector3 pos = planeTrans.position;
			pos.x = Mathf.SmoothDamp(pos.x, centerPoint.x, ref planePositionVelocity.x, playerPilotPositionTime);
			// Height uses a quarter of the smooth time (2.5 s against 10 s), so altitude returns
			// faster than horizontal position.
			pos.y = Mathf.SmoothDamp(pos.y, centerPoint.y, ref planePositionVelocity.y, playerPilotPositionTime * 0.25f);
			pos.z = Mathf.SmoothDamp(pos.z, centerPoint.z, ref planePositionVelocity.z, playerPilotPositionTime);

			planeTrans.position = pos;
		}

		/// <summary>
		/// 摄像机位置归位
		/// </summary>
		void PilotCameraPosition() {
			cameraTrans.localPosition = Vector3.SmoothDamp(cameraTrans.localPosition, Vector3.zero, ref cameraPositionVelocity, 1f);
		}

		void PilotRotation() {
			PilotPlaneRotation();
			PilotModelRotation();
			PilotCameraRotation();
		}

		/// <summary>
		/// 飞机转向中心点
		/// </summary>
		void PilotPlaneRotation() {
			// Turns at most 50 degrees per second toward the stored heading.
			planeTrans.rotation = Quaternion.RotateTowards(planeTrans.rotation, destQua, Time.deltaTime * 50f);
		}

		void PilotModelRotation() {
			Vector3 angle = modelTrans.localEulerAngles;
			// SmoothDampAngle follows the shortest way around, so 350 degrees returns to 0 through
			// 10 degrees rather than 350.
			angle.z = Mathf.SmoothDampAngle(angle.z, 0, ref modelAngleVelocity.z, 1f);
			angle.y = Mathf.SmoothDampAngle(angle.y, 0, ref modelAngleVelocity.y, 1f);
			angle.x = Mathf.SmoothDampAngle(angle.x, 0, ref modelAngleVelocity.x, 1f);

			modelTrans.localRotation = Quaternion.Euler(angle);
		}

		void PilotCameraRotation() {
			Vector3 angle = cameraTrans.localEulerAngles;
			angle.z = Mathf.SmoothDampAngle(angle.z, 0, ref cameraAngleVelocity.z, 1f);
			angle.y = Mathf.SmoothDampAngle(angle.y, 0, ref cameraAngleVelocity.y, 1f);
			angle.x = Mathf.SmoothDampAngle(angle.x, 0, ref cameraAngleVelocity.x, 1f);

			cameraTrans.localRotation = Quaternion.Euler(angle);
		}

		void EndAutoPiloting() {
			ResetVelocity();

			// ResetToCurrent lets the camera follow system continue from where autopilot left the
			// camera, rather than snapping back to its stored values.
			_controller.followSystem.RestVelocity();
			_controller.flySystem.RestVelocity();
			_controller.followSystem.ResetToCurrent();
			_controller.flySystem.ResetToCurrent();
			isAutoPiloting = false;
			Messenger<bool>.Broadcast("ShowAutopilot", false);
			TextManager.Inst.DismissAutoPilotInfo();
		}
		/// <summary>
		/// 达到无法继续飞行的地方.恢复自动飞行
		/// </summary>
		bool IsInAutoPolitingCondition() {
			// The horizontal check runs first, so "Too Far" is shown when both limits are
			// exceeded.
			if (_terrainBoundaryCfgData.IsOutHorizLimit(planeTrans.position)) {
				TextManager.Inst.ShowAutoPilotInfo(LanguageManager.GetValue("Too Far"));
				return true;
			}

			if (planeTrans.position.y >= _terrainBoundaryCfgData.GetMaxHeight()) {
				TextManager.Inst.ShowAutoPilotInfo(LanguageManager.GetValue("Too High"));
				return true;
			}
			
			return false;
		}
	}
}

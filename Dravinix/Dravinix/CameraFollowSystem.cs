/*
 * Positions the camera relative to its parent each frame from stick input and speed state.
 * CameraFollow first copies the transform's current y and z local angles. It then computes a
 * sideways offset from input.y and a depth offset from the power state. ApplyCameraData writes the
 * stored position and angle to the transform. The stored values are kept between frames, so
 * ResetToCurrent must be called after other code moves the camera.
 */
using UnityEngine;

namespace Dravinix {
	[System.Serializable]
	public class CameraFollowSystem {
		public Vector3 cameraLocalPosition = Vector3.zero;
		public Vector3 cameraLocalAngle;
		
		/// <summary>
		/// SmoothDamp state for the x and z offsets; z is zeroed while speeding up.
		/// </summary>
		public Vector3 cameraZoomVelocity = Vector3.zero;


		/// <summary>
		/// Not set in this class; it is read as the start of the speed-up curve.
		/// </summary>
		public float speedUpStartTime;

		public float cameraRotateXVelocity;


		Transform cameraTrans;
		FlyController controller;
		FlyParams flyParams;

		public void Init(FlyController controller) {
			this.controller = controller;
			this.cameraTrans = controller.cameraTrans;
			flyParams = controller.flyParams;
		}

		/// <summary>
		/// 摄像机跟随.
		/// 摄像机绕y轴旋转
		/// 上下摄像机每帧会重新获取旋转,所以水平赋值不使用refer
		/// </summary>
		public void CameraFollow(Vector2 input, PowerState state) {
			// Taking y and z from the transform keeps rotations applied elsewhere; only x comes
			// from the stored angle.
			cameraLocalAngle.y = cameraTrans.localEulerAngles.y;
			cameraLocalAngle.z = cameraTrans.localEulerAngles.z;
			SetCameraPositionX(input);
			SetCameraPositionZ(state);

			ApplyCameraData();
		}

		void ApplyCameraData() {
			cameraTrans.localPosition = cameraLocalPosition;
			cameraTrans.localRotation = Quaternion.Euler(cameraLocalAngle);
		}

		/// <summary>
		/// 摄像机x轴坐标
		/// 进入左右偏移的时间做了限制，主要控制过度平滑 一方面要接近于 模型整体偏移的总时间。这样看起来像一体转动的比较自然
		/// </summary>
		void SetCameraPositionX(Vector2 input) {
			float smooth = flyParams.cameraPositionTime.x;
			// The curve uses |input.y| and the sign is applied afterwards. With a curve value of 1
			// and input.y = -1, the target is -cameraMaxPositionX.
			float xToValue = flyParams.cameraPositionValueCurveX.Evaluate(Mathf.Abs(input.y)) * controller.cameraMaxPositionX;

			float speed = float.PositiveInfinity;
			// Within the block distance of centre, the damp speed is capped. At x = 0.5 with the
			// defaults (0.8 distance, speed 5), it moves at most 5 units per second.
			if (Mathf.Abs(cameraLocalPosition.x) < flyParams.cameraPositionXBlockDistance) {
				speed = flyParams.cameraPositionXBlockSpeed;
			}

			xToValue *= Mathf.Sign(input.y);

			cameraLocalPosition.x = Mathf.SmoothDamp(cameraLocalPosition.x, xToValue, ref cameraZoomVelocity.x, smooth, speed);
		}

		/// <summary>
		/// 摄像机z轴
		/// </summary>
		void SetCameraPositionZ(PowerState state) {
			//取出预设的距离值 
			float toPositionZ = 0;
			float cameraTransitionTime = 1;
			if (state == PowerState.SpeedUp) {
				// The curve is evaluated on the fraction of cameraSpeedUpTime elapsed. With a
				// linear curve and 0.2 s of 0.4 s, the target is 0.5 × -7.8 = -3.9. Results below
				// cameraSpeedUpPositionZ are raised to it.
				toPositionZ = flyParams.CameraSpeedUpCurve.Evaluate((Time.time - speedUpStartTime) / flyParams.cameraSpeedUpTime) * flyParams.cameraSpeedUpPositionZ;
				if (toPositionZ < flyParams.cameraSpeedUpPositionZ) {
					toPositionZ = flyParams.cameraSpeedUpPositionZ;
				}
				cameraLocalPosition.z = Mathf.Lerp(cameraLocalPosition.z, toPositionZ, 0.5f);
				// Zeroed so SmoothDamp starts from rest once the state leaves SpeedUp.
				cameraZoomVelocity.z = 0;

				return;
			} else if (state == PowerState.SpeedDown) {
				toPositionZ = flyParams.cameraSpeedDownPositionZ;
				cameraTransitionTime = flyParams.cameraSpeedDownTime;

			} else if (state == PowerState.AdjustFromSpeedDown || state == PowerState.AdjustFromSpeedUp || state == PowerState.Normal) {
				// Any state not listed keeps a target of 0 and a transition time of 1.
				toPositionZ = 0;
				// Normal uses the speed-up reset time.
				cameraTransitionTime = state == PowerState.AdjustFromSpeedDown ? flyParams.cameraAdjustSpeedDownTime : flyParams.cameraAdjustSpeedUpTime;
			}


			cameraLocalPosition.z = Mathf.SmoothDamp(cameraLocalPosition.z, toPositionZ, ref cameraZoomVelocity.z, cameraTransitionTime);
		}

		/// <summary>
		/// 摄像机绕X轴旋转
		/// </summary>
		void SetCameraRotationX(Vector2 input) {

			float smooth = flyParams.cameraAngleXTime;
			float to = input.x < 0 ? input.x * controller.cameraUpAngleX : input.x * controller.cameraDownAngleX;
			cameraLocalAngle.x = Mathf.SmoothDampAngle(cameraLocalAngle.x, to, ref cameraRotateXVelocity, smooth);
		}

		public void RestVelocity() {
			cameraRotateXVelocity = 0;
			cameraZoomVelocity = Vector3.zero;
		}

		/// <summary>
		/// Copies the transform into the stored values so the next ApplyCameraData does not jump.
		/// </summary>
		public void ResetToCurrent() {
			cameraLocalAngle = cameraTrans.localEulerAngles;
			cameraLocalPosition = cameraTrans.localPosition;
		}

		public void Reset() {
			cameraLocalAngle = Vector3.zero;
			cameraLocalPosition = Vector3.zero;
			ApplyCameraData();
		}
	}
}

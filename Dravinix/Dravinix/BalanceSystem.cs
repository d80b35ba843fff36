/*
 * Rolls the plane back to zero bank (z angle) when the stick input suggests the player has
 * released or eased off a turn. KeepBalance runs each frame. NeedFindBalance samples only every
 * tenth call. When it fires, KeepBalance records the start time and a speed cap based on the
 * current bank. Each following frame rotates the plane toward an upright orientation with the same
 * forward direction, until the bank is under 0.1 degrees.
 */
using Common;
using System;
using UnityEngine;
using UICallbackHandler = System.Action<System.Collections.Hashtable>;


namespace Dravinix {
	[Serializable]
	public class BalanceSystem {
		Transform planeTrans;
		FlyParams flyParams;

		// 上一帧按钮输入
		Vector3 lastInput;
		// 是否找到平衡稳定状态
		public bool findBalance;
		// 开始矫正时刻
		public float enterPrepareForBalanceTime;

		/// <summary>
		/// 保持平衡稳定状态旋转速度
		/// </summary>
		public float rotateSpeedToKeepBalance;
		/// <summary>
		/// Cap chosen once per correction by CalcRotateSpeedToKeepBalance: 10, 20 or 40 degrees per
		/// second.
		/// </summary>
		public float maxRotateSpeedToKeepBalance;

		int frameCount = 0;
		/// <summary>
		/// 检测平衡状态,诸帧检测,分散计算防止卡顿
		/// </summary>
		int detectBalanceFrameIdx = 0;

		public void Init(FlyController controller) {
			planeTrans = controller.planeTrans;
			flyParams = controller.flyParams;
		}

		public void KeepBalance(Vector3 input) {
			// 是否进入矫正 高优先级判定
			if (!findBalance && NeedFindBalance(input)) {
				findBalance = true;
				enterPrepareForBalanceTime = Time.time;
				maxRotateSpeedToKeepBalance = CalcRotateSpeedToKeepBalance();
			}

			if (findBalance) {
				float angle = planeTrans.eulerAngles.z;
				// DeltaAngle maps 350 to -10, so the absolute bank is 10 degrees.
				angle = Mathf.Abs(Mathf.DeltaAngle(angle, 0));
				if (angle >= 0.1f) {
					rotateSpeedToKeepBalance = EasingCurvesUtil.linear(0, maxRotateSpeedToKeepBalance, Time.time - enterPrepareForBalanceTime);
					// Clamped so the ramp never exceeds the cap chosen when the correction
					// started.
					rotateSpeedToKeepBalance = Mathf.Clamp(rotateSpeedToKeepBalance, 0, maxRotateSpeedToKeepBalance);

					// 方向恢复平衡
					Quaternion targetQuat = Quaternion.LookRotation(planeTrans.forward, Vector3.up);
					// LookRotation with the current forward and world up keeps the heading but
					// removes roll; RotateTowards moves at most deltaTime times the ramped speed
					// in degrees.
					planeTrans.rotation = Quaternion.RotateTowards(planeTrans.rotation, targetQuat, Time.deltaTime * rotateSpeedToKeepBalance);
				} else {
					// Under 0.1 degrees the correction ends; another needs NeedFindBalance to fire
					// again.
					findBalance = false;
				}
			}
		}

		/// <summary>
		/// 使用帧判定和角度判定算法
		/// </summary>
		bool NeedFindBalance(Vector3 input) {
			//每10帧检测1次
			detectBalanceFrameIdx++;
			// Calls 1 to 9 return false and the tenth checks; the reset below keeps the counter
			// from growing.
			if (detectBalanceFrameIdx % 10 != 0) {
				return false;
			}
			detectBalanceFrameIdx = 0;

			bool needFind = false;
			//接近垂直(25度以内)时不进行平衡算法
			float angle = Vector3.Angle(planeTrans.forward, Vector3.up);
			// Vector3.Angle is 0 to 180, so this skips noses within 25 degrees of straight up or
			// down, where the z Euler angle is unstable.
			if (Mathf.Abs(Mathf.DeltaAngle(angle, 0)) < 25 || Mathf.Abs(Mathf.DeltaAngle(angle, 180)) < 25) {
				return false;
			}

			//飞机z轴倾斜角度
			angle = planeTrans.eulerAngles.z;
			float planeAngle = Mathf.Abs(Mathf.DeltaAngle(angle, 0));

			if (Vector3.Angle(input, lastInput) > flyParams.thresholdAcceleration && planeAngle > flyParams.thresholdAngleZ) {
				// Each of x and y must have moved back from its previous sign: a positive value
				// decreased or a negative one increased. A previous value of exactly 0 fails.
				if ((lastInput.x > 0) && lastInput.x - input.x > 0 || (lastInput.x < 0) && lastInput.x - input.x < 0) {
					if ((lastInput.y > 0) && lastInput.y - input.y > 0 || (lastInput.y < 0) && lastInput.y - input.y < 0) {
						needFind = true;
					}
				}
			}

			// A near-centred stick with a bank above thresholdAngleZ also starts a correction,
			// even without a large input change.
			if (Mathf.Abs(input.x) < flyParams.thresholdNeutral.x && Mathf.Abs(input.y) < flyParams.thresholdNeutral.y && planeAngle > flyParams.thresholdAngleZ) {
				needFind = true;
			}

			// lastInput is only updated on sampled frames that pass the vertical test, so the
			// comparison above spans samples, not consecutive frames.
			lastInput = input;
			return needFind;
		}

		/// <summary>
		/// 根据倾斜角度计算恢复平衡的旋转速度
		/// </summary>
		/// <returns></returns>
		float CalcRotateSpeedToKeepBalance() {
			float angle = planeTrans.eulerAngles.z;
			angle = Mathf.Abs(Mathf.DeltaAngle(angle, 0));
			float magnitude = 1;
			float rotateSpeedToKeepBalance = 40;
			// For example, a bank of 30 degrees gives 20 degrees per second. Because magnitude is
			// 1, the tiers are used unchanged.
			if (angle > 40) {
				rotateSpeedToKeepBalance = 40 * magnitude;
			} else if (angle > 20) {
				rotateSpeedToKeepBalance = 20 * magnitude;
			} else {
				rotateSpeedToKeepBalance = 10 * magnitude;
			}
			return rotateSpeedToKeepBalance;
		}
	}
}

using DG.Tweening;
using System;
using UnityEngine;

namespace Dravinix {
	[Serializable]
	public class HorizRollArgs : BaseParams {
		/// <summary>
		/// 横滚总时间
		/// </summary>
		public float totalTime = 4.77f;
		public AnimationCurve planeAngleZ_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		/// <summary>
		/// 飞机左右移动总距离
		/// </summary>
		public float aeroCameraOffsetX = -22;

		/// <summary>
		/// 飞机左右移动曲线.
		/// </summary>
		public AnimationCurve aeroCameraOffsetX_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		/// <summary>
		/// 飞机在z轴移动的总距离
		/// </summary>
		public float aeroCameraOffsetZ = -26;

		/// <summary>
		/// 飞机在z轴移动曲线
		/// </summary>
		public AnimationCurve aeroCameraOffsetZ_Curve = AnimationCurve.Linear(0, 0, 1, 1);
		/// <summary>
		/// y轴左右移动时总角度
		/// </summary>
		public float cameraAeroAngleY = 5;
		/// <summary>
		/// 摄像机y轴角度变化曲线
		/// </summary>
		public AnimationCurve cameraAeroAngleY_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		/// <summary>
		/// 横向移动速度
		/// </summary>
		public float horizonFullSpeed = 60;

		/// <summary>
		/// 整个飞机横向移动速度曲线.
		/// </summary>
		[Header("整个飞机横向移动速度曲线.")]
		public AnimationCurve horizSpeed_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		public void ResetArgsByAgility(float agility) {
			// Agility 36 to 56 maps totalTime 4.2 to 3.6, aeroCameraOffsetX -18 to -13.5, and
			// cameraAeroAngleY 5.1 to 3.8; for example agility 46 gives 3.9, -15.75 and 4.45. The
			// values are not clamped, and these overwrite the serialized defaults.
			this.totalTime = 4.2f - (agility - 36) / (56 - 36) * 0.6f;
			this.aeroCameraOffsetX = (agility - 36) / (56 - 36) * 4.5f - 18;
			this.cameraAeroAngleY = 5.1f - (agility - 36) / (56 - 36) * 1.3f;
		}
	}
}

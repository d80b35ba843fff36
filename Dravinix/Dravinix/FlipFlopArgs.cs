using DG.Tweening;
using System;
using UnityEngine;
using Common;

namespace Dravinix {
	/// <summary>
	/// Tunable flip stunt parameters; each total distance or angle is scaled over time by its
	/// matching curve, and ResetArgsByAgility overwrites totalTime.
	/// </summary>
	[Serializable]
	public class FlipFlopArgs : BaseParams {
		/// <summary>
		/// 翻跟斗总时间
		/// </summary>
		public float totalTime = 2.2f;

		/// <summary>
		/// 根节点x轴角度变化
		/// </summary>
		public AnimationCurve rootAngleX_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		/// <summary>
		/// 根节点z轴角度变化
		/// </summary>
		public AnimationCurve rootAngleZ_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		/// <summary>
		/// 摄像机y轴角度变化
		/// </summary>
		public AnimationCurve cameraAngleY_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		/// <summary>
		/// 飞机左右移动总距离
		/// </summary>
		public float aeroCameraOffsetX = 8;

		/// <summary>
		/// 飞机左右移动曲线.
		/// </summary>
		public AnimationCurve aeroCameraOffsetX_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		/// <summary>
		/// 飞机在y轴移动总距离
		/// </summary>
		public float aeroCameraOffsetY = 4.5f;

		/// <summary>
		/// 飞机在y轴移动曲线
		/// </summary>
		public AnimationCurve aeroCameraOffsetY_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		/// <summary>
		/// 飞机在z轴移动的总距离
		/// </summary>
		public float aeroCameraOffsetZ = -31f;

		/// <summary>
		/// 飞机在z轴移动曲线
		/// </summary>
		public AnimationCurve aeroCameraOffsetZ_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		/// <summary>
		/// x轴左右移动时总角度
		/// </summary>
		public float cameraAeroAngleX = 8;

		/// <summary>
		/// 摄像机x轴角度变化曲线
		/// </summary>
		public AnimationCurve cameraAeroAngleX_Curve = AnimationCurve.Linear(0, 0, 1, 1);

		public void ResetArgsByAgility(float agility) {
			// Agility maps linearly onto 3.1..2.2 seconds across 36..56: agility 36 gives 3.1, 46
			// gives 2.65, 56 gives 2.2. Values outside that range are not clamped, so agility 76
			// gives 1.3 and very high agility can push the time to zero or below.
			this.totalTime = 3.1f - (agility - 36) / (56 - 36) * 0.9f;
		}
	}
}

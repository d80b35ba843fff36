using UnityEngine;
using ObscuredTypes;

namespace Dravinix {
	[System.Serializable]
	public class FlyParams : BaseParams {
		/// <summary>
		/// Shared flight tuning data. The ObscuredFloat fields hold speed limits; the plain floats
		/// hold camera and model smoothing times, in seconds unless noted.
		/// </summary>
		public float modelRotateZDelay;
		public float cameraUpPositionZ;
		public float cameraDownPositionZ;
		public float speedUp;


		/**************FollowSystem参数设置开始***********************************************************/
		[Space(20)]
		public AnimationCurve CameraSpeedUpCurve = AnimationCurve.Linear(0, 0, 1, 1);
		/// <summary>
		/// 模型旋转时间
		/// </summary>
		public Vector3 modelRotationTime = new Vector3(0.1f, 1, 0.985f);

		/// <summary>
		/// 飞机模型向前时额外旋转
		/// </summary>
		public float modelRotationZForwardTime = 0.91f;

		/// <summary>
		/// 摄像机转换z轴 和 x轴的时间(动画时间,不是动作时间,x轴动作时间包含在了modelRotationTime中).
		/// </summary>
		public Vector3 cameraPositionTime = new Vector3(0.16f, 0.1f, 0.2f);

		/**************FollowSystem参数设置结束***********************************************************/

		/// <summary>
		/// 模型向下时x轴最大角度
		/// </summary>
		public float modelDownMaxAngleX = 5.76f;

		/// <summary>
		/// 模型向上时x轴最大角度
		/// </summary>
		public float modelUpMaxAngleX = 5.7f;

		/// <summary>
		/// 模型Z轴最大值
		/// </summary>
		public float modelMaxAngleZ = 70;
		/// <summary>
		/// Paired with modelMaxAngleZ: the time for the model bank to reach its limit.
		/// </summary>
		public float modelMaxAngleZUpTime = 1;


		/// <summary>
		/// 模型Z轴角度差阈值
		/// </summary>
		public float modelAngleDeltaThresholdZ = 65;

		/// <summary>
		/// 飞机模型旋转的速度Z轴
		/// 飞机模型X轴旋转速度为飞机本身物模旋转速度
		/// </summary>
		public float modelRotateSpeedZ = 200;
		/// <summary>
		/// 水平旋转角度大小
		/// </summary>
		public float modelMaxAngleY = 3;

		/// <summary>
		/// 摄像机x轴角度
		/// </summary>
		public float cameraUpAngleX = 1.91f;
		/// <summary>
		/// Downward counterpart of cameraUpAngleX, used when pitch input is positive.
		/// </summary>
		public float cameraDownAngleX = 2.19f;  
		public float cameraAngleXTime = 0.1f;

		/// <summary>
		/// cameraAngleUpTime摄像机抬头时升降时候的滑顺
		/// modelAngleUpTime飞机模型跟摄像机同时升降时的配合值
		/// 数值越小跟随越紧密
		/// </summary>
		public float cameraAngleUpTime = 2.5f;
		public float modelAngleUpTime = 2.5f;
		[Space(20)]
		public AnimationCurve animationClip = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });
		/// <summary>
		/// 最大横向移动范围
		/// </summary>
		public float cameraMaxPositionX = 2.06f;


		/// <summary>
		/// 横向进入速度
		/// </summary>
		public float cameraPositionXUpTime = 2.5f;

		/// <summary>
		/// 摄像机左右偏移曲线
		/// </summary>
		public AnimationCurve cameraPositionValueCurveX = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });

		/// <summary>
		/// 摄像头横向回到中心的时候速度
		/// </summary>
		public float cameraPositionXBlockSpeed = 5f;
		/// <summary>
		/// Within this distance of centre the camera's lateral return is capped at
		/// cameraPositionXBlockSpeed.
		/// </summary>
		public float cameraPositionXBlockDistance = 0.8f;


		/**************平滑处理参数start***********************************************************/
		/// <summary>
		/// 平滑时间
		/// </summary>
		public float directionSmoothTime = 0.1f;

		/// <summary>
		/// 输入平滑缓存数量
		/// </summary>
		public int inputSmoothCacheCnt = 6;

		/**************平滑处理参数end  ***********************************************************/


		/// <summary>
		/// 移动速度(默认速度)
		/// </summary>
		public ObscuredFloat planeMaxSpeed = 220;
		/// <summary>
		/// Expected to satisfy planeMinSpeed &lt;= planeSpeed &lt;= planeMaxSpeed.
		/// </summary>
		public ObscuredFloat planeSpeed = 180;
		public ObscuredFloat planeMinSpeed = 150;
		public float planeGravitySpeed = 36;
		/// <summary>
		/// Turn rates for the two input axes, in degrees per second.
		/// </summary>
		public ObscuredVector2 planeRotateSpeed = new Vector2(43f, 43f);

		/// <summary>
		/// 飞机操作灵敏度
		/// </summary>
		public float sensitivity = 1f;

		/// <summary>
		/// 最大加速度
		/// </summary>
		public Vector2 maxAcceleration = new Vector2(0.3946309f, 0.4369127f);

		/// <summary>
		/// 检测平衡时飞机倾斜角度阈值
		/// </summary>
		public float thresholdAngleZ = 2;

		/// <summary>
		/// 检测左右方向的平衡度
		/// </summary>
		public Vector2 thresholdNeutral = new Vector2(0.3f, 0.15f);

		/// <summary>
		/// 检测输入变化角度的阈值
		/// </summary>
		public float thresholdAcceleration = 5f;

		/// <summary>
		/// 加速或减速过程执行时间
		/// </summary>
		public float speedUpTime = 0.96f;
		/// <summary>
		/// The deceleration counterpart of speedUpTime.
		/// </summary>
		public float speedDownTime = 0.3f;

		/// <summary>
		/// 从加速一下子转平时的平滑时间
		/// </summary>
		public float adjustFromSpeedUpTime = 0.2f;

		/// <summary>
		/// 从减速一下子转平时平滑时间
		/// </summary>
		public float adjustFromSpeedDownTime = 0.3f;

		/// <summary>
		/// 更改转动速度的平滑速度
		/// </summary>
		public float adjustRotateSpeedTime = 0.6f;

		/// <summary>
		/// 加速时，额外添加的转动速度
		/// </summary>
		public float addRotateSpeed = 10f;

		/// <summary>
		/// 加速时转动速度达到顶峰的时间
		/// </summary>
		public float rotateSpeedUpTime = 0.6f;

		/// <summary>
		/// 摄像机降速时候的 Z轴
		/// </summary>
		public float cameraSpeedDownPositionZ = 1.8f;

		/// <summary>
		/// 摄像机加速时候的 Z轴
		/// </summary>
		public float cameraSpeedUpPositionZ = -7.8f;

		/// <summary>
		/// 摄像机降速时候平滑时间
		/// </summary>
		public float cameraSpeedDownTime = 0.17f;

		/// <summary>
		/// 摄像机提速度时候平滑时间
		/// </summary>
		public float cameraSpeedUpTime = 0.4f;

		/// <summary>
		/// 摄像机向0复位时候的速度
		/// </summary>
		public float cameraAdjustSpeedUpTime = 0.25f;
		/// <summary>
		/// Reset time after speeding down; it pairs with cameraAdjustSpeedUpTime.
		/// </summary>
		public float cameraAdjustSpeedDownTime = 0.3f;

		/// <summary>
		/// 模型Z轴按X轴变化的曲线
		/// </summary>
		public AnimationCurve modelRotateValueCurveX = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });

		/// <summary>
		/// X按Z变化的曲线
		/// </summary>
		public AnimationCurve modelRotateValueCurveZ = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });

		/// <summary>
		/// Z轴旋转速度变化因数
		/// </summary>
		public AnimationCurve modelRotateSpeedCurveZ = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });

		/// <summary>
		/// 模型旋转系数Y（水平速度）
		/// </summary>
		public AnimationCurve modelRotateValueCurveY = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });
	}
}

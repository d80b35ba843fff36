/*
 * Orbits a second-view camera around an aircraft: drag gestures add pitch and yaw offsets, and
 * each LateUpdate combines them with the aircraft rotation, places the camera behind the focus
 * point, and pulls it closer when terrain or water is in the way. Init must run first to supply
 * the aircraft, rotation and camera transforms. WhetherExecute gates every gesture, switch message
 * and frame on those transforms being set and the second camera being the current one. A
 * switch-camera message resets the offset to initEuler. _offsetEuler and fingerId carry state
 * between the callbacks.
 */
using System;
using UnityEngine;

namespace Dravinix
{
	/// <summary>
	/// The lowest possible execution order makes this component's callbacks run before those of
	/// scripts with a higher order.
	/// </summary>
	[DefaultExecutionOrder(Int32.MinValue)]
	public class SecondCameraUtil : MonoBehaviour
	{
		public Transform planeTf = null;
		public Transform secCameraTf = null;	// 第二视角摄像机
		public Transform rotateTf = null;

		private Vector3 _offsetEuler = new Vector3();
		public Vector3 focusOffset = Vector3.zero;
		/// <summary>
		/// Computed from the screen size when the instance is created; for example, a 1920-pixel
		/// width gives 360/1920 = 0.1875 degrees per pixel.
		/// </summary>
		private Vector2 unitSpeed = new Vector2(360f / Screen.width, 360f / Screen.height); // 每滑动一个像素需要旋转的角度数

		public float initDistance = 5;		// 飞机与摄像机的水平距离(距离太大，让两侧的terrainBlock消失，显得地圈较小)(B显得可以大些)
		public Vector3 initEuler = new Vector3(20, 180, 0);    // 设置的初始欧拉角与目标欧拉角和的结果
		public Vector2 speedScale = Vector2.one; // 速度调节
		private Camera secCamera;
		/// <summary>
		/// int.MinValue marks that no drag is being tracked.
		/// </summary>
		private int fingerId = int.MinValue;                // 触摸点ID
		private TouchJoyStick TouchJoyStick;

		void Awake()
		{
            // This only has an effect if planeTf and secCameraTf were already assigned in the
            // inspector; initEuler and initDistance are then taken from the current placement.
            AdjustDisAndEuler();
        }

		void Start()
		{

		}

		void OnEnable()
        {
			// Subscribing here and unsubscribing in OnDisable means a disabled component receives
			// no drags or switch messages.
			ExtFingerGestures.OnDragEvt += OnFingerDrag;
			Messenger.AddListener("MSG_SwitchCamera", OnSwitchCamera);
		}

		void OnDisable()
        {
			ExtFingerGestures.OnDragEvt -= OnFingerDrag;
			Messenger.RemoveListener("MSG_SwitchCamera", OnSwitchCamera);
		}

		public void Init(Transform airplaneTf, Transform secCamTf)
        {
			if (airplaneTf == null || secCamTf == null)
				return;
			
			// InitView must come first because ResetPos needs planeTf and secCameraTf.
			InitView(airplaneTf, secCamTf);
			ResetPos();
			InitCamera();
		}

		/// <summary>
		/// 初始化视图
		/// </summary>
		private void InitView(Transform airplaneTf, Transform secCamTf)
        {
			planeTf = airplaneTf;
			// The rotation source is the player's FighterRotate transform, not airplaneTf;
			// LateUpdate reads its eulerAngles.
			rotateTf = (BattleContext.PlayerUnitManager.Keeper as PlayerPlaneHierarchyKeeper).FighterRotate;
			secCameraTf = secCamTf;
		}

		/// <summary>
		/// 初始化摄像机
		/// </summary>
		private void InitCamera()
        {
			secCamera = secCameraTf.GetComponent<Camera>();
		}

        #region 手势

        void OnFingerDrag(DragGesture gesture)
        {
			// In control-pad mode, drags that start inside the joystick's RestrictRect are dropped
			// so they do not also turn the camera.
			if (ProfileMgr.LocalUserProfile.IsControlPad)
			{
				if (TouchJoyStick == null)
                {
					TouchJoyStick = FindObjectOfType<TouchJoyStick>();
				}
				if (TouchJoyStick != null && TouchJoyStick.RestrictRect.Contains(gesture.StartPosition))
                {
					return;
				}
			}
			if (BattleContext.Player == null || MonoSingleton<BattleManager>.Inst.IsInMovie)
            {
				return;
            }
            if (EnterAnimMgr.IsAnimPlaying)
            {
				return;
			}
			// Drags are also ignored while time is paused or slowed.
			if (Time.timeScale < 1f)
			{
				return;
			}
			// Because ClusterId is forced to 0, Started always stores 0, and later phases match
			// fingerId only between a Started and an Ended.
			gesture.ClusterId = 0;      // 屏蔽多指触摸
			// Only the Started phase checks for UI under the pointer; drags that begin on UI are
			// never tracked.
			bool isClick = gesture.Phase == ContinuousGesturePhase.Started;
			if (!WhetherExecute(isClick))
			{
				return;
			}
			switch (gesture.Phase)
			{
				case ContinuousGesturePhase.Started:
					fingerId = gesture.ClusterId;
					break;
				case ContinuousGesturePhase.Updated:
					if (gesture.ClusterId == fingerId)
					{
						FingerGesturesUpdated(gesture.DeltaMove);
					}
					break;
				case ContinuousGesturePhase.Ended:
					if (gesture.ClusterId == fingerId)
					{
						fingerId = int.MinValue;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// 点击切换相机
		/// </summary>
		private void OnSwitchCamera()
        {
			if (!WhetherExecute())
            {
				return;
            }
			ResetPos();
			// Clearing fingerId stops an ongoing drag from rotating the camera after the reset.
			fingerId = int.MinValue;
		}

		/// <summary>
		/// 手势执行函数
		/// </summary>
		/// <param name="deltaMove"></param>
		void FingerGesturesUpdated(Vector2 deltaMove)
		{

			// For example, a 10-pixel vertical move with speedScale 1 and a 1920 width gives 1.875
			// degrees. This value is subtracted from the pitch offset.
			float deltaPitch = deltaMove.y * speedScale.x * unitSpeed.x;
			float deltaYaw = deltaMove.x * speedScale.y * unitSpeed.y;

			_offsetEuler.x += -deltaPitch;
			_offsetEuler.y += deltaYaw;
			
		}

        #endregion

        public bool WhetherExecute(bool isClick = false)
		{
			if (planeTf == null || secCameraTf == null)
				return false;
			if (isClick && IsTouchedGUI())
				return false;
			if (secCamera == null)
            {
				// The camera is fetched lazily if Init has not done so.
				InitCamera();
				if (secCamera == null)
					return false;
			}
			if (!MonoSingleton<CameraManager>.Inst.IsCurCam(CameraType.SecCam))
            {
				return false;
			}
			return true;
		}

		/// <summary>
		/// 是否点击了UI
		/// </summary>
		/// <returns></returns>
		public bool IsTouchedGUI()
		{
			if (UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())   // 判断手指是否点击在UI上
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 相机位置更新
		/// </summary>
		void LateUpdate()
        {
			// Unit length matters because CollisionDetection scales this vector by the allowed
			// distance.
			Vector3 directionVec3 = Vector3.back;		// 朝向(不能为0)
			if (!WhetherExecute())
            {
				return;
			}
			Vector3 planeEuler = rotateTf.eulerAngles;	// 飞机欧拉角
			Quaternion offsetQua = Quaternion.Euler(new Vector3(_offsetEuler.x, _offsetEuler.y, 0));
			
			Quaternion planeQua = Quaternion.Euler(planeEuler);	// 飞机四元数
			// The offset is applied in the aircraft's local frame, so the camera also follows the
			// aircraft's roll.
			Quaternion finalQua = planeQua * offsetQua;

			directionVec3 = finalQua * directionVec3;	// 相机一阶方向
			directionVec3 = CollisionDetection(directionVec3);	// 碰撞检测
			Debug.DrawLine(FocusPos(), FocusPos() + directionVec3, Color.yellow);
			secCameraTf.rotation = finalQua;
			secCameraTf.position = FocusPos() + directionVec3;
			
		}

		/// <summary>
		/// 碰撞检测
		/// </summary>
		/// <returns></returns>
		Vector3 CollisionDetection(Vector3 disVec)
        {
			int layerMask = LayerMgr.LayerMask_Terrain | LayerMgr.LayerMask_Water;
			float minLength = initDistance;
			// disVec is unit length here, so hit distances are in world units along the ray, up to
			// initDistance.
			var hits = Physics.RaycastAll(FocusPos(), disVec, initDistance, layerMask);
			if (hits != null)
            {
				for (int i = 0, l = hits.Length; i < l; i++)
                {
					// Hits at distance 0, where the ray starts inside a collider, are skipped. For
					// example, with initDistance 5 and hits at 4.1 and 3.2, the camera sits 3.2
					// units out.
					if (hits[i].distance > 0 && hits[i].distance < minLength)
                    {
						minLength = hits[i].distance;
					}
                }
            }
			return disVec * minLength;
		}

        #region 摄像机位置 重设

        /// <summary>
        /// 重置位置信息
        /// </summary>
        public void ResetPos()
        {
            if (secCameraTf != null && planeTf != null)
            {
				// Offset becomes the set angles; LateUpdate then multiplies it by the aircraft
				// rotation. The immediate placement adds the aircraft's pitch and yaw.
				Vector3 worldEuler = initEuler + new Vector3(planeTf.eulerAngles.x, planeTf.eulerAngles.y, 0);
				_offsetEuler = initEuler;
				secCameraTf.eulerAngles = worldEuler;
                secCameraTf.position = Euler2Vec(worldEuler, initDistance) + FocusPos();
            }
        }

        /// <summary>
        /// 已知相机欧拉角、distance来更新proper参数  慎用----经常迷失方向
        /// </summary>
		public void AdjustDisAndEuler()
        {
			if (planeTf != null && secCameraTf != null)
            {
				Vector3 dis = secCameraTf.position - FocusPos();
				// LookRotation(-dis) points forward from the camera to the focus. For example, dis
				// (0,0,-5) gives euler (0,0,0) and distance 5, and Euler2Vec turns these back into
				// (0,0,-5).
				initEuler = Quaternion.LookRotation(-dis).eulerAngles;
				initDistance = dis.magnitude;
            }
        }

        /// <summary>
        /// 欧拉角 转向量
        /// </summary>
        /// <param name="euler"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        public static Vector3 Euler2Vec(Vector3 euler, float distance = 1)
        {
			// For example, euler (0,180,0) with distance 5 gives (0,0,5).
			return Quaternion.Euler(euler) * Vector3.back * distance;
        }

        /// <summary>
        /// 归一化euler
        /// </summary>
        /// <param name="euler"></param>
        /// <returns></returns>
        public static Vector3 NormalizeEuler(Vector3 euler)
        {
			euler.x = Mathfx.NormalizeAngleHalf(euler.x);
			euler.y = Mathfx.NormalizeAngleHalf(euler.y);
			euler.z = Mathfx.NormalizeAngleHalf(euler.z);
			return euler;
        }

		/// <summary>
		/// 摄像机观察中心
		/// </summary>
		/// <returns></returns>
		Vector3 FocusPos()
		{
			// planeTf must not be null; every caller checks this first.
			return planeTf.position + focusOffset;
		}
        #endregion

        public void PrintParams()
        {
			Debug.Log("focusOffset" + focusOffset);
			Debug.Log("initDistance" + initDistance);
			Debug.Log("initEuler" + initEuler);
			Debug.Log("speedScale" + speedScale);
		}
    }
}

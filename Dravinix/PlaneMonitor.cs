/*
 * Once CheckPlane is called, samples the player plane for about _checkDuration seconds and sends
 * the samples as Photon event 73. While a battle exists and the plane is flying without autopilot
 * or a movie, each Update measures speed and angular speed from the transform's change since the
 * last frame. It records these next to the controller's own speed values. The first valid frame
 * after a pause only stores a baseline. The maximum execution order makes its Update run after
 * other scripts have moved the plane.
 */
using UnityEngine;
using System.Collections.Generic;
using Photon;
using ExitGames.Client.Photon;
using Dravinix;

/// <summary>
/// 飞机状态监测，采集飞行数据并上报服务端
/// </summary>
[DefaultExecutionOrder(int.MaxValue)]
public class PlaneMonitor : UnityEngine.MonoBehaviour {
	/// <summary>
	/// 检测一次的时长
	/// </summary>
	private float _checkDuration = 2f;

	/// <summary>
	/// Found lazily through FindObjectOfType, then cached.
	/// </summary>
	private Transform _playerPlane;
	private PlayerPlaneAction _playerPlaneAction;

	private Quaternion _lastRotation;
	private Vector3 _lastPosition;

	private bool _checkPlane;
	private float _totalCheckTime;

	private List<float> _speeds;
	private List<float> _rotateSpeeds;
	private List<float> _currentSpeeds;
	private List<float> _currentRotateSpeeds;

	/// <summary>
	/// Set whenever sampling pauses, so the change across skipped frames is not counted.
	/// </summary>
	private bool _isFirst;
	private void Update() {

		if (_checkPlane) {
			if (!MonoSingleton<BattleManager>.Exist()) {
				return;
			}
			if (_playerPlane == null) {
				if (_playerPlaneAction == null) {
					_playerPlaneAction = FindObjectOfType<PlayerPlaneAction>();
				}
				if(_playerPlaneAction != null) {
					_playerPlane = _playerPlaneAction.transform;
				}
			}

			// 如果不是自动驾驶，并且不是在电影阶段 
			if (_playerPlane != null && _playerPlaneAction.flyController != null && !_playerPlaneAction.IsAutoPilot && !MonoSingleton<BattleManager>.Inst.IsInMovie) {
				if (_isFirst) {
					_isFirst = false;
					_lastPosition = _playerPlane.position;
					_lastRotation = _playerPlane.rotation;
					return;
				}

				_totalCheckTime += Time.deltaTime;
				//求得两向量旋转角度
				Quaternion diff = _playerPlane.rotation * Quaternion.Inverse(_lastRotation);
				float angle;
				Vector3 axis;
				// diff is the rotation from the last frame to this one; ToAngleAxis gives its
				// angle in degrees.
				diff.ToAngleAxis(out angle, out axis);

				//求得角速度=(角度/s)*方向
				Vector3 w = (1 / Time.smoothDeltaTime) * angle * axis;
				//求得角速度大小
				float rotateSpeed = Vector3.Magnitude(w);
			
				//求得速度=位移/时间 平均速度
				float speed = (Vector3.Magnitude(_playerPlane.position - _lastPosition)) / Time.smoothDeltaTime;
				// The controller's own speed plus gravity speed, stored alongside the measured
				// speed. Measured speed is distance over smoothDeltaTime, so 3 units in 0.02 s
				// gives 150.
				float currentSpeed = (float)_playerPlaneAction.flyController.powerSystem.currentSpeed + (float)_playerPlaneAction.flyController.powerSystem.currentGravitySpeed;
				float currentRotateSpeed = ((Vector2)_playerPlaneAction.flyController.flySystem.currentRotateSpeed).magnitude;

				//重置坐标，为下帧求平均使用
				_lastPosition = _playerPlane.position;
				_lastRotation = _playerPlane.rotation;


				_speeds.Add(speed);
				_rotateSpeeds.Add(rotateSpeed);
				_currentSpeeds.Add(currentSpeed);
				_currentRotateSpeeds.Add(currentRotateSpeed);

				// Only sampled frames add time, so paused frames extend the real duration.
				if (_totalCheckTime > _checkDuration) {
					Dictionary<byte, object> table = new Dictionary<byte, object>() {
						{ (byte)1, _speeds.ToArray() },
						{ (byte)2, _rotateSpeeds.ToArray() },
						{ (byte)3, _currentSpeeds.ToArray() },
						{ (byte)4, _currentRotateSpeeds.ToArray() },
					};
					PhotonClient.RaiseEvent(73, table, true, null);
					// Sampling stops until CheckPlane runs again; the lists keep their data until
					// then.
					_checkPlane = false;
				}
			} else {
				_isFirst = true;
			}

		}
	}

	[InspectorButton]
	public void CheckPlane() {
		// Calls during a check are ignored, so repeated invocations do not restart it.
		if (_checkPlane) {
			return;
		}
		_checkPlane = true;
		_totalCheckTime = 0;
		// Each list is created on the first call with capacity 90 and cleared on later calls.
		if (_currentSpeeds == null) {
			_currentSpeeds = new List<float>(90);
		} else {
			_currentSpeeds.Clear();
		}

		if (_currentRotateSpeeds == null) {
			_currentRotateSpeeds = new List<float>(90);
		} else {
			_currentRotateSpeeds.Clear();
		}

		if (_speeds == null) {
			_speeds = new List<float>(90);
		} else {
			_speeds.Clear();
		}

		if (_rotateSpeeds == null) {
			_rotateSpeeds = new List<float>(90);
		} else {
			_rotateSpeeds.Clear();
		}
		_isFirst = true;
	}

	public void CheckPlaneRepeat() {
		// CheckPlane first runs after 3 s, then every 9 s; a run still in progress skips the call.
		InvokeRepeating("CheckPlane", 3, 9f);
	}
}

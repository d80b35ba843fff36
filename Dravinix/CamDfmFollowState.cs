/*
 * Keeps the shared temp camera attached to the player's gun camera point and sways it sideways
 * with the current acceleration. Enter parents the camera there and tweens it to that point's
 * origin. Execute narrows the field of view and, once the 0.5 second move tween has had time to
 * finish, drives the local x offset. Exit restores the normal near clip plane.
 */
using UnityEngine;

public class CamDfmFollowState : CamState
{
	private  static CamDfmFollowState _instance;
	private Camera tempCamera;
	private Transform gunCameraPos;
	private float beginTime;
	private DFMStateMachine dfmStateMachine;
	private Vector3 currentAcceleration;
	private float offsetSpeed;
	private float offset = 10;

	/// <summary>
	/// Lazily creates one shared instance, so field values carry over from one entry to the next.
	/// </summary>
	public static CamDfmFollowState GetInstacne()
	{
		if (_instance == null)
		{
			_instance = new CamDfmFollowState();
		}
		return _instance;
	}
	public override void Enter()
	{
		DebugDfm("CamDfmFollowState Enter<<<<<<");
		// Without a player or target Enter sets nothing up, and Execute makes the same check
		// before touching the camera.
		if(GameInfo.inst.Player == null || GameInfo.inst.GlobalTarget == null)
		{
			return;
		}
		gunCameraPos = GameInfo.inst.Player.transform.Find("gunCameraPos");
		dfmStateMachine = GameInfo.inst.Player.GetComponent<DFMStateMachine>();
        tempCamera = CameraManager.inst.tempCamera;
		CameraManager.inst.ShowTempCamera();
		tempCamera.transform.parent = gunCameraPos;
		iTween.Stop(tempCamera.gameObject);
		// Position settles in 0.5 seconds, matching the wait in Execute; rotation takes a full
		// second.
		iTween.MoveTo(tempCamera.gameObject,iTween.Hash("position",Vector3.zero,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.easeInOutQuad));
		iTween.RotateTo(tempCamera.gameObject,iTween.Hash("rotation",Vector3.zero,"islocal",true,"time",1,"easetype",iTween.EaseType.easeInOutQuad));
		beginTime = Time.time;
	}
	public override void Execute()
	{
		if(GameInfo.inst.Player == null || GameInfo.inst.GlobalTarget == null)
		{
			return;
		}
		tempCamera.fieldOfView = Mathf.Lerp(tempCamera.fieldOfView, 30, Time.deltaTime);
		if(Time.time - beginTime < 0.5f)
		{
			return;
		}
		if(LocalUserProfileManager.inst.IsControlPad)
		{
			currentAcceleration = HUDPageLogic.inst.joystickControl.currentAcceleration;
		}
		else
		{
			currentAcceleration = FlightAcceleration.currentAcceleration;
		}
		Vector3 _lp = tempCamera.transform.localPosition;
		// Acceleration y plus the follow offset is clamped to ±0.4 and scaled by offset, so the
		// target x spans -4 to 4: 0.1 + 0.5 = 0.6 clamps to 0.4, giving 4, approached over about
		// 0.3 seconds.
		_lp.x = Mathf.SmoothDamp(_lp.x, Mathf.Clamp((currentAcceleration.y + dfmStateMachine.followOffset), -0.4f, 0.4f) * offset, ref offsetSpeed, 0.3f);
		tempCamera.transform.localPosition = _lp;
	}

	public override void Exit()
	{
		if(tempCamera)
		{
			tempCamera.nearClipPlane = CameraManager.nearClipPlane;
		}
	}
}

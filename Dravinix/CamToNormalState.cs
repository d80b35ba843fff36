/*
 * Blends the temp camera back onto the main camera before the machine returns to its normal state.
 * Enter copies the current camera's field of view, parents the temp camera to the main camera and
 * tweens it to the origin over 0.8 seconds. Execute blends the field of view and hands off after
 * two seconds, or at once if either camera is missing.
 */
using UnityEngine;

public class CamToNormalState : CamState
{
	private  static CamToNormalState _instance;
	private float enterFieldVIew;
	// temp
	private Camera tempCamera;
	// camera
	private Camera mainCamera;
	private float beginTime;
	private float fieldOfViewSpeed;
	public static CamToNormalState GetInstacne()
	{
		if (_instance == null)
		{
			_instance = new CamToNormalState();
		}
		return _instance;
	}
	public override void Enter()
	{
		DebugDfm("CamToNormalState Enter<<<<<<");
		tempCamera = CameraManager.inst.tempCamera;
		mainCamera = CameraManager.inst.mainCamera;
		if(tempCamera == null || mainCamera == null)
		{
			// Without both cameras there is nothing to blend, so control goes straight to the
			// normal state.
			machine.ToNormalState ();
			return;
		}
		tempCamera.fieldOfView = CameraManager.inst.CurrentCamera.fieldOfView;
		this.enterFieldVIew = tempCamera.fieldOfView;
		CameraManager.inst.ShowTempCamera();
		iTween.Stop(tempCamera.gameObject);
		tempCamera.nearClipPlane = CameraManager.nearClipPlaneForDfm;
		tempCamera.transform.parent = mainCamera.transform;
		iTween.MoveTo(tempCamera.gameObject,iTween.Hash("position",Vector3.zero,"islocal",true,"time",0.8f,"easetype",iTween.EaseType.easeOutQuad));
		iTween.RotateTo(tempCamera.gameObject,iTween.Hash("rotation",Vector3.zero,"islocal",true,"time",0.8f,"easetype",iTween.EaseType.easeOutQuad));
		 beginTime = Time.time;
	}
	public override void Execute()
	{
		if(tempCamera != null && mainCamera != null)
		{
			if(CameraManager.inst.mainCamera != null)
			{
				// The elapsed seconds are the blend factor, which Mathf.Lerp clamps to 1, so the
				// view matches the main camera's after one second: from 30 toward 60, 0.5 seconds
				// in gives 45.
				tempCamera.fieldOfView =  Mathf.Lerp(enterFieldVIew, CameraManager.inst.mainCamera.fieldOfView, (Time.time - beginTime));
			}

			if(Time.time - beginTime >= 2)
			{
			   machine.ToNormalState();
			} 
		}
		else
		{
			machine.ToNormalState();
		}
	}

	public override void Exit()
	{
		if(tempCamera)
		{
			tempCamera.nearClipPlane = CameraManager.nearClipPlane;
		}
	}
}

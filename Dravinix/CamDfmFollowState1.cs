/*
 * Hangs the temporary camera under the main camera and eases it each frame toward local offset (0,
 * -15, -10), zero local rotation and a 30 field of view. If the player or the global target is
 * missing, on entry or in any frame, control passes to CamToNormalState.
 */
using UnityEngine;

public class CamDfmFollowState1 : CamState
{
	public static CamDfmFollowState1 GetInstacne()
	{
		if (_instance == null)
		{
			_instance = new CamDfmFollowState1();
		}
		return _instance;
	}

	public override void Enter()
	{
    if (GameInfo.inst.Player == null || GameInfo.inst.GlobalTarget == null)
    {
      machine.ChangeState(CamToNormalState.GetInstacne());
      return;
    }

    CameraManager.inst.ShowTempCamera();
    tempCamera = CameraManager.inst.tempCamera;
    mainCamera = CameraManager.inst.mainCamera;
    tempCamera.transform.parent = mainCamera.transform;
  }

  public override void Execute()
  {
    if (GameInfo.inst.Player == null || GameInfo.inst.GlobalTarget == null)
    {
      machine.ChangeState(CamToNormalState.GetInstacne());
      return;
    }
    // Each frame closes a deltaTime fraction of the remaining gap, so the motion slows as it
    // arrives.
    tempCamera.transform.localPosition = Vector3.Lerp(tempCamera.transform.localPosition, new Vector3(0, -15, -10), Time.deltaTime);
    tempCamera.transform.localRotation = Quaternion.Lerp(tempCamera.transform.localRotation, Quaternion.identity, Time.deltaTime);
    tempCamera.fieldOfView = Mathf.Lerp(tempCamera.fieldOfView, 30, Time.deltaTime);
  }

  public override void Exit()
  {
  }
  // 静态唯一实例
  private static CamDfmFollowState1 _instance;
  private Camera tempCamera;
  private Camera mainCamera;
}

/*
 * Moves the shared temporary camera from the current camera's view onto a gun anchor on the
 * player's aircraft. Enter copies the current camera's pose and field of view, shows the temp
 * camera, parents it to the anchor and tweens its local position and rotation to zero over one
 * second. Execute then narrows the field of view toward 30 each frame, and Exit restores the
 * regular near clip plane.
 */
using UnityEngine;

public class CamDfmEnterStateCannon : CamState
{
  public static CamDfmEnterStateCannon GetInstacne()
  {
    if (_instance == null)
    {
      _instance = new CamDfmEnterStateCannon();
    }
    return _instance;
  }

  public override void Enter()
  {
    modelTF = GameInfo.inst.Player.transform.Find("Fighter");
    gunCameraPos = GameInfo.inst.Player.transform.Find("gunCameraPos");
    if (gunCameraPos == null)
    {
      gunCameraPos = modelTF;
    }
    else
    {
      // Places the anchor on the side given by the sign of lateral acceleration. Mathf.Sign
      // returns 1 for zero, so x = -0.4 becomes 0.4 unless acceleration y is negative.
      float sign = Mathf.Sign(FlightAcceleration.currentAcceleration.y);
      gunCameraPos.localPosition = new Vector3(Mathf.Abs(gunCameraPos.localPosition.x) * sign, gunCameraPos.localPosition.y, gunCameraPos.localPosition.z);
    }

    tempCamera = CameraManager.inst.tempCamera;
    tempCamera.transform.position = CameraManager.inst.CurrentCamera.transform.position;
    tempCamera.transform.rotation = CameraManager.inst.CurrentCamera.transform.rotation;
    tempCamera.fieldOfView = CameraManager.inst.CurrentCamera.fieldOfView;
    CameraManager.inst.ShowTempCamera();
    // The world pose is copied before parenting, so the tween starts from the old shot.
    tempCamera.transform.parent = gunCameraPos;
    targetPostion = Vector3.zero;
    tempCamera.nearClipPlane = CameraManager.nearClipPlaneForDfm;

    iTween.Stop(tempCamera.gameObject);
    iTween.MoveTo(tempCamera.gameObject, iTween.Hash("position", targetPostion, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
    iTween.RotateTo(tempCamera.gameObject, iTween.Hash("rotation", Vector3.zero, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
  }

  public override void Execute()
  {
    tempCamera.fieldOfView = Mathf.Lerp(tempCamera.fieldOfView, 30, Time.deltaTime * 2);
  }

  public override void Exit()
  {
    tempCamera.nearClipPlane = CameraManager.nearClipPlane;
  }

  private static CamDfmEnterStateCannon _instance;
  private Camera tempCamera;
  private Vector3 targetPostion;
  private Quaternion targetRotation;
  private Transform modelTF;
  private Transform gunCameraPos;
}

/*
 * Drives a cinematic camera state as one shared instance, showing the manager's temporary camera
 * at offsets around the player and aiming it at the player each frame. Enter places the first
 * shot, and Execute keeps the camera aimed and re-places it every few seconds. Either method hands
 * control to CamToNormalState once the player or global target is gone.
 */
using UnityEngine;
/// <summary>
/// 战舰抱大腿
/// </summary>
public class CamDfmEnterState1 : CamState
{
    static CamDfmEnterState1 _instance;

    /// <summary>
    /// Creates the instance on the first call and returns that same object on later calls.
    /// </summary>
    public static CamDfmEnterState1 GetInstacne()
    {
        if (_instance == null)
        {
            _instance = new CamDfmEnterState1();
        }
        return _instance;
    }

    public override void Enter()
    {
        index = Random.Range(0, 4);
        //20150611暂时不做变化
        index = 0;
        realTime = 0;
        // Leaves before any player transform is read, because the shots are built from it.
        if (GameInfo.inst.Player == null || GameInfo.inst.GlobalTarget == null)
        {
            machine.ChangeState(CamToNormalState.GetInstacne());
            return;
        }
        CameraManager.inst.tempCamera.transform.parent = CameraManager.inst.transform;
        CameraManager.inst.ShowTempCamera();
        tempCamera = CameraManager.inst.CurrentCamera;
        // The offset is in the player's local space, so (0,0,-300) puts the camera 300 units
        // behind the player along its own facing.
        tempCamera.transform.position = GameInfo.inst.Player.transform.TransformPoint(positions[index]);
        // A 5-degree field of view gives a long-lens close view from far away.
        CameraManager.inst.tempCamera.fieldOfView = 5;
        modelTF = GameInfo.inst.Player.transform.Find("Fighter");
    }

    Camera tempCamera;
    int index;
    float realTime;
    Transform modelTF;
    Vector3[] positions = new Vector3[4]{
        new Vector3(0,0,-300),
        new Vector3(1000,0,0),
        new Vector3(-200f,60f,1000),
        new Vector3(5f,-5f,-100f),
    };


    float standTime = 3f;

    public override void Execute()
    {
        if (GameInfo.inst.Player == null || GameInfo.inst.GlobalTarget == null)
        {
            machine.ChangeState(CamToNormalState.GetInstacne());
            return;
        }
        // After standTime (3 seconds) has built up, the camera is moved to a new offset.
        if (realTime < standTime)
        {
            realTime += Time.deltaTime;
        }
        else
        {
            realTime = 0;
            index = (index + 1) % positions.Length;
            index = 2;

            // With index 2, the camera sits at (-200,60,1000) in the player's local frame.
            tempCamera.transform.position = GameInfo.inst.Player.transform.TransformPoint(positions[index]);
            if (index == 1)
            {
                //近景 跟随并且震动
                tempCamera.transform.parent = modelTF;
                tempCamera.transform.localPosition = new Vector3(-10, 10, -30);
                tempCamera.transform.localEulerAngles = Vector3.zero;
                tempCamera.fieldOfView = 60;
                iTween.PunchPosition(tempCamera.gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0), "time", 1.5f, "space", Space.Self, "looptype", iTween.LoopType.none));

            }
            else
            {
                // Unparenting keeps the camera at its placed world position instead of following
                // the model.
                tempCamera.transform.parent = null;
                tempCamera.fieldOfView = 5;
            }
        }
        switch (index)
        {
            case 0:
                //临近
                tempCamera.transform.LookAt(GameInfo.inst.Player.transform.position, Vector3.up);
                break;
            case 1:
                //追尾高空视角

                break;
            case 2:
                //追尾低空视角
                tempCamera.transform.LookAt(GameInfo.inst.Player.transform.position, Vector3.up);
                break;
            default:
                break;
        }
    }

    public override void Exit()
    {

    }
}

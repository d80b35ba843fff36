/*
 * Second DFM phase. The plane keeps turning toward a point ahead of the locked target. It leaves
 * for DFMExitState when the target is lost, when the plane's follow time runs out, or when the
 * target stays more than 300 screen pixels from the centre for over a second. Init runs from Enter
 * and resets the timers, the screen centre and the camera state.
 */
using UnityEngine;


public class DFMFollowState : DFMState
{
    private static DFMFollowState _instance;
    Transform myTransform;
    Transform target;

    float dfmRingDis;

    Vector2 centerOfScreen ;
    float beginFollowTime;


    public static DFMFollowState GetInstacne()
    {
        if (_instance == null)
        {
            _instance = new DFMFollowState();
        }
        return _instance;
    }
    public void Init()
    {

        // The screen centre is captured once per entry, so the ring test uses the resolution at
        // that moment.
        centerOfScreen = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        outTime = 0f;
        DFMStateMachine.dfmStateEnum = DfmStateEnum.Following;
        myTransform = machine.transform;
        target = machine.playerPlaneAction.LockedTarget;
        dfmRingDis = 300;
        beginFollowTime = Time.time;
        if (target == null)
        {
            machine.ChangeState(DFMExitState.GetInstacne());
        }
        else
        {
            MonoSingleton<CamStateMachine>.inst.ChangeState(CamDfmFollowState.GetInstacne());
        }
    }
    public override void Enter()
    {
        DebugDfm("DFMFollowState Enter");
        Init();
    }

    public override void Execute()
    {
        target = machine.playerPlaneAction.LockedTarget;
        if (target == null)
        {
            machine.ChangeState(DFMExitState.GetInstacne());
            return;
        }

        if (Time.time - beginFollowTime > machine.playerPlaneAction.PlaneProperty.DFMFollowTime)
        {
            machine.ChangeState(DFMExitState.GetInstacne());
            return;
        }

        // The ring test only starts one second after following begins.
        if (Time.time - beginFollowTime > 1)
        {
            if (IsTargetInDfmRing() == false)
            {
                // outTime returns to zero on every frame that reaches the turning code below.
                // Exiting therefore needs just over one second of consecutive frames outside the
                // ring.
                outTime += Time.deltaTime;

                Messenger.Broadcast("FlickerDfmRing");
                if (outTime > 1)
                {
                    Messenger.Broadcast("StopFlickerDfmRing");
                    machine.ChangeState(DFMExitState.GetInstacne());
                }
                return;
            }
        }
        Messenger.Broadcast("StopFlickerDfmRing");

        Vector3 destPos = target.position;
        float dis = Vector3.Distance(target.position, myTransform.position);

        // The lead grows with distance and is capped. At 600 units, timeX is 0.4 and the offset is
        // 80 units along the target's forward; from 750 units on, it stays at 100.
        float timeX = dis / 1500;
        timeX = Mathf.Clamp(timeX, 0, 0.5f);
        Vector3 offset = timeX * target.forward * 200;
        destPos = target.position + offset;

        outTime = 0;
        Quaternion lookRotation = Quaternion.LookRotation(destPos - myTransform.position, target.up);

        Vector3 oldEulerAngles = myTransform.eulerAngles;
        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, lookRotation,
            machine.playerPlaneAction.PlaneProperty.DFMFollowAngle * Time.deltaTime);


        // The yaw change per second after this frame's turn is divided by 60 into followOffset, so
        // turning at 30 degrees per second gives 0.5.
        float yRate = (myTransform.eulerAngles.y - oldEulerAngles.y) / Time.deltaTime;

        machine.followOffset = yRate / 60f;
    }

    public override void Exit()
    {
        DebugDfm("DFMFollowState Exit");
    }

    private float outTime = 0;

    private bool IsTargetInDfmRing()
    {
        if (target)
        {
            // The distance is measured in screen pixels from the centre. The Vector3 screen point
            // converts to Vector2, which drops its depth.
            Vector3 dfmRingScreenPoint = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.WorldToScreenPoint(target.position);

            float dis = Vector2.Distance(dfmRingScreenPoint, centerOfScreen);

            if (dis < dfmRingDis)
            {
                return true;
            }
        }
        return false;
    }

}

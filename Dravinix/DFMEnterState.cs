/*
 * First DFM phase. On Enter it takes the player's locked target, switches the camera and plays the
 * entry sound, or leaves at once for DFMExitState when there is no target. Each Execute turns the
 * plane toward a lead point ahead of the target until more than needTime has passed since Enter,
 * then hands over to DFMFollowState. GetInstacne returns one shared instance, so its fields carry
 * over between runs and are re-seeded in Enter.
 */
using UnityEngine;
using Dravinix;


public class DFMEnterState: DFMState
{
    private static DFMEnterState _instance;
    Transform myTransform;
    Transform target;

    Vector3 preTargetPos;

    float beginTime;
    float needTime;
    Quaternion rot;

    float deltaY;
    float lastY;

    public static DFMEnterState GetInstacne()
    {
        if (_instance == null)
        {
            _instance = new DFMEnterState();
        }
        return _instance;
    }   
    public override void Enter()
    {
        DebugDfm("DFMEnterState Enter");
        myTransform = machine.GetComponent<Transform>();

        target = machine.playerPlaneAction.LockedTarget;

        lastY = myTransform.eulerAngles.y;
        DFMStateMachine.dfmStateEnum = DfmStateEnum.Entering;


        beginTime = Time.time;
        if (target && myTransform)
        {
            MonoSingleton<Dravinix.CamStateMachine>.Inst.ChangeCamState(Dravinix.CamDfmEnterState.GetInstacne());

            UnitsAudioHelper.PlayClip("EnterDfm", myTransform);//进入DFM音效
            // Seeding the previous position here makes the first speed estimate in Execute measure
            // one frame of target movement rather than a jump from an older run.
            preTargetPos = target.position;
        }
        else
        {
            machine.ChangeState(DFMExitState.GetInstacne());
        }

    }

    public override void Execute()
    {
        target = machine.playerPlaneAction.LockedTarget;
        float newAngle = 0;
        //需要时间到了进入跟踪状态。
        if (Time.time - beginTime > needTime)
        {
            machine.ChangeState(DFMFollowState.GetInstacne());
        }else if (!target)
        {
            machine.ChangeState(DFMExitState.GetInstacne());
        }
        else
        {
            float dis = Vector3.Distance(target.position, myTransform.position);
            float time = dis / DataMgrSingleton<PlaneCommonAttr>.Inst.CannonSpeed;
            Vector3 targetPos = target.position;
            Vector3 targetSpeed = (target.position - preTargetPos) / Time.deltaTime;
            // The aim point leads the target by the cannon-shell flight time multiplied by the
            // target's velocity over the last frame. Example: 1000 units at a CannonSpeed of 2000
            // gives 0.5 s, and a target that moved 5 units in a 0.02 s frame runs at 250 units/s,
            // so the aim point is 125 units ahead.
            Vector3 lookPoint =  targetPos + targetSpeed * time;
            rot = Quaternion.LookRotation(lookPoint - myTransform.position, target.up);
            preTargetPos = target.position;
            deltaY = myTransform.eulerAngles.y - lastY;
            lastY = myTransform.eulerAngles.y;
            float yRate = deltaY / Time.deltaTime;
            if (yRate > 0)
            {
                newAngle = 90;
            }
            else
            {
                newAngle = -90;
            }

            // Turning is capped at 30 degrees per second, which is 0.6 degrees in a 0.02 s frame.
            myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, rot, 30 * Time.deltaTime);
        }

    }

    public override void Exit()
    {
    }


}

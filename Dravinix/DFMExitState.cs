/*
 * Final DFM state. Enter hides the DFM ring, resets the shared state flag to None and returns the
 * camera to normal. Execute does nothing, so the machine idles here until DFM begins again.
 */
using UnityEngine;


public class DFMExitState: DFMState
{
    private static DFMExitState _instance;

    public static DFMExitState GetInstacne()
    {
        if (_instance == null)
        {
            _instance = new DFMExitState();
        }
        return _instance;
    }   
    public override void Enter()
    {
        Messenger.Broadcast("UnShowDfmRing");
        DebugDfm("DFMExitState Enter");
        DFMStateMachine.dfmStateEnum = DfmStateEnum.None;
        MonoSingleton<CamStateMachine>.inst.ChangeState(CamToNormalState.GetInstacne());
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
        
    }

}

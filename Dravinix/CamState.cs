/*
 * Base for camera states: the machine calls Enter on switch-in, Execute every unpaused frame and
 * Exit on switch-out.
 */
using MyDebug;
public abstract class CamState
{
    public bool isInState;
    public CamStateMachine machine;
    private bool isDebug = false;
    public abstract void Enter();//开始
    public abstract void Execute();//每帧更新
    public abstract void Exit();//结束
    public void DebugDfm(string msg)
    {
        if (isDebug)
        {
            Debug.Log(msg);
        }
    }
}

/*
 * Base for DFM states. The machine assigns itself to machine before Enter, and DebugDfm logs only
 * when isDebug is true.
 */
using UnityEngine;

public abstract class DFMState {
    public DFMStateMachine machine;
    bool isDebug = false;


    public abstract  void Enter();
    public abstract void Execute();
    public abstract void Exit();

  
    public void DebugDfm(string msg)
    {
        if (isDebug)
        {
            MyDebug.Debug.Log(msg);
        }
    }
}

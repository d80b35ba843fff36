/*
 * Runs the DFM states for the player's plane. The "DfmBegin" event enters DFMEnterState, "DfmExit"
 * forces DFMExitState, and the states chain on by calling ChangeState themselves. There is no
 * Update here; UpdateOfDFMStateMachine must be called each frame to run the current state. The
 * static dfmStateEnum is shared and reset to None on Start and OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;


public class DFMStateMachine : MonoBehaviour
{
    DFMState currentState;
    public List<DFMState> globalStates = new List<DFMState>();
    public PlayerPlaneAction playerPlaneAction;
    public  ExecuteOrder executeOrder;


    public float followOffset;//跟随的左右偏移 

    public static DfmStateEnum dfmStateEnum = DfmStateEnum.None;

    /// <summary>
    /// The squared distance within which a locked target can be followed.
    /// </summary>
    public static float DfmSqrDis
    {
        // Example: a DfmDistance of 1000 gives 1,000,000.
        get { return Mathf.Pow(DataMgrSingleton<PlaneCommonAttr>.Inst.DfmDistance, 2); }
    }

    void Start()
    {
        Messenger.AddListener("DfmBegin", BeginDfm);
        Messenger.AddListener("DfmExit", ChangeToExitState);

        executeOrder = GetComponent<ExecuteOrder>();
        playerPlaneAction = executeOrder.playerPlaneAction;
        dfmStateEnum = DfmStateEnum.None;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("DfmBegin", BeginDfm);
        Messenger.RemoveListener("DfmExit", ChangeToExitState);
        dfmStateEnum = DfmStateEnum.None;
    }


    public void BeginDfm()
    {
        if (!executeOrder.flyController.isAerobatic)//不支持特技飞行时才能进行dfm。
        { 
            Messenger.Broadcast("ShowDfmRing");
            ChangeState(DFMEnterState.GetInstacne());
        }
    }



    public void ChangeState(DFMState state)
    {
        if (currentState != null)
        {
            currentState.Exit();
        }
        if (state != null)
        {
            // machine is set before Enter because the states read it there. The singleton states
            // are rebound to whichever machine last entered them.
            currentState = state;
            currentState.machine = this;
            currentState.Enter();
        }
    }

    public void ChangeToExitState()
    {
        ChangeState(DFMExitState.GetInstacne());
    }


    public void UpdateOfDFMStateMachine()
    {
        if (currentState != null )
        {
            currentState.Execute();
        }
    }



}

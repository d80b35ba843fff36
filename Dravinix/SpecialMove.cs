/*
 * Starts a horizontal or vertical special move when the "SpecialMoveHorizon" or
 * "SpecialMoveVertical" message arrives. Each flag is written to AutoFly while its isAuto is set
 * and to PlayerControl5 otherwise, and the private setters all share that branch. A request is
 * dropped if the active controller already has isSpecialMove set or if canSpecialMove fails.
 * Otherwise the DFM state machine is sent to its exit state when needed, and the left, special and
 * horizon flags are set. StartOfSpecialMoveGUI must run before any message arrives, because the
 * handlers use the references it fetches.
 */
using UnityEngine;

public class SpecialMove : MonoBehaviour
{
    private PlayerControl5 playerControl;
    private AutoFly autoFly;
    public Transform myTransform;
    ExecuteOrder executeOrder;

    void Awake()
    {
        myTransform = transform;
        Messenger<bool>.AddListener("SpecialMoveHorizon", EF3SetLeftMove);
        Messenger<bool>.AddListener("SpecialMoveVertical", EF3SetUpMove);
    }

    public void StartOfSpecialMoveGUI()
    {
        executeOrder = myTransform.GetComponent<ExecuteOrder>();
        this.playerControl = executeOrder.playerControl;
        this.autoFly = executeOrder.autoFly;
    }


    private void OnDestroy()
    {
        Messenger<bool>.RemoveListener("SpecialMoveHorizon", EF3SetLeftMove);
        Messenger<bool>.RemoveListener("SpecialMoveVertical", EF3SetUpMove);
    }

    void minusPower(float powerValue)
    {
        // Only the exact values 20 and 25 broadcast; any other value does nothing.
        if (powerValue == 20)
        {
            Messenger.Broadcast("VerticalSpecailMove");
        }
        else if (powerValue == 25)
        {
            Messenger.Broadcast("HorizonSpecailMove");
        }
    }

    private void Reset()
    {
    }

    void PlayAir()
    {

    }

    private bool isSpecialMove()
    {
        bool ret = false;
        // Reads the flag of whichever controller is active.
        if (autoFly.isAuto)
        {
            if (autoFly.isSpecialMove)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }
            return ret;
        }
        else
        {
            if (playerControl.isSpecialMove)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }
            return ret;
        }
    }

    private bool canSpecialMove()
    {
        // Manual control can always start a move; auto control needs an enemyTF and neither
        // isStopTime nor duUp set.
        if (autoFly.isAuto)
        {
            if (autoFly.enemyTF && !autoFly.isStopTime() && !autoFly.duUp())
            {
                return true;
            }
        }
        else
        {
            return true;
        }
        return false;
    }

    private void setSpecialMove(bool isSpecial)
    {
        if (autoFly.isAuto)
        {
            autoFly.isSpecialMove = isSpecial;
        }
        else
        {
            playerControl.isSpecialMove = isSpecial;
        }

    }

    private bool setSpecialMove(bool isSpecial, bool isHorizon)
    {
        // In auto mode only a horizontal request changes state; a vertical one returns false and
        // leaves every flag unchanged, while manual mode ignores isHorizon.
        if (autoFly.isAuto)
        {
            if (isHorizon)
            {
                autoFly.isSpecialMove = isSpecial;
                autoFly.isHorizonMove = isHorizon;
            }
            else
            {
                return false;
            }
        }
        else
        {
            playerControl.isSpecialMove = isSpecial;
        }
        return true;

    }

    private void setHorizonMove(bool isHorizon)
    {
        if (autoFly.isAuto)
        {
            autoFly.isHorizonMove = isHorizon;
        }
        else
        {
            playerControl.isHorizonMove = isHorizon;
        }
    }

    private void setLeftMove(bool isLeftMove)
    {
        if (autoFly.isAuto)
        {
            autoFly.isLeftMove = isLeftMove;
        }
        else
        {
            playerControl.isLeftMove = isLeftMove;
        }
    }

    private void setLeftMove(bool isHorizon, bool isLeftMove)
    {
        if (autoFly.isAuto)
        {
            // In auto mode a vertical request always stores true, whatever isLeftMove was.
            if (isHorizon)
                autoFly.isLeftMove = isLeftMove;
            else
                autoFly.isLeftMove = true;

        }
        else
        {
            playerControl.isLeftMove = isLeftMove;
        }
    }




    private void EF3SetLeftMove(bool isLeftMove)
    {
        if (isSpecialMove() || !canSpecialMove())
        {
            return;
        }

        // Leaves the DFM state when one is active or when the temp camera is current, before any
        // flag changes.
        if (DFMStateMachine.dfmStateEnum != DfmStateEnum.None ||
            MonoSingleton<CameraManager>.inst.CurrentCamera == MonoSingleton<CameraManager>.inst.tempCamera)
        {
            executeOrder.dfmStateMachine.ChangeToExitState();
        }

        setLeftMove(isLeftMove);
        setSpecialMove(true);
        setHorizonMove(true);

    }

    private void EF3SetUpMove(bool isUpMove)
    {
        // if the special move is playing, or is stop time, not perform the special move
        if (isSpecialMove() || !canSpecialMove())
        {
            return;
        }

        if (DFMStateMachine.dfmStateEnum != DfmStateEnum.None ||
            MonoSingleton<CameraManager>.inst.CurrentCamera == MonoSingleton<CameraManager>.inst.tempCamera)
        {
            executeOrder.dfmStateMachine.ChangeToExitState();
        }


        // In manual mode isLeftMove becomes the negation of isUpMove; in auto mode it is always
        // true, because isHorizon is passed as false.
        if (!isUpMove)
        {
            setLeftMove(false, true);
        }
        else
        {
            setLeftMove(false, false);
        }
        setSpecialMove(true);
        setHorizonMove(false);
    }
}

/*
 * Keeps one instance each of a horizontal roll, flip-flop and climbout maneuver and forwards
 * Prepare and Update to the one matching the player's AerobaticType; any type other than Climbout
 * or FlipFlop goes to the horizontal roll. Init must run first, since it caches playerControl and
 * clears AerobaticLastStep.
 */
using UnityEngine;

public class AerobaticsManager
{

    private PlayerControl5 playerControl;

    private AeroHorizRoll horizRoll = new AeroHorizRoll();
    private AeroFlipFlop flipFlop = new AeroFlipFlop();
    private AeroClimbout climbout = new AeroClimbout();

    public void Init(ExecuteOrder executeOrder)
    {
        playerControl = executeOrder.playerControl;

        playerControl.AerobaticLastStep = false;

        flipFlop.Init(executeOrder.flyController, executeOrder.aeroController);
        horizRoll.Init(executeOrder.flyController, executeOrder.aeroController);
        climbout.Init(executeOrder.flyController, executeOrder.aeroController);
    }

    public void Prepare()
    {
        // If the previous maneuver reached its last step, all three maneuvers are reset with
        // normalEnd false, not only the one that ran.
        if(playerControl.AerobaticLastStep)
        {
            horizRoll.ResetEnd(false);
            flipFlop.ResetEnd(false);
            climbout.ResetEnd(false);
        }

        if(playerControl.AerobaticType == AerobaticType.Climbout)
        {
            climbout.Prepare();
        }
        else if (playerControl.AerobaticType == AerobaticType.FlipFlop)
        {
            flipFlop.Prepare();
        }
        else
        {
            horizRoll.Prepare();
        }
    }

    public void Update()
    {
        // Uses the same dispatch as Prepare, so each frame updates the maneuver that was prepared
        // for the current type.
        if(playerControl.AerobaticType == AerobaticType.Climbout)
        {
            climbout.Update();
        }
        else if (playerControl.AerobaticType == AerobaticType.FlipFlop)
        {
            flipFlop.Update();
        }
        else
        {
            horizRoll.Update();
        }
    }

}

/*
 * Holds one instance of each maneuver and sends Prepare and Update to the one that matches
 * controller.aerobaticType: Climbout and FlipFlop to their own, and every other type to the
 * horizontal roll. Init must be called first to give all three the controllers.
 */
using System;

[Serializable]
public class AeroManager
{
    private FlyController controller;

    public AeroHorizRoll horizRoll = new AeroHorizRoll();

    public AeroFlipFlop flipFlop = new AeroFlipFlop();

    public AeroClimbout climbout = new AeroClimbout();

    public void Init(FlyController controller, AeroController aero)
    {
        this.controller = controller;
        this.horizRoll.Init(controller, aero);
        this.flipFlop.Init(controller, aero);
        this.climbout.Init(controller, aero);
    }

    public void Prepare()
    {
        // If a maneuver is still in its last step, all three are ended with false before the new
        // one is prepared.
        if (controller.aerobaticLastStep)
        {
            this.horizRoll.ResetEnd(false);
            this.flipFlop.ResetEnd(false);
            this.climbout.ResetEnd(false);
        }
        if (controller.aerobaticType == AerobaticType.Climbout)
        {
            this.climbout.Prepare();
        }
        else if (controller.aerobaticType == AerobaticType.FlipFlop)
        {
            this.flipFlop.Prepare();
        }
        else
        {
            this.horizRoll.Prepare();
        }
    }

    public void Update()
    {
        if (controller.aerobaticType == AerobaticType.Climbout)
        {
            this.climbout.Update();
        }
        else if (controller.aerobaticType == AerobaticType.FlipFlop)
        {
            this.flipFlop.Update();
        }
        else
        {
            this.horizRoll.Update();
        }
    }

}

/*
 * The shared base for the maneuvers: Init stores the controller's transforms and the aero
 * controller, and subclasses override ResetEnd and use stateRest and isSendEndMsg as once-per-run
 * flags. Init must run before a subclass's Prepare or Update, or the transforms are null.
 */
using UnityEngine;

public abstract class BaseAero
{
    protected Transform planeTrans;

    protected Transform cameraAeroTrans;

    protected Transform modelAeroTrans;

    protected Transform cameraParentTrans;

    protected Transform cameraTrans;

    protected FlyController controller;

    protected AeroController aeroController;

    /// <summary>
    /// Set once a maneuver has reset the flight state, so that reset is not repeated.
    /// </summary>
    protected bool stateRest;

    protected bool isSendEndMsg;

    public void Init(FlyController controller, AeroController aeroController)
    {
        this.controller = controller;
        this.planeTrans = controller.planeTrans;
        this.modelAeroTrans = controller.modelAeroTrans;
        this.cameraAeroTrans = controller.cameraAeroTrans;
        this.cameraParentTrans = controller.cameraParentTrans;
        this.aeroController = aeroController;
        this.cameraTrans = controller.cameraTrans;
    }

    public virtual void ResetEnd(bool normalEnd)
    {
    }

    /// <summary>
    /// Broadcasts "EndingAerobatic" through Messenger with the maneuver type and the time left.
    /// </summary>
    protected void SendMsgEndingForTrail(AerobaticType type, float endingLeftTime)
    {
        Messenger<AerobaticType, float>.Broadcast("EndingAerobatic", type, endingLeftTime);
    }
}

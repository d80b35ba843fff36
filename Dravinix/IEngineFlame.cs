/*
 * Abstract engine flame that takes speed status changes and whether it belongs to the player's
 * plane.
 */
using UnityEngine;

public abstract class IEngineFlame : MonoBehaviour
{

    public enum SpeedStatus : int
    {
        Normal,
        SpeedUp,
        SpeedDown,
        None,
    }

    public abstract void SetEmitterLocalVelocity(SpeedStatus newStatus);
    public abstract void SetPlaneOwner(bool isCurrenPlayerPlane);
}

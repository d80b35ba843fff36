using System;
using UnityEngine;

/// <summary>
/// An offer wall that pays the player for offers; an ad SDK implements it. Listeners hear when
/// offers become available or are used up.
/// </summary>
public abstract class PointWallAd : MonoBehaviour
{
    public Action OnAdAvailabilityChange;

    /// <summary>
    /// The user the offers are credited to.
    /// </summary>
    protected string UserId
    {
        get { return Identifys.UserId; }
    }

    public abstract void PlayAd();

    public abstract bool IsAdAvailable();

    public abstract void RequestAd();
}

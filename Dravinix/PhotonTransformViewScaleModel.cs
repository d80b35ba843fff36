/*
 * Scale sync settings: interpolation is off by default, the MoveTowards speed is 1, the Lerp speed
 * is 0 so Lerp keeps the current scale, and syncing is off.
 */
using System;
using UnityEngine;

[Serializable]
public class PhotonTransformViewScaleModel
{
    public enum InterpolateOptions
    {
        Disabled,

        MoveTowards,

        Lerp
    }

    public InterpolateOptions InterpolateOption;

    public float InterpolateMoveTowardsSpeed = 1;

    public float InterpolateLerpSpeed;

    public bool SynchronizeEnabled = false;
}

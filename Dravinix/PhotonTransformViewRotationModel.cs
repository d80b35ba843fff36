/*
 * Rotation sync settings: interpolation mode, RotateTowards by default, with speeds for
 * RotateTowards (180) and Lerp (5); syncing is off by default.
 */
using System;
using UnityEngine;

[Serializable]
public class PhotonTransformViewRotationModel
{
    public enum InterpolateOptions
    {
        Disabled,

        RotateTowards,

        Lerp
    }

    public InterpolateOptions InterpolateOption = InterpolateOptions.RotateTowards;

    public float InterpolateRotateTowardsSpeed = 180;

    public float InterpolateLerpSpeed = 5;

    public bool SynchronizeEnabled = false;
}

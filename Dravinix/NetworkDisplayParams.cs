/*
 * Unity asset, creatable from the Create menu, holding default ping thresholds, a flag duration
 * and an extrapolation count for other code to read.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NetworkDisplayParams.asset", menuName = "NetworkDisplayParams", order = 2100)]
public class NetworkDisplayParams : ScriptableObject {
    public float PlayAnimationBasePing = 300f;
    public float PlayAnimationDiffPing = 50f;
    public float MaxShowPing = 600f;
    public float WorsePing = 300f;
    public float WorstPing = 600f;
    public float PeakFlagDuration = 3f;
    public int ContinuousExtrapolationTimes = 3;
};

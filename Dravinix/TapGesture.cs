/*
 * Tracks a tap count plus internal down flags and last down and tap times; only Taps is public.
 */
using UnityEngine;
using System;

[Serializable]
public class TapGesture : DiscreteGesture
{
    int taps;

    internal bool Down = false;

    internal bool WasDown = false;

    internal float LastDownTime;

    internal float LastTapTime;

    public int Taps
    {
        get { return taps; }
        internal set { taps = value; }
    }
}

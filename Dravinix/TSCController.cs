/*
 * Team-score controller that only stores the red and blue scores from battlefield info keys 149
 * and 150.
 */
using Photon;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public class TSCController : BaseOnlineMissionController, ICampScore
{
    public int RedScore { get; private set; }
    public int BlueScore { get; private set; }

    public override void UpdateBattlefieldInfo(Dictionary<byte, int> info)
    {
        RedScore = info[149];
        BlueScore = info[150];
    }
}

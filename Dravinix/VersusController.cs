/*
 * Keeps the red and blue scores of a versus battle and implements ICampScore.
 * UpdateBattlefieldInfo is their only writer and copies them from the info entries under keys 149
 * and 150; a missing key throws from the dictionary indexer.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon;

public class VersusController : Photon.BaseOnlineMissionController, Photon.ICampScore
{
    private int _redScore;

    private int _blueScore;

    public int RedScore
    {
        get
        {
            return this._redScore;
        }

        private set
        {
            this._redScore = value;
        }
    }

    public int BlueScore
    {
        get
        {
            return this._blueScore;
        }

        private set
        {
            this._blueScore = value;
        }
    }

    public override void UpdateBattlefieldInfo(Dictionary<byte, int> info)
    {
        this.RedScore = info[149];
        this.BlueScore = info[150];
    }
}

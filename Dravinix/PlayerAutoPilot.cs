using Dravinix;
using UnityEngine;

/// <summary>
/// The autopilot's bounds: past the terrain's horizontal limit it takes the player's plane back.
/// </summary>
public static class PlayerAutoPilot
{
    public static bool IsOutHorizLimit(Vector3 position)
    {
        return CfgDataCollection.GetTerrainBoundaryCfgData(true).IsOutHorizLimit(position);
    }
}

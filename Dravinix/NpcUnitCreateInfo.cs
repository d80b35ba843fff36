/*
 * Holds the fields used to create a unit; camp defaults to Red and alias to an empty string.
 */
using UnityEngine;
using Dravinix;

public class NpcUnitCreateInfo
{
    public int aiID;
    public int hashCode;
    public int unitId;
    public Camp camp = Camp.Red;
    public Dravinix.UnitType unitType;
    public Vector3 position;
    public Quaternion rotation;
    public int unitFlag;
    public int bindScore;
    public string alias = string.Empty;
}

using UnityEngine;

/// <summary>
/// Placement record for one unit; planeAttrType defaults to NULL, grade to 1 and camp to Red when
/// not set.
/// </summary>
public class UnitPos
{
	public string unitCode;
	public SpecificType specificType;
	public bool isTarget;
	public Vector3 position;
	public Quaternion rotation;
	public NpcPlaneAttrType planeAttrType = NpcPlaneAttrType.NULL;
	public int grade = 1;
    public Camps camp = Camps.Red;
	public string typeName;
	public bool isDestroyAfterMovie;
	/// <summary>
	/// Per movie slot: this unit's place in the movie order (negative for none) and its movie type.
	/// </summary>
	public int[] movieOrders;
	public MovieType[] movieTypes;
}

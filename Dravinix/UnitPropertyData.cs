/*
 * ScriptableObject assets that hold HP and attack tuning values for AAGunData, SamData,
 * BuildingData and VipPlaneData. UnitPropertyData groups arrays of each type so that one asset can
 * hold every variant.
 */
using UnityEngine;

public class AAGunData : ScriptableObject
{
	public float HP;
	public float cannonDamage;
	public float attackDistance;
	public float interval;
	public float range;
	public Vector3 targetMoveVec;
}
public class BuildingData : ScriptableObject
{
	public float HP;
}
public class SamData : ScriptableObject
{
	public float HP;
	public float missileDamage;
	public float missileMaxRotateAngle;
	public float limitRotateAngle;
	public float attackDistance;
	public float attackInteval;
	public float beforeAttackTime;
}
public class UnitPropertyData : ScriptableObject
{
	public AAGunData[] AAGunDatas;
	public SamData[] SamDatas;
	public BuildingData[] BuildingDatas;
	public VipPlaneData[] VipPlaneDatas;
}
public class VipPlaneData : ScriptableObject
{
	public float HP;
	public float speed;
}

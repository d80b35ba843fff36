/*
 * Holds a missile's source and target transforms and a squared distance.
 */
using UnityEngine;

public class MissileInfo
{
	public float distanceSqrm;
	public Transform srcTF;
	public Transform destTF;
}

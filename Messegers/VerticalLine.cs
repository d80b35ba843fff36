/*
 * Holds one serializable float x that carries a Limit attribute with 0.
 */
using UnityEngine;

[System.Serializable]
public struct VerticalLine{
	[Limit(0)]
	public float x;
}

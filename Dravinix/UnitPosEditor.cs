/*
 * Copies this object's transform into unitPos every frame, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UnitPosEditor : MonoBehaviour {

	public UnitPos unitPos = new UnitPos();

	void Update () {
		unitPos.position = transform.position;
		unitPos.rotation = transform.rotation;
	}
}

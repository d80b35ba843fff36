/*
 * Turns the object about its vertical axis to face the current camera just before it renders.
 */
using UnityEngine;

public class BillboardTree : MonoBehaviour
{
	private void OnWillRenderObject()
	{
		if (MonoSingleton<CameraManager>.Inst.currentCamera != null)
		{
			Vector3 position = MonoSingleton<CameraManager>.Inst.currentCamera.transform.position;
			Vector3 vector = position - base.transform.position;
			// Keeping only the vertical difference aims LookAt at a point level with the tree, so
			// the tree only turns about Y.
			vector.x = (vector.z = 0f);
			base.transform.LookAt(position - vector);
		}
	}
}

/*
 * Draws the object's own X, Y and Z axes in the editor as red, green and blue rays of length
 * lenght, turning with the object; visible hides them.
 */
using UnityEngine;

public class AxisLocal : MonoBehaviour {
	public int lenght = 10;
	public bool visible = true;
	void OnDrawGizmos () {
		if (visible) {
			Gizmos.color = Color.red;
			// TransformDirection applies only the rotation, so the object's scale does not change
			// the ray length.
			Vector3 directionX = transform.TransformDirection (Vector3.right) * lenght;
			Gizmos.DrawRay (transform.position, directionX);

			Gizmos.color = Color.green;
			Vector3 directionY = transform.TransformDirection (Vector3.up) * lenght;
			Gizmos.DrawRay (transform.position, directionY);

			Gizmos.color = Color.blue;
			Vector3 directionZ = transform.TransformDirection (Vector3.forward) * lenght;
			Gizmos.DrawRay (transform.position, directionZ);
		}
	}
}

/*
 * Draws the world X, Y and Z axes at the object's position as red, green and blue rays of length
 * lenght, whatever the object's rotation; visible hides them.
 */
using UnityEngine;

public class AxisWorld : MonoBehaviour {
	public int lenght = 10;
	public bool visible = true;
	void OnDrawGizmos () {
		if (visible) {
			Gizmos.color = Color.red;
			Vector3 directionX = Vector3.right * lenght;
			Gizmos.DrawRay (transform.position, directionX);

			Gizmos.color = Color.green;
			Vector3 directionY = Vector3.up * lenght;
			Gizmos.DrawRay (transform.position, directionY);

			Gizmos.color = Color.blue;
			Vector3 directionZ = Vector3.forward * lenght;
			Gizmos.DrawRay (transform.position, directionZ);
		}
	}
}

/*
 * Moves the object forward along its own axis at speed units per second.
 */
using UnityEngine;

public class EditorPlaneMove : MonoBehaviour 
{
	public float speed = 200f;

	void Start()
	{

	}

	void Update()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
	}
}

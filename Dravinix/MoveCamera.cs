/*
 * Flies the object forward at 500 units per second. A and D turn it left and right, and W and S
 * pitch it, each at horSpeed degrees per second about its local axes.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour 
{
	public Transform jetMode;
	float horSpeed = 60;

	void Start()
	{

	}

	void Update()
	{
		// 相机移动
		transform.Translate(Vector3.forward * 500f * Time.deltaTime, Space.Self);

		// 相机旋转
		// x is horizontal
		if (Input.GetKey(KeyCode.A))
		{
			transform.Rotate(Vector3.up, -horSpeed * Time.deltaTime);
		}

		if (Input.GetKey(KeyCode.D))
		{
			transform.Rotate(Vector3.up, horSpeed * Time.deltaTime);
		}

		// y is vertical
		if (Input.GetKey(KeyCode.W))
		{
			transform.Rotate(Vector3.left, horSpeed * Time.deltaTime);
		}

		if (Input.GetKey(KeyCode.S))
		{
			transform.Rotate(Vector3.left, -horSpeed * Time.deltaTime);
		}
		
	}
}

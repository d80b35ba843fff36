using UnityEngine;

public class TempPlaneMove : MonoBehaviour 
{
	public float rotateSpeed = 40;

	void Start()
	{

	}

	void Update()
	{
		if (Input.GetKey(KeyCode.I))
		{
			// Pitch turns about the plane's own axis; yaw below turns about the world vertical, so
			// turning never adds roll.
			transform.Rotate(Vector3.left * rotateSpeed * Time.deltaTime, Space.Self);
		}

		if (Input.GetKey(KeyCode.K))
		{
			transform.Rotate(Vector3.right * rotateSpeed * Time.deltaTime, Space.Self);
		}

		if (Input.GetKey(KeyCode.J))
		{
			transform.Rotate(Vector3.down * rotateSpeed * Time.deltaTime, Space.World);
		}

		if (Input.GetKey(KeyCode.L))
		{
			transform.Rotate(Vector3.up * rotateSpeed * Time.deltaTime, Space.World);
		}
	}
}

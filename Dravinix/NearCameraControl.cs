using UnityEngine;

public class NearCameraControl : MonoBehaviour 
{
	public Camera farCamera;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		camera.enabled = farCamera.enabled;

		camera.fieldOfView = farCamera.fieldOfView;

		// Depth one above the far camera makes this camera render after it, on top.
		camera.depth = farCamera.depth + 1;
	}
}

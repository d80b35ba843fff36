using UnityEngine;

public class LookAtCamera : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Throws when no enabled camera is tagged MainCamera.
        transform.LookAt(Camera.main.GetComponent<Camera>().transform.position);
	}
}

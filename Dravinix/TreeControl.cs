using UnityEngine;

/// <summary>
/// Turns the object about the vertical axis only, so it always faces the current camera upright.
/// </summary>
public class TreeControl : MonoBehaviour {

	private Transform myTransform;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
    void Update()
    {
        var camTrans = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.transform;
        Vector3 v1 = camTrans.position - myTransform.position;
        // Dropping y keeps the tree from tilting when the camera is above it.
        v1.y = 0;
        myTransform.forward = v1.normalized;
        
    }
}

/*
 * Shows or hides an auto-targeting overlay. Start caches the AutoFly component, the child
 * transform at "cloneObj/AutoBulletTarget" and the HUD camera, then disables the component. After
 * that, LateUpdate runs only while isAutoAction(true) keeps it enabled. Passing false disables it
 * again and hides autoTargetRectTF's renderer if that transform has been set.
 */
using UnityEngine;

public class AutoFlyRect : MonoBehaviour {
	GameObject HUDCamera;
	Camera HUDCamera_camera;
	AutoFly autoFly;
	Transform thisTransform;
	Transform bulletTargetTF;
	Transform reticleTF;

	bool isAuto;

	Transform autoTargetRectTF;

	// Use this for initialization
	void Awake () {
		thisTransform = transform;
	}
	
	void Start () {
		autoFly = thisTransform.GetComponent <AutoFly>();
		bulletTargetTF = thisTransform.Find ("cloneObj/AutoBulletTarget");
		
		// GameObject.Find returns null when no active object has this name, so the camera lookup
		// on the next line would throw.
		HUDCamera = GameObject.Find("HUDCamera");
		HUDCamera_camera = HUDCamera.camera;

		enabled = false;
	}

	void OnDestroy () {
		
	}

	// Update is called once per frame
	void LateUpdate () {
		if (isAuto) {
			AutoTargetRect ();
		}
	}

	public void isAutoAction (bool isAutoPara) {
		isAuto = isAutoPara;

		if (isAuto) {
			enabled = true;
		} else {
			enabled = false;
			if (autoTargetRectTF != null) {
				autoTargetRectTF.renderer.enabled = false;
			}
		}
	}

	void AutoTargetRect () {
		targetRectUpdate ();
	}

	void autoTargetRectUpdate () {

	}


	void targetRectUpdate () {

	}

	Vector3 getBulletTargetPos (Vector3 targetPos,Vector3 targetForward) {
		float dis = Vector3.Distance(thisTransform.position,targetPos);
		float ratio = dis / 2000f;
		Vector3 bulletTargetPos = targetPos + targetForward.normalized * 200 * ratio;
		return bulletTargetPos;
	}
}

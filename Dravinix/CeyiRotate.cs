/*
 * Each frame while time runs at normal speed, eases this object's local X rotation toward an angle
 * taken from the flight controller's input acceleration.
 */
using UnityEngine;

public class CeyiRotate : MonoBehaviour {
	public bool isLeft = true;
	Transform myTransform;
	Vector3 angleVelocity = Vector3.zero;

	float roateX;

	FlyController flyController;
	void Start () {
		myTransform = transform;
		Transform root = myTransform.root;
		flyController = root.GetComponent<FlyController>();

	}
	
	void Update () {
		if (Time.timeScale == 1)
		{
			setCeiyiRotate();
		}
	}

	public void setCeiyiRotate()
	{
		Vector3 temp = flyController.inputSystem.inputAcceleration.currentAcceleration;
		float rolateAngle = 0;
		// A Y reading of 0.5 gives a -30 degree target; SmoothDampAngle reaches it over about half
		// a second, and non-left pieces use the mirrored angle.
		rolateAngle = -temp.y * 60;

		roateX = Mathf.SmoothDampAngle(roateX, rolateAngle, ref angleVelocity.x, 0.5f);
		if (isLeft) {
			myTransform.localRotation = Quaternion.Euler (roateX, 0, 0);
		} else {
			myTransform.localRotation = Quaternion.Euler (-roateX, 0, 0);
		}

	}
}

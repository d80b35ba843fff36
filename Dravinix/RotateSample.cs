using UnityEngine;

public class RotateSample : MonoBehaviour{

	// Use this for initialization
	void Start () {
		//rotate some amount based on local axis
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}

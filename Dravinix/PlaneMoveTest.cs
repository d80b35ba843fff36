using UnityEngine;


public class PlaneMoveTest : MonoBehaviour {


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Moves 60 units per second along local forward, whatever the frame rate.
        transform.Translate(Vector3.forward * 60f * Time.deltaTime );

	}
}

/*
 * Rotates the object each frame by spinAxis × speed × delta time. It takes RealTime.deltaTime when
 * ignoreTimeScale is set, otherwise Time.deltaTime.
 */
using UnityEngine;

public class SimpleSpin : MonoBehaviour {

    public Vector3 spinAxis;

    public float speed;
    public bool ignoreTimeScale = true;

    private Transform myTrans;

    void Awake()
    {
        myTrans = transform;
    }

	// Update is called once per frame
	void Update () {
        float deltaTime = ignoreTimeScale? RealTime.deltaTime : Time.deltaTime;

        myTrans.Rotate(spinAxis * speed * deltaTime);
	}
}

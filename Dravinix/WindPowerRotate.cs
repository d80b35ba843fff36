/*
 * Spins the object about its local z axis at half a turn per second.
 */
using UnityEngine;

public class WindPowerRotate : MonoBehaviour {

    Transform thisTransform;

    void Start()
    {
        thisTransform = transform;
        // Random starting angle, 0 to 360 degrees.
        thisTransform.Rotate(0, 0,  Random.value*360f );
    }

    // Update is called once per frame
    void Update()
    {
        thisTransform.Rotate(0, 0, 180 * Time.deltaTime);
    }
}

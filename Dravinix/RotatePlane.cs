/*
 * Spins the object about its local Y axis at 8 degrees per second, except during a camera
 * close-up. The static angles are shared by all instances: they are saved on disable and restored
 * plus 8 degrees on enable.
 */
using UnityEngine;

/// <summary>
/// 旋转面板
/// </summary>
public class RotatePlane : MonoBehaviour
{
    private Transform myTransform;
    private static Vector3 angles;
    private float rotateSpeed = 8f;

    private float addAngle = 8f;

    void Awake()
    {
        myTransform = transform;
    }

    void OnEnable()
    {
        myTransform.localEulerAngles = angles + new Vector3(0, 1, 0) * addAngle;
    }

    void OnDisable()
    {
        angles = myTransform.localEulerAngles;
    }

    // Update is called once per frame
    public void Update()
    {
        if (!MonoSingleton<CameraCloseUp>.Inst.IsCloseUp)
        {
            myTransform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
        }
    }
}

/*
 * Makes the trail camera's enabled state copy the main camera's every frame.
 */
using UnityEngine;

public class TrailCameraMgr : MonoBehaviour
{
    public Camera MainCamera;
    public Camera TrailCamera;
    void Update()
    {
        if ((MainCamera != null) && (TrailCamera != null))
            TrailCamera.enabled = MainCamera.enabled;
    }
}

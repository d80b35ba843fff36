/*
 * Resets this object's local scale to one on wake, caching its transform.
 */
using EZData;
using Photon;
using UnityEngine;
using XLua;

public class HUDScaleControl : UnityEngine.MonoBehaviour
{
    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
        myTransform.localScale = Vector3.one;
    }
}

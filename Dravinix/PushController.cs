/*
 * On start, asks GetAvailablePushObject for a PushObject and checks the result for null.
 */
using UnityEngine;

public class PushController : MonoBehaviour {

    // Use this for initialization
    void Start () {
        var pushObject = GetAvailablePushObject();
        if(pushObject != null)
        {
        }
    }

    PushObject GetAvailablePushObject()
    {
        return null;
    }
}

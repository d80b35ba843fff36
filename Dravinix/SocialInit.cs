/*
 * Starts a silent Play Games sign-in when this object wakes.
 */
using UnityEngine;

public class SocialInit : MonoBehaviour {
    
    void Awake()
    {
        Prime31.PlayGameServices.attemptSilentAuthentication();
    }
}

/*
 * Copies master's world rotation onto client every frame, and does nothing while either one is
 * unassigned.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SyncRatation : MonoBehaviour
{
    #region property
    public Transform master;
    public Transform client;
    #endregion


    #region method        

    void Update()
    {
        if (client != null && master != null)
        {
            client.rotation = master.rotation;
        }
    }
    #endregion

}

/*
 * Awake destroys the objects assigned to GameCircleManager and AmazonIAPManager and keeps the
 * other plugin references as assigned.
 */
using UnityEngine;

public class PluginManager : MonoBehaviour
{
    public GameObject TapjoyPlugin;
    public GameObject AdColony;
    public GameObject GameCircleManager;
    public GameObject AmazonIAPManager;
    public GameObject Chartboost;

    void Awake()
    {
        Destroy(GameCircleManager);
        Destroy(AmazonIAPManager);
    }
}

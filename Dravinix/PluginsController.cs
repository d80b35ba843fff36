/*
 * Keeps the plugin root across scenes and destroys the iOS plugin object.
 */
using UnityEngine;

public class PluginsController : MonoBehaviour
{
    public GameObject iOS;
    public GameObject Android;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Destroy(iOS);
    }
}

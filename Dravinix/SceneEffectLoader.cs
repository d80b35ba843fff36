using LeanCloud;
using LeanCloud.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// At start, loads the cloud prefab named after the active scene and spawns it with no parent. In
/// the editor, the object is renamed to its class name.
/// </summary>
public class SceneEffectLoader : MonoBehaviour
{
    private void Start()
    {
        GameObject cloudPrefab = Loader.PrefabLoader ("scene/cloud", "CloudSystem_" + SceneManager.GetActiveScene ().name);
        GameObject.Instantiate<GameObject> (cloudPrefab, null, true);
        return;
    }

    private void OnValidate()
    {
        gameObject.name = GetType().Name;
    }
}

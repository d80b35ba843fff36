/*
 * On start, sets the UI parent, shows the base page, and unloads the Level3 scene if it is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class JCPD : MonoBehaviour
{
	public Transform UIParent;

	private void Start()
	{
		// Assigned before ShowBasePage so the page shown next can use this parent.
		PageMgr.UIParent = UIParent;
		PageMgr.ShowBasePage("PlaneClusterPage", null, null, null);
		Scene sceneByName = SceneManager.GetSceneByName("Level3");
		if (sceneByName.isLoaded)
		{
			Debug.Log("UnloadScene Level3");
			SceneManager.UnloadSceneAsync(sceneByName);
		}
	}
}

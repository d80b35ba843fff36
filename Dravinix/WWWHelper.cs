/*
 * Sends a form POST and reports the result to a target object. Constructing WWWHelper creates a
 * persistent GameObject with a WWWExtension. That component's Start coroutine optionally shows a
 * top mask and posts postData, then sends OnWWWError or OnWWWSuccess to the target before
 * destroying itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using MyDebug;
using Debug = MyDebug.Debug;
public class WWWHelper {

	public WWWHelper(string url, string postData, GameObject gameObject, bool withMask)
	{
		// The start-time suffix tells request objects apart by name.
		GameObject wwwObject = new GameObject ("WWWObject" + Time.realtimeSinceStartup);
		// Keeps the request alive across scene loads.
		Object.DontDestroyOnLoad (wwwObject);
		WWWExtension wwwExtension = wwwObject.AddComponent<WWWExtension> ();
		// These are set right after AddComponent, before Unity calls Start, so the coroutine sees
		// them.
		wwwExtension.url = url;
		wwwExtension.postData = postData;
		wwwExtension.target = gameObject;
		wwwExtension.withMask = withMask;
	}

}

public class WWWExtension : MonoBehaviour
{
	public string url { private get; set; }
	public string postData { private get; set; }
	public GameObject target { private get; set; }
	public bool withMask { private get; set; }

	IEnumerator Start ()
	{
		if (withMask) {
			PageController.inst.BringInTopMask (true, true);
		}
		float startTime = Time.realtimeSinceStartup;
		WWWForm form = new WWWForm();
		form.AddField("postData", postData);
		WWW www = new WWW (url, form);
		yield return www;
		// The mask is cleared once the response arrives, whether it succeeded or failed.
		if (withMask) {
			PageController.inst.ClickTopMask ();
		}
		Debug.Log ("WWW Use Time : " + (Time.realtimeSinceStartup - startTime));
		// Skips the callback if the target was never given or has been destroyed;
		// DontRequireReceiver avoids an error when no handler exists.
		if (target != null) {
			if (www.error != null) {
				target.SendMessage ("OnWWWError", www.error, SendMessageOptions.DontRequireReceiver);
			} else {
				target.SendMessage ("OnWWWSuccess", www.text, SendMessageOptions.DontRequireReceiver);
			}
		}
		www.Dispose ();
		GameObject.Destroy (this.gameObject);
	}
}

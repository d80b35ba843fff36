using UnityEngine;

public class SampleInfo : MonoBehaviour
{
	/// <summary>
	/// Redrawn every GUI event; the button opens the iTween site in the system browser, and the
	/// existing note says not to use this in real projects.
	/// </summary>
	void OnGUI()
	{
		GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		GUILayout.BeginHorizontal();
		GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
		//quick easy way to open a url
		//DO NOT USE FOR REAL PROJECTS AS IT CAN EFFECT PERFORMANCE ON SOME PLATFORMS
		if(GUILayout.Button("http://itween.pixelplacement.com")) Application.OpenURL("http://itween.pixelplacement.com");
		GUILayout.EndHorizontal();
	}
}

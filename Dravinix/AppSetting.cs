/*
 * Keeps the screen awake and the app running in background, and sets the frame rate, which a
 * client also forwards to the server by RPC.
 */
using UnityEngine;

public class AppSetting : MonoBehaviour {

	public int frame = 60;
	void Awake()
	{
		Screen.sleepTimeout = -1;
		Application.runInBackground = true;
        SetTargetFrame(frame);
	}

    [RPC]
    public void SetTargetFrame(int frame)
    {
        Application.targetFrameRate = frame;
        if (Network.isClient)
        {
            this.networkView.RPC("SetTargetFrame", RPCMode.Server, frame);
        }
    }
}

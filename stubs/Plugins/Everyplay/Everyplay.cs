// Stand-in for the Everyplay gameplay-recording SDK: there is no screen to record here, so recording never starts.
using UnityEngine;

public static class Everyplay
{
    public static void Initialize() { }

    public static bool IsRecording()
    {
        return false;
    }

    public static void StartRecording()
    {
        Debug.Log("Everyplay: recording is not available");
    }

    public static void StopRecording() { }
}

// The scene object that receives Everyplay's native callbacks.
public class EveryplayManager : MonoBehaviour { }

using UnityEngine;

/// <summary>
/// The fog of a battle scene: FogParam gives where it starts and ends. Low quality turns fog off
/// for every scene.
/// </summary>
public class GlobalFogControl : MonoBehaviour
{
    public FogParam FogParam;

    public void UpdateForParam()
    {
        RenderSettings.fogStartDistance = FogParam.FogStartDistance;
        RenderSettings.fogEndDistance = FogParam.FogEndDistance;
    }

    public static void EnableFog()
    {
        RenderSettings.fog = true;
    }

    public static void DisableFog()
    {
        RenderSettings.fog = false;
    }
}

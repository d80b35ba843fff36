/*
 * Holds debug values for on-screen display: DebugGUI records a missile target distance, and
 * GUIDebugHelper keeps the latest logged text and draws it in black at rect on every GUI pass.
 */
using UnityEngine;

// 用于GUI打log
public class DebugGUI : MonoBehaviour
{
    private static float missileTargetDis = 0;

    public static void ShowMissileTargetDis(float dis)
    {
        missileTargetDis = dis;
    }
}
//用于管理GUI调试界面
public class GUIDebugHelper : MonoSingleton<GUIDebugHelper>
{
    private string log = string.Empty;

    public Rect rect = new Rect(200, 100, 1000, 100);


    public void Log(object obj)
    {
        // Each call overwrites the previous text rather than appending, so only the newest value
        // shows.
        log = obj.ToString();
    }

    public void LogWarning()
    {

    }

    public void LogError()
    {

    }


    void OnGUI()
    {
        GUI.color = Color.black;
        GUI.Label(rect, log);
    }

    public override void Release()
    {

    }
}

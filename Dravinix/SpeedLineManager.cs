/*
 * Starts and stops a set of SpeedLine objects using shared settings loaded in Awake. The component
 * disables itself when the config turns the effect off, and BeginSpeedLine then does nothing.
 * Starting activates the lines one by one through a coroutine. Stopping on demand, on disable or
 * on a GameOver message clears the flags, so each line deactivates itself after its current pass.
 */
using UnityEngine;
using System.Collections;
using Dravinix;

public class SpeedLineManager : MonoBehaviour
{
    /// <summary>
    /// UI\u4E2D\u4F7F\u7528\u7684\u5904\u7406\u52A0\u901F\u6548\u679C\u7684\u753B\u9762
    /// </summary>
    public SpeedLine[] Lines;
    private SpeedLineParams _speedLineParams;
    public bool IsActive;
    // Use this for initialization
    void Awake()
    {
        _speedLineParams = Loader.ScriptableConfigLoader<SpeedLineParams>("SpeedLineParams");
        enabled = _speedLineParams.Enabled;
    }

    /// <summary>
    /// \u5728\u663E\u793A\u65F6\u76D1\u542C\u6E38\u620F\u7ED3\u675F
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener("GameOver", new Messegers.Callback(OnGameOver));
    }

    /// <summary>
    /// \u5728\u4E0D\u663E\u793A\u662F\u4E0D\u5C55\u793A\u901F\u5EA6\u7EBF + \u52A0\u901F\u6548\u679C
    /// </summary>
    void OnDisable()
    {
        Messenger.RemoveListener("GameOver", new Messegers.Callback(OnGameOver));
        StopSpeedLine();
    }

    /// <summary>
    /// \u5F00\u59CB\u542F\u7528\u542F\u7528
    /// </summary>
    public void BeginSpeedLine()
    {
        if (enabled)
        {
            // Each call starts another coroutine; any coroutine already running is not stopped
            // here.
            StartCoroutine(Begin());
        }
    }

    public void StopSpeedLine()
    {
        // Halts any staggered start in progress, so no further lines are activated after the stop.
        StopAllCoroutines();
        IsActive = false;
        foreach (SpeedLine line in Lines)
        {
            line.IsActive = false;
        }
    }

    IEnumerator Begin()
    {
        IsActive = true;
        foreach (SpeedLine line in Lines)
        {
            line.gameObject.SetActive(true);
            line.UpdateParam(_speedLineParams);
            line.IsActive = true;
            line.BeginMove();
            // The delay between lines is (MoveTime / line count) * Num; e.g. 1 s, 10 lines and Num
            // 2 give 0.2 s.
            yield return new WaitForSeconds(_speedLineParams.MoveTime / Lines.Length * _speedLineParams.Num);
        }
    }

    [ContextMenu("重置参数")]
    private void ResetParam()
    {
        // Editor menu action that reapplies the loaded params, which also rerolls each line's
        // alpha ratio.
        if (IsActive)
        {
            foreach (SpeedLine line in Lines)
            {
                line.UpdateParam(_speedLineParams);
            }
        }
    }

    private void OnGameOver()
    {
        StopSpeedLine();
    }
}

/*
 * Pauses by setting timeScale to a tiny non-zero value rather than zero. "ManualPauseGame" is
 * broadcast only when the scale actually changes. IsPaused counts any scale below 0.0001 in
 * magnitude as paused, which includes PAUSE_SCALE.
 */
using UnityEngine;

public static class TimeEx
{
    const float PAUSE_SCALE = 0.00001f;
    const float RESUME_SCALE = 1.0f;
    public static void PauseTime()
    {
        if (Time.timeScale != PAUSE_SCALE)
        {
            Messenger<bool>.Broadcast("ManualPauseGame", true);
        }

        Time.timeScale = PAUSE_SCALE;
    }

    public static void ResumeTime()
    {
        if (Time.timeScale != RESUME_SCALE)
        {
            Messenger<bool>.Broadcast("ManualPauseGame", false);
        }

        Time.timeScale = RESUME_SCALE;
    }

    public static bool IsPaused
    {
        get { return Mathf.Abs(Time.timeScale) < 0.0001f; }
    }
}

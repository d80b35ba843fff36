/*
 * Pauses and resumes the game by setting Time.timeScale to a tiny value or to 1. The
 * "ManualPauseGame" message is broadcast only when the scale is not already at that value, so
 * repeated calls announce once.
 */
using UnityEngine;

namespace Dravinix
{
    public static class TimeEx
    {
        private const float PAUSE_SCALE = 0.00001f;
        private const float RESUME_SCALE = 1f;

        public static void PauseTime()
        {
            if (!Mathf.Approximately(Time.timeScale, PAUSE_SCALE))
            {
                Messenger<bool>.Broadcast("ManualPauseGame", true, MessengerMode.DONT_REQUIRE_LISTENER);
            }
            Time.timeScale = PAUSE_SCALE;
        }

        public static void ResumeTime()
        {
            if (!Mathf.Approximately(Time.timeScale, RESUME_SCALE))
            {
                Messenger<bool>.Broadcast("ManualPauseGame", false, MessengerMode.DONT_REQUIRE_LISTENER);
            }
            Time.timeScale = RESUME_SCALE;
        }

        public static bool IsPaused
        {
            get
            {
                // The 0.0001 threshold lies above PAUSE_SCALE, so IsPaused reads true after
                // PauseTime.
                return Mathf.Abs(Time.timeScale) < 0.0001f;
            }
        }
    }
}

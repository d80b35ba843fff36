/*
 * Anchors a start DateTime to the Unity realtime reading taken when it was set. Now adds the
 * realtime elapsed since then, so later changes to the device clock do not affect it. Assigning
 * GameStartTime resets the anchor, Today and todayLeftSeconds; Awake does this once with the local
 * clock. An unparsable string falls back to DateTime.Now.
 */
using UnityEngine;
using System;

public class Timer : MonoSingleton<Timer>
{
    const int daySeconds = 24 * 3600;


    int todayLeftSeconds;

    DateTime gameStartTime;

    string today;

    DateTime date;

    bool startCountTime;

    float realtimeSinceStartup;
    
    public string Today {
        get
        {
            return today;
        }
        private set
        {
            today = value;
        }
    }

    public DateTime Now
    {
        get
        {
            return gameStartTime.AddSeconds(Time.realtimeSinceStartup - realtimeSinceStartup);
        }
    }

    public string GameStartTime
    {
        set
        {
            if (!DateTime.TryParse(value, out gameStartTime))
            {
                gameStartTime = DateTime.Now;
            }
            date = gameStartTime.Date;
            Today = date.ToString("yyyy-MM-dd");
            // Seconds remaining until midnight of the start date: a start at 18:00:00 gives 86400
            // - 64800 = 21600.
            todayLeftSeconds = (int)(daySeconds - gameStartTime.TimeOfDay.TotalSeconds);

            realtimeSinceStartup = Time.realtimeSinceStartup;
            startCountTime = true;
        }
    }

    void Awake()
    {
        GameStartTime = DateTime.Now.ToString();
    }

    public override void Release()
    {
    }
}

/*
 * Detects a change of calendar day while a Han singleton exists and asks the server for a fresh
 * user profile when the day changes. Each "UserProfileUpdated" message records the current trusted
 * time and schedules the next check shortly after the coming midnight. Update runs the check once
 * that time has passed and then repeats it every 3 seconds until the day changes. Checks do not
 * start until the first profile update arrives.
 */
using System;
using UnityEngine;

namespace Dravinix
{
    public class TimeWatcher : MonoBehaviour
    {
        private float nextCheckDayUpdateTime;
        private bool inited;
        private DateTime recordDayInHangar;
        private float lastRequestUpdateUserProfileTime;

        private void Awake()
        {
            Messenger.AddListener("UserProfileUpdated", new Messegers.Callback(OnUserProfileUpdate));
        }

        private void Start()
        {
        }

        private void OnDestroy()
        {
            Messenger.RemoveListener("UserProfileUpdated", new Messegers.Callback(OnUserProfileUpdate));
        }

        private void Update()
        {
            if (inited && (MonoSingleton<Han>.Exist() && (Time.time > nextCheckDayUpdateTime)))
            {
                nextCheckDayUpdateTime = Time.time + 3f;
                CheckDayUpdateInHangar();
            }
        }

        private void CheckDayUpdateInHangar()
        {
            DateTime clientTrustyNowTime = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime;
            if (!TimeManager.IsSameDay(clientTrustyNowTime, recordDayInHangar))
            {
                TriggerDaySwitch();
            }
        }

        private void TriggerDaySwitch()
        {
            recordDayInHangar = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime;
            // Limits requests to one per 5 seconds, because each Update tick can reach this call
            // while the reply is still pending.
            if ((Time.time - lastRequestUpdateUserProfileTime) > 5f)
            {
                lastRequestUpdateUserProfileTime = Time.time;
                Client.Request("UpdateUserProfile", new object[0]);
            }
        }

        private void OnUserProfileUpdate()
        {
            if (!inited)
            {
                inited = true;
            }
            recordDayInHangar = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime;
            // Counts the seconds left until midnight: 0x15180 is 86400, the number of seconds in a
            // day. Example: at 23:00:00, 86400 - 82800 = 3600, so the next check runs 3602 seconds
            // later, with 2 seconds of margin.
            int num = 0x15180 - (((recordDayInHangar.Hour * 60) * 60) + (recordDayInHangar.Minute * 60) + recordDayInHangar.Second);
            nextCheckDayUpdateTime = Time.time + num + 2f;
        }
    }
}

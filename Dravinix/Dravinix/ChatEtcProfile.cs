/*
 * Reads when the player last used world chat and how many free chats were used, and derives how
 * many free chats remain today. The used count applies only if the last chat fell on the same day
 * as the trusted client time; otherwise it reads as zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{

    public class ChatEtcProfile : JsonProfile
    {
        private double lastChatTimestamp;
        private int freeChatCountToday;

        protected override void Load(string jsonContent)
        {
            try
            {
                var jsonDict = Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (jsonDict != null)
                {
                    // Key t holds seconds since UNIX_START and fn holds free chats used; both
                    // default to 0 when missing.
                    lastChatTimestamp = DataUtil.TryGetDouble(jsonDict, "t", 0);
                    freeChatCountToday = DataUtil.TryGetInt(jsonDict, "fn", 0);
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e.StackTrace);
            }
        }

        private int FreeChatCountToday
        {
            get
            {
                return InNewDay ? 0 : freeChatCountToday;
            }
        }

        public int TodayLeftFreeChatCount
        {
            get
            {
                // For example, WorldChatFreeCount 5 with 3 used today gives 2, and 7 used is
                // clamped to 0.
                return Mathf.Max(0, CfgDataCollection.GetMiscCfgData().WorldChatFreeCount - FreeChatCountToday);
            }
        }
    
        private bool InNewDay
        {
            get
            {
                DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
                // Zone is added to the stored seconds before IsSameDay compares the result with
                // now.
                DateTime lastChatTime = TimeManager.UNIX_START.AddSeconds(lastChatTimestamp + Singleton<UserProfile>.Inst.Zone);
                if (TimeManager.IsSameDay(lastChatTime, nowTime))
                {
                    return false;
                }

                return true;
            }
        }
    }
}

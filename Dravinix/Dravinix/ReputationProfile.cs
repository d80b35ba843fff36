/*
 * Keeps a reputation score and a timestamp, read from and written back to JSON under the keys
 * "time" and "value". Added amounts are clamped to 0–100, and battle is allowed only at 60 or
 * more. RefreshReputationValue works out how many seconds remain until the score climbs back to
 * 60, at a configured amount per two-hour step counted from DeliverTime. When the full wait or the
 * first two-hour step has passed, it sends an UpdateReputation request to the server.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dravinix;

namespace Dravinix
{
    using System;
    using Common;
    using MiniJSON;
    using ObscuredTypes;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class ReputationProfile : JsonProfile
    {
        public ObscuredLong DeliverTime;
        public ObscuredInt ReputationValue;
        /// <summary>
        /// 0x1c20 is 7200 seconds, the length of one recovery step.
        /// </summary>
        public const int TwoHours = 0x1c20;
        /// <summary>
        /// Lazily cached recovery amount per step; 0 means not yet read, so a config value of 0 is
        /// read again on every call.
        /// </summary>
        private int _recoveryReputationValue;
        public const float BattleReputationValue = 60f;

        protected override void Load(string jsonContent)
        {
            Dictionary<string, object> dictionarys = Json.Deserialize(jsonContent) as Dictionary<string, object>;
            if (dictionarys != null)
            {
                this.DeliverTime = Convert.ToInt64(dictionarys["time"]);
                this.ReputationValue = Convert.ToInt32(dictionarys["value"]);
            }
        }

        public bool CanBattle() => 
            ((int) this.ReputationValue >= BattleReputationValue);

        public string RestoreProfile() => 
            Json.Serialize(new Dictionary<string, object> 
        {
            { 
                "time",
                this.DeliverTime
            },
            { 
                "value",
                this.ReputationValue
            }
        });

        public void AddReputationValue(int value)
        {
            this.ReputationValue += value;
            // Clamp after adding, so a large gain or penalty stays within 0–100.
            this.ReputationValue = Mathf.Clamp((int) this.ReputationValue, 0, 100);
        }

        public long RefreshReputationValue()
        {
            if (this._recoveryReputationValue == 0)
            {
                // Reads the recovery amount per two hours from the misc config, defaulting to 0.
                this._recoveryReputationValue = CfgDataCollection.GetMiscCfgData(true).Get<int>("RecoveryReputationPerTwoHours", 0);
            }
            if ((int) this.ReputationValue < 60f)
            {
                // Seconds left in the first two-hour step after DeliverTime; zero or negative once
                // that step has passed.
                double remaining = 7200.0 - (TimeManager.Inst.ServerTimestamp - (long) this.DeliverTime);
                // Whole steps needed to reach 60, times 7200. Example: value 40 with rate 10 gives
                // ceil(20/10)=2, so 14400 seconds.
                int num3 = Mathf.CeilToInt((float) ((60f - (int) this.ReputationValue) / ((float) this._recoveryReputationValue))) * 0x1c20;
                // Seconds from now until DeliverTime plus the full recovery time; this is negative
                // once that moment has passed.
                long num4 = ((long) this.DeliverTime + num3) - (int) TimeManager.Inst.ServerTimestamp;
                if ((num4 <= 0L) || (remaining <= 0.0))
                {
                    Client.RequestWithoutMask("UpdateReputation", new object[] { 0 });
                }
                // Returns the wait even when it is zero or negative, after the update request has
                // been sent.
                return num4;
            }
            // At 60 or more nothing is recovering, so the wait is 0.
            return 0L;
        }
    }
}

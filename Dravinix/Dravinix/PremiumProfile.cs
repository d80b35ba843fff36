/*
 * Tracks how much premium time is left for each premium type. It loads a JSON object whose keys
 * are premium ids and whose values are "remaining@start" strings. Load fills two dictionaries
 * keyed by the type that config maps each id to. GetTimeLeft subtracts the server time elapsed
 * since the stored start from the stored remaining time. IsActive, IsAnyActive and
 * GetAllActivePremium all build on GetTimeLeft, and TakeSnapshoot serializes the active config ids
 * into the PremiumSnapshot that Snapshot creates lazily.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;

namespace Dravinix
{
    public class PremiumProfile : JsonProfile
    {
        /// <summary>
        /// Remaining time per type as loaded, in the same units as the server timestamp. It is
        /// never decremented in memory; GetTimeLeft derives the live value from it.
        /// </summary>
        private Dictionary<PremiumType, double> timeLeft = new Dictionary<PremiumType, double>(new PremiumTypeComparer());
        /// <summary>
        /// Server timestamp from which the stored remaining time counts down. It is 0 when the
        /// loaded value had no '@' part.
        /// </summary>
        private Dictionary<PremiumType, double> startedTime = new Dictionary<PremiumType, double>(new PremiumTypeComparer());
        private PremiumSnapshot snapshot;

        /// <summary>
        /// 便捷起见 直接提供属性 但是 调用的时候最好cache下值
        /// </summary>
        public PremiumSnapshot Snapshot
        {
            get
            {
                // The snapshot is built only on the first read. Later reads return the same object
                // without refreshing it, so TakeSnapshoot must be called to reflect a new Load.
                if (snapshot == null)
                {
                    TakeSnapshoot();
                }

                return snapshot;
            }
        }

        protected override void Load(string jsonContent)
        {
            try
            {
                // Both maps are cleared before parsing, so a failure part way through keeps only
                // the entries read before it.
                this.startedTime.Clear();
                this.timeLeft.Clear();

                Dictionary<string,object> dic = Json.Deserialize(jsonContent) as Dictionary<string,object> ;
                if (dic != null)
                {
                    foreach (var kvp in dic)
                    {
                        // A non-numeric key makes int.Parse throw, which abandons the rest of the
                        // load through the catch below.
                        int premiumID = int.Parse(kvp.Key);
                        string[] vs = kvp.Value.ToString().Split('@');

                        // If two ids map to the same type, the later one read overwrites the
                        // earlier one.
                        PremiumType pType = (CfgDataCollection.GetPremiumCfgData(true).GetPremiumType(premiumID));
                        this.timeLeft[pType] = double.Parse(vs[0], CultureInfo.InvariantCulture);

                        // For example, "3600@1000" gives remaining 3600 and start 1000, while
                        // "3600" gives remaining 3600 and start 0.
                        if (vs.Length == 2)
                        {
                            this.startedTime[pType] = double.Parse(vs[1], CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            this.startedTime[pType] = 0;
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                   Debugger.LogError("数据载入错误," + ex.StackTrace);
                   Debugger.LogError(GetType() + " => " + jsonContent);
            }
        }


        public float GetTimeLeft(PremiumType pType)
        {
            double tmp = 0;
            if (timeLeft.ContainsKey(pType))
            {
                tmp = timeLeft[pType];
            }
            if (tmp > 0)
            {
                double tmp2 = 0;
                if (startedTime.ContainsKey(pType))
                {
                    tmp2 = startedTime[pType];
                }
                // For example, remaining 3600, start 1000 and ServerTimestamp 1500 give 3600 -
                // (1500 - 1000) = 3100. A stored value of 0 or less skips the subtraction and
                // returns 0.
                tmp -= TimeManager.Inst.ServerTimestamp - tmp2;
            }

            if (tmp < 0)
            {
                tmp = 0;
            }
            return (float)(tmp);
        }

        public float GetTimeLeft(int premiumID)
        {
            PremiumType pType = (CfgDataCollection.GetPremiumCfgData(true).GetPremiumType(premiumID));
            return GetTimeLeft(pType);
        }

        public bool IsActive(PremiumType pType)
        {
            return GetTimeLeft(pType) > 0;
        }

        public void TakeSnapshoot()
        {
            if (snapshot == null)
            {
               snapshot = new PremiumSnapshot();
            }

            snapshot.FromJson(Json.Serialize(GetAllActivePremium()));
        }

        public bool IsAnyActive()
        {
            bool ret = false;
            // Load gives every type an entry in both maps, so walking the startedTime keys covers
            // every loaded type.
            foreach (var kvp in startedTime)
            {
                ret = IsActive(kvp.Key);
                if (ret)
                    break;
            }
            return ret;
        }

        public List<int> GetAllActivePremium ()
        {
            List<int> ret = new List<int>();
            // Ids come back in PremiumList order. Several ids that share one type all count as
            // active together.
            List<Premium> premiumCfgs = CfgDataCollection.GetPremiumCfgData(true).PremiumList;
            foreach (Premium cfg in premiumCfgs)
            {
                if (IsActive(cfg.Type))
                {
                    ret.Add(cfg.Id);
                }
            }

            return ret;
        }
    }
}

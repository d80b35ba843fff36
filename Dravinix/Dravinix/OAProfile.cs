/*
 * Parses one JSON object of activity settings and hands each named section to its own profile held
 * by ProfileMgr. Load deserializes the text with MiniJSON and expects an object at the top level.
 * It then passes each section to that profile's LoadProfile in the fixed order written, so this
 * class keeps no state of its own.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// 活动相关配置
    /// </summary>
    public class OAProfile : JsonProfile, IOAProfile
    {
        public OAProfile() { }

        protected override void Load(string jsonContent)
        {
            // An exception from the parser or from any LoadProfile call ends the whole pass, so
            // sections after the one that threw are not loaded this time.
            try
            {
                // A top-level JSON array or scalar makes the cast yield null, and then no section
                // profile is loaded at all.
                var data = MiniJSON.Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (data != null)
                {
                    // Bulletin is the only section read as a list; every other key is read as a
                    // dictionary. Each section profile receives whatever the TryGet helper returns
                    // when its key is missing.
                    ProfileMgr.BulletinProfile.LoadProfile(DataUtil.TryGetList(data, "Bulletin"));
                    ProfileMgr.DailyPeriodRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "DailyPeriod"));
                    ProfileMgr.DailyShareProfile.LoadProfile(DataUtil.TryGetDictionary(data, "DailyShare"));
                    ProfileMgr.FestivalShareProfile.LoadProfile(DataUtil.TryGetDictionary(data, "FestivalShare"));
                    ProfileMgr.GiftCodeExchangeProfile.LoadProfile(DataUtil.TryGetDictionary(data, "GiftCode"));
                    ProfileMgr.FestivalExchangeProfile.LoadProfile(DataUtil.TryGetDictionary(data, "FesExc"));
                    ProfileMgr.FestivalLoginRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "FestivalLogin"));
                    ProfileMgr.DailyFestivalFightRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "DailyFFRwd"));
                    ProfileMgr.SumFestivalFightRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "SumFFRwd"));
                    ProfileMgr.BigFightRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "BigFightRwd"));
                    ProfileMgr.DailyConsumeRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "DailyConsume"));
                    ProfileMgr.SumConsumeRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "SumConsume"));
                    ProfileMgr.DailyRechargeRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "DailyRecharge"));
                    ProfileMgr.SumRechargeRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "SumRecharge"));
                    ProfileMgr.DailySignRwdProfile.LoadProfile(DataUtil.TryGetDictionary(data, "DailySign"));
                    ProfileMgr.GrowFundProfile.LoadProfile(DataUtil.TryGetDictionary(data, "GrowFund"));
                    ProfileMgr.TeamCarnivalProfile.LoadProfile(DataUtil.TryGetDictionary(data, "TeCa"));
                    ProfileMgr.MedalOfHonorProfile.LoadProfile(DataUtil.TryGetDictionary(data, "MoH"));
                }
            }
            catch (Exception)
            {

            }
        }
    }
}

/*
 * Builds the display data of one activity: its id, tag, a date-range string and a localized title
 * and theme. The data comes from whichever config period is active at TimeManager's trusted client
 * time. Init switches on the activity type and passes the config lookup's result to a GetBaseData
 * overload, which the compiler picks by the lookup's return type. Each of those overloads either
 * copies the period or calls Reset when the lookup returned null. DailyPeriod and DailyShare use a
 * fixed tag with the current week as their duration. RefreshStaleIfNeed repeats the lookups later
 * and reruns Init when the active period id differs from the stored id.
 */
using System;

#region Exported module code: ActivityInfo
namespace VelviVo
{
    using Dravinix;
    public class ActivityInfo
    {
        /// <summary>
        /// Set by the constructor. It selects the branch in both Init and RefreshStaleIfNeed.
        /// </summary>
        public ActivityType type;
        /// <summary>
        /// 0 after Reset, when no period was found. 1 for the weekly types and for
        /// GetBaseData(true). Otherwise it holds the id of the active config period.
        /// </summary>
        public int id;
        public string tag;
        /// <summary>
        /// Two dates joined by " ~ ", built by GetTime.
        /// </summary>
        public string duration;
        public string title;
        public string theme;
        /// <summary>
        /// Written only by RefreshStaleIfNeed, which stores the id it found there. Init and Reset
        /// leave this field unchanged.
        /// </summary>
        public int periodId;

        /// <summary>
        /// Init runs at once, so a new instance already reflects the period active at construction.
        /// </summary>
        public ActivityInfo(ActivityType atType)
        {
            type = atType;
            Init();
        }

        //根据活动类型获取需要的数据
        public void Init()
        {
            // Every case hands a config lookup's result to GetBaseData. A type with no case leaves
            // all fields as they were.
            var now = TimeManager.Inst.ClientTrustyNowTime;
            switch (type)
            {
                case ActivityType.BigFight:
                    GetBaseData(CfgDataCollection.GetBigFightRwdCfgData(true).GetActivePeriod(now));
                    break;
                case ActivityType.DailyCharge:
                    GetBaseData(CfgDataCollection.GetDailyRechargeRwdCfgData(true).GetActivePeriod(now));
                    break;
                case ActivityType.DailyConsume:
                    GetBaseData(CfgDataCollection.GetDailyConsumeRwdCfgData(true).GetActivePeriod(now));
                    break;
                case ActivityType.DailyFight:
                    GetBaseData(CfgDataCollection.GetDailyFestivalFightRwdCfgData(true).GetActivePeriod(now));
                    break;
                case ActivityType.DailyPeriod:
                    // The tag field is set before the call because the string overload reads title
                    // and theme from its parameter and never assigns the field.
                    tag = "DailyPeriod";
                    GetBaseData(tag);
                    break;
                case ActivityType.DailyShare:
                    tag = "DailyShare";
                    GetBaseData(tag);
                    break;
                case ActivityType.FestivalExchange:
                    GetBaseData(CfgDataCollection.GetFestivalExchangeCfgData(true).GetActivePeriod(now));
                    break;
                case ActivityType.FestivalLogin:
                    GetBaseData(CfgDataCollection.GetFestivalLoginRwdCfgData(true).GetActiveFestival(now));
                    break;
                case ActivityType.FestivalShare:
                    GetBaseData(CfgDataCollection.GetFestivalShareCfgData(true).GetActivePeriod(now));
                    break;
                case ActivityType.GiftCode:
                    GetBaseData(CfgDataCollection.GetGiftCodeExchangeCfgData(true).GetActivePeriod(now));
                    break;
                case ActivityType.SumCharge:
                    GetBaseData(CfgDataCollection.GetSumRechargeRwdCfgData(true).GetActivePeriod(now));
                    break;
                case ActivityType.SumConsume:
                    GetBaseData(CfgDataCollection.GetSumConsumeRwdCfgData(true).GetActivePeriod(now));
                    break;
                case ActivityType.SumFight:
                    GetBaseData(CfgDataCollection.GetSumFestivalFightRwdCfgData(true).GetActivePeriod(now));
                    break;
                default:
                    break;
            }
        }

        public bool RefreshStaleIfNeed()
        {
            bool refreshed = false;
            var now = TimeManager.Inst.ClientTrustyNowTime;
            // Starting from the stored id means that a type with no case below, such as
            // DailyPeriod or DailyShare, never triggers a refresh.
            var tmpId = id;
            BasicOACfgPeriod period = null;
            switch (this.type)
            {
                case ActivityType.BigFight:
                    period = CfgDataCollection.GetBigFightRwdCfgData(true).GetActivePeriod(now);
                    // A missing period maps to 0, the same id Reset leaves. An activity that is
                    // already empty therefore stays as it is. An activity whose period has ended
                    // has a non-zero stored id, so it is re-initialized, and Reset clears it.
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.DailyCharge:
                    period = CfgDataCollection.GetDailyRechargeRwdCfgData(true).GetActivePeriod(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.DailyConsume:
                    period = CfgDataCollection.GetDailyConsumeRwdCfgData(true).GetActivePeriod(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.DailyFight:
                    period = CfgDataCollection.GetDailyFestivalFightRwdCfgData(true).GetActivePeriod(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.FestivalExchange:
                    period = CfgDataCollection.GetFestivalExchangeCfgData(true).GetActivePeriod(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.FestivalLogin:
                    period = CfgDataCollection.GetFestivalLoginRwdCfgData(true).GetActiveFestival(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.FestivalShare:
                    period = CfgDataCollection.GetFestivalShareCfgData(true).GetActivePeriod(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.GiftCode:
                    period = CfgDataCollection.GetGiftCodeExchangeCfgData(true).GetActivePeriod(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.SumCharge:
                    period = CfgDataCollection.GetSumRechargeRwdCfgData(true).GetActivePeriod(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.SumConsume:
                    period = CfgDataCollection.GetSumConsumeRwdCfgData(true).GetActivePeriod(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                case ActivityType.SumFight:
                    period = CfgDataCollection.GetSumFestivalFightRwdCfgData(true).GetActivePeriod(now);
                    tmpId = period == null ? 0 : period.id;
                    break;
                default:
                    break;
            }

            // For example, with a stored id of 5 and the lookup now returning period 6, Init
            // reloads the fields, periodId becomes 6 and the method returns true. Equal ids return
            // false and change nothing.
            if(this.id != tmpId)
            {
                this.Init();
                this.periodId = tmpId;
                refreshed = true;
            }

            return refreshed;
        }

        /// <summary>
        /// Clears the display strings and sets id to 0. The type and periodId fields are kept.
        /// </summary>
        private void Reset()
        {
            id = 0;
            tag = string.Empty;
            duration =  string.Empty;
            title =  string.Empty;
            theme =  string.Empty;
        }

        /// <summary>
        /// 该活动的开启周期为一周，id默认置为1
        /// </summary>
        private void GetBaseData(string tag, bool isNewer = false)
        {
            // Uses a fixed id of 1 and the current week as the duration. The title and theme come
            // from the tag parameter, and the tag field is not written here.
            id = 1;
            duration = GetWeekTime();
            title = LocalizeUtils.GetActivityTitle(tag);
            theme = LocalizeUtils.GetActivityTheme(tag);
        }

        /// <summary>
        /// The nullable overloads share one pattern: they copy the id and tag, format the start and
        /// end times with GetTime and localize the title and theme from the copied tag. A null
        /// argument instead clears everything through Reset.
        /// </summary>
        private void GetBaseData(OARewardTaskPeriod period)
        {
            if (period != null)
            {
                id = period.id;
                tag = period.tag;
                duration = GetTime(period.startTime, period.endTime);
                title = LocalizeUtils.GetActivityTitle(tag);
                theme = LocalizeUtils.GetActivityTheme(tag);
            }
            else
            {
                Reset();
            }
        }

        private void GetBaseData(FestivalExchangePeriod fe)
        {
            if (fe != null)
            {
                id = fe.id;
                tag = fe.tag;
                duration = GetTime(fe.startTime, fe.endTime);
                title = LocalizeUtils.GetActivityTitle(tag);
                theme = LocalizeUtils.GetActivityTheme(tag);
            }
            else
            {
                Reset();
            }
        }

        private void GetBaseData(FestivalLoginCfgItem fl)
        {
            if (fl != null)
            {
                id = fl.id;
                tag = fl.tag;
                duration = GetTime(fl.startTime, fl.endTime);
                title = LocalizeUtils.GetActivityTitle(tag);
                theme = LocalizeUtils.GetActivityTheme(tag);
            }
            else
            {
                Reset();
            }
        }

        private void GetBaseData(RewardSharePeriod period)
        {
            if (period != null)
            {
                id = period.id;
                tag = period.tag;
                duration = GetTime(period.startTime, period.endTime);
                title = LocalizeUtils.GetActivityTitle(tag);
                theme = LocalizeUtils.GetActivityTheme(tag);
            }
            else
            {
                Reset();
            }
        }

        //兑换码
        private void GetBaseData(GiftCodeExchangePeriod period)
        {
            // Title and theme come from the fixed "GiftCode" key, while the tag field still takes
            // the period's own tag.
            if (period != null)
            {
                id = period.id;
                tag = period.tag;
                duration = GetTime(period.startTime, period.endTime);
                title = LocalizeUtils.GetActivityTitle("GiftCode");
                theme = LocalizeUtils.GetActivityTheme("GiftCode");
            }
            else
            {
                Reset();
            }
        }

        /// <summary>
        /// Reuses whatever tag is already stored. When hasGratia is false, only id becomes 0 and
        /// the other fields keep their old values.
        /// </summary>
        private void GetBaseData(bool hasGratia)
        {
            if (hasGratia)
            {
                id = 1;
                title = LocalizeUtils.GetActivityTitle(tag);
                theme = LocalizeUtils.GetActivityTheme(tag);
            }
            else
            {
                id = 0;
            }
        }

        public static string GetTime(DateTime start, DateTime end)
        {
            // Only the date part of each end is kept, in year-month-day form, with start placed
            // before end.
            string s = start.ToString("yyyy-MM-dd");
            string e = end.ToString("yyyy-MM-dd");
            return string.Format("{0} ~ {1}", s, e);
        }

        private string GetWeekTime()
        {
            var now = TimeManager.Inst.ClientTrustyNowTime;
            // The range runs from TimeManager's first day of the week containing now to that
            // week's Sunday date. The time is read again here, so the week matches the moment this
            // method runs.
            DateTime firstDay = TimeManager.GetWeekFirstDay(now);
            DateTime lastDay = TimeManager.GetSundayDate(now);
            return GetTime(firstDay, lastDay);
        }
    }
}
#endregion

/*
 * Describes a timed festival gift whose window starts at startTime and lasts duration hours, and
 * reports whether it is active now and when it ends.
 */
using System;

namespace Dravinix
{
    public class FestivalGift
    {
        public int id;
        public string tag;
        public DateTime startTime;
        public double duration;
        public string IAPPrimaryKey;

        /// <summary>
        /// True only while startTime &lt;= DateTime.Now &lt; startTime + duration hours; for
        /// example, a start of 10:00 with duration 2 is active from 10:00 up to, but not including,
        /// 12:00.
        /// </summary>
        public bool Effective
        {
            get
            {
                DateTime endTime = this.startTime.AddHours(this.duration);
                bool result;
                if (endTime.CompareTo(DateTime.Now) <= 0)
                {
                    result = false;
                }
                else
                {
                    result = (this.startTime.CompareTo(DateTime.Now) <= 0);
                }
                return result;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return this.startTime.AddHours(this.duration);
            }
        }
    }
}

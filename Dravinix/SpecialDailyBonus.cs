/*
 * Describes one scheduled special daily bonus with an id, a tag, a Unix-time window and its reward
 * items, and checks whether a timestamp falls inside that window.
 */
using System.Collections.Generic;

public class SpecialDailyBonus
{
    public string id;
    public string tag;
    public double startTime;
    public double endTime;
    public List<BonusItem> bonusList = new List<BonusItem>();

    /// <summary>
    /// The window is half-open: with start 100 and end 200, a time of 100 is inside and a time of
    /// 200 is not.
    /// </summary>
    public bool IsInSpecialDate(double nowUnixTimeStamp)
    {
        if (nowUnixTimeStamp >= startTime && nowUnixTimeStamp < endTime)
        {
            return true;
        }
        return false;
    }

    public override string ToString()
    {
        return string.Format("[SpecialDailyBonus: id={0}, tag={1}, startTime={2}, endTime={3}, bonusList={4}]", id, tag, startTime, endTime, MiniJSON.Json.Serialize(bonusList));
    }
}

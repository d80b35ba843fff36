/*
 * Parses a JSON array of daily reward periods into a list. Each period has a start offset from
 * midnight and a length, both given in hours and stored in seconds. A query returns the period
 * that a given time of day falls in.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
    public class DailyPeriodRwdCfgData : IDailyPeriodRwdCfgData, ITextCfgData
    {
        List<DailyPeriodRwdCfgItem> allItems;

        public DailyPeriodRwdCfgData()
        {
			allItems = new List<DailyPeriodRwdCfgItem> ();
        }

        public string ConfigFileName
        {
            get { return "dailyPeriodRwd"; }
        }

        public void LoadConfig(string content)
        {
			allItems.Clear ();

			var dictList = Json.Deserialize (content) as List<object>;
			foreach (var dictObj in dictList) 
			{
				var dict = dictObj as Dictionary<string, object> ;
				DailyPeriodRwdCfgItem item = new DailyPeriodRwdCfgItem ();
				item.id = DataUtil.TryGetInt (dict, "id", 0);
				// Entries with a negative id are dropped; a missing id reads as 0 and is kept.
				if (item.id < 0)
					continue;
				item.tag = DataUtil.TryGetString (dict, "tag", string.Empty);
				// s and h are required hours turned into seconds: s of 8 and h of 2 give
				// startOffset 28800 and sustain 7200.
				item.startOffset = Convert.ToSingle (dict ["s"]) * 60 * 60;
				item.sustain = Convert.ToSingle (dict ["h"]) * 60 * 60;
				item.reward = DataUtil.TryGetString (dict, "rwd", string.Empty);

				allItems.Add (item);
			}
        }

        public DailyPeriodRwdCfgItem GetActivePeriod(DateTime dateTime)
        {
			for (int i = 0; i < allItems.Count; i++) 
			{
				var item = allItems [i];
				var offset = dateTime.Hour * 60 * 60 + dateTime.Minute * 60 + dateTime.Second;
				// Both bounds are exclusive, so 09:00:00 (32400) matches that period but exactly
				// 08:00:00 does not; the first matching item in list order wins.
				if (offset > item.startOffset && offset < item.startOffset + item.sustain)
					return item;
			}
			return null;
        }

        public DailyPeriodRwdCfgItem GetPeriod(int id)
        {
            foreach (DailyPeriodRwdCfgItem item in allItems)
            {
                if (item.id == id)
                {
                    return item;
                }
            }

            return null;
        }
        public List<DailyPeriodRwdCfgItem> GetAllPeriod()
        {
            // Returns the stored list itself, so callers see later reloads and any change they
            // make to it.
            return allItems;
        }
    }
}

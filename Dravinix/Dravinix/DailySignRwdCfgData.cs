/*
 * Stores reward schemes from a JSON array of string arrays, one inner list per scheme. It returns
 * a whole scheme or a single reward by index, and clamps scheme indices into the loaded range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{ 
    public class DailySignRwdCfgData : IDailySignRwdCfgData, ITextCfgData
    {
        List<List<string>> rewardList;

        public DailySignRwdCfgData()
        {
			rewardList = new List<List<string>> ();
        }

        public string ConfigFileName
        {
            get { return "dailySignRwd"; }
        }

        public void LoadConfig(string content)
        {
			rewardList.Clear ();

			var list = Json.Deserialize (content) as List<object>;
			foreach (var subList in list)
			{
				var dict = subList as List<object>;
				var item = new List<string> ();
				// Every inner element is cast to string, so a non-string element throws.
				foreach (string str in dict)
				{
					item.Add (str);
				}
				rewardList.Add (item);
			}
        }

        public List<string> GetRewardsWithScheme(int schemeIdx)
        {
			if (rewardList.Count > 0) 
			{
				// Out-of-range schemes are clamped: with three schemes, 5 reads scheme 2 and -1
				// reads scheme 0. The stored list is returned, not a copy.
				schemeIdx = Mathf.Clamp (schemeIdx, 0, rewardList.Count - 1);
				return rewardList [schemeIdx];
			}
			return new List<string> ();
        }

        public string GetDailyReward(int schemeIdx, int rewardIdx)
        {
			if (rewardIdx < 0)
				return string.Empty;

			var cfgList = GetRewardsWithScheme (schemeIdx);
			if (cfgList == null)
				return string.Empty;
			// A reward index at or past the end of the scheme gives an empty string rather than an
			// error.
			if (rewardIdx < cfgList.Count)
				return cfgList [rewardIdx];
			return string.Empty;
        }

        public int VerifySchemeIdx(int schemeIdx)
        {
			return Mathf.Clamp (schemeIdx, 0, rewardList.Count - 1);
        }
    }
}

/*
 * Keeps a per-level experience table, read from a JSON object keyed by level number, and derives
 * levels, level-up costs and progress from it. LoadConfig fills dataDic and maxLevel. Every lookup
 * first clamps its level into 1..maxLevel, so LoadConfig must run before any query.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
	public class ExpCfgData : IExpCfgData, ITextCfgData
	{
		private Dictionary<int, ExpCfgItem> dataDic;
		/// <summary>
		/// Highest level key loaded, used as the upper bound for every clamp and for the GetLevel
		/// scan.
		/// </summary>
		private int maxLevel;

		public ExpCfgData()
		{
			this.dataDic = new Dictionary<int, ExpCfgItem>();
		}

		public int MaxLevel
		{
			get { return this.maxLevel; }
		}

		public string ConfigFileName
		{
			get { return "expData"; }
		}

		public void LoadConfig(string content)
		{
			this.dataDic.Clear();

			Dictionary<string, object> dic = Json.Deserialize(content) as Dictionary<string, object>;
			foreach (var pair in dic)
			{
				// Keys are level numbers written as text, and int.Parse throws on any other key.
				int level = int.Parse(pair.Key);
				var t = new ExpCfgItem();
				var data = pair.Value as Dictionary<string, object>;
				t.exp = DataUtil.TryGetInt(data, "exp");
				t.dailyGold = DataUtil.TryGetInt(data, "p1");
				t.ese = DataUtil.TryGetInt(data, "p2");

				dataDic[level] = t;

				if (level > maxLevel)
				{
					maxLevel = level;
				}
			}
		}

		private ExpCfgItem GetCfgItem(int level, out bool exist)
		{
			exist = true;
			ExpCfgItem result;
			if (!this.dataDic.TryGetValue(level, out result))
			{
				exist = false;
			}

			return result;
		}

		public int GetDailyGold(int level)
		{
			level = Mathf.Clamp(level, 1, this.maxLevel);
			var have = false;
			var item = GetCfgItem(level, out have);
			return have ? item.dailyGold : 0;
		}

		public int GetDailyESE(int level)
		{
			level = Mathf.Clamp(level, 1, this.maxLevel);
			var have = false;
			var item = GetCfgItem(level, out have);
			return have ? item.ese : 0;
		}

		public int GetMinExp(int level)
		{
			level = Mathf.Clamp(level, 1, this.maxLevel);
			bool hasData;
			var cfgItem = this.GetCfgItem(level, out hasData);
			// A missing level reads as an unreachable threshold, so GetLevel never settles on it.
			return hasData ? cfgItem.exp : int.MaxValue;
		}

		public int GetLevelUpNeedExp(int level)
		{
			int result = 0;
			if (level >= this.MaxLevel)
			{
				result = int.MaxValue;
			}
			else
			{
				// Thresholds are cumulative: if level 2 starts at 100 and level 3 at 250, level 2
				// needs 250 - 100 = 150 to level up.
				result = this.GetMinExp(level + 1) - this.GetMinExp(level);
			}

			return result;
		}

		public int GetLevel(int exp)
		{
			int result = 1;
			// Keeps the highest i whose threshold exp reaches, and an exp below every threshold
			// still yields level 1.
			for (int i = 1; i <= this.maxLevel; i++)
			{
				if (exp >= this.GetMinExp(i))
				{
					result = i;
				}
			}

			return result;
		}

		public float CalcLevelProgress(int exp)
		{
			if (exp < 0)
			{
				exp = 0;
			}

			float progress = 0f;
			int level = this.GetLevel(exp);
			if (level >= this.MaxLevel)
			{
				return 1f;
			}

			// With the thresholds above, exp 175 is level 2 and gives (175 - 100) / 150 = 0.5.
			progress = ((float) (exp - this.GetMinExp(level))) / ((float) this.GetLevelUpNeedExp(level));
			return progress;
		}
	}
}

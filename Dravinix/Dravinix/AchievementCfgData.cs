/*
 * Turns achievement JSON text into Achievement records and indexes them two ways: by id, and by
 * tag as lists sorted by ascending id. LoadConfig must run before any lookup, because it rebuilds
 * both maps and the tag list. GetAchievementList also creates and stores an empty list for an
 * unknown tag. IsLastAchievementWithSameTag depends on the per-tag sort done at the end of
 * loading.
 */
using XLua;

using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    [Hotfix]
	public class AchievementCfgData : ITextCfgData
	{
		public AchievementCfgData()
		{
		}

        //数据缓存
        private Dictionary<string, List<Achievement>> achievementListData = new Dictionary<string, List<Achievement>>();
        /// <summary>
        /// If two keys parse to the same id (for example "1" and "01"), the later one wins here,
        /// but both stay in their tag list.
        /// </summary>
        private Dictionary<int, Achievement> achievemens = new Dictionary<int, Achievement>();
        private List<string> allTags = new List<string>();

        //配置表名称
		public string ConfigFileName {
			get {
				return "achievementData";
			}
		}

        //读取数据
        public void LoadConfig(string cfgDataContent) {
            achievementListData.Clear();
            achievemens.Clear();
            //读取内容
            Dictionary<string, object> data = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
			foreach(var pair in data) {
                Dictionary<string, object> achieveJson = pair.Value as Dictionary<string, object>;
                Achievement achieve = new Achievement();
                // int.Parse throws on a key that is not an integer, which stops the load part-way.
                achieve.id = int.Parse(pair.Key);
                achieve.tag = DataUtil.TryGetString(achieveJson, "tag", string.Empty);
                achieve.condition = DataUtil.TryGetInt(achieveJson, "cond", 0);
                achieve.reward = DataUtil.TryGetInt(achieveJson, "rwd", 0);

                // The first use of a tag creates its bucket, so this line both groups the record
                // and registers the tag.
                GetAchievementList(achieve.tag).Add(achieve);
                achievemens[achieve.id] = achieve;
            }

            allTags.Clear();
            foreach(var pair in achievementListData) {
                allTags.Add(pair.Key);
                // The ascending-id order set here is what makes the last element of a list the
                // highest id in that tag.
                pair.Value.Sort(SortById);
            }
        }

        private int SortById(Achievement a, Achievement b) {
            // For example, ids 3 and 7 give -4, so 3 sorts first.
            return a.id - b.id;
        }

        //获取成就列表
        public List<Achievement> GetAchievementList(string tag) {
            List<Achievement> achieveList = null;
            achievementListData.TryGetValue(tag, out achieveList);
            // A queried tag that is not loaded gets a stored empty list, but allTags only picks it
            // up on the next LoadConfig.
            if (achieveList == null) {
                achieveList = new List<Achievement>();
                achievementListData[tag] = achieveList;
            }

            return achieveList;
        }

        //获取单个成就
        public Achievement GetAchievement(int id) {
            Achievement achieve = null;
            achievemens.TryGetValue(id, out achieve);
            // Returns null when the id was not loaded.
            return achieve;
        }

        //获取全部的成就的tag
        public List<string> GetAllAchievementTag() {
            // Returns the internal list, so changes made by a caller alter this cache.
            return allTags;
        }

        //判断是否是同类成就中的最后一个
        public bool IsLastAchievementWithSameTag(int id) {
            Achievement achieve = GetAchievement(id);
            if(achieve == null) {
                // An unknown id counts as last.
                return true;
            }

            List<Achievement> achieveList = GetAchievementList(achieve.tag);
            // With tag ids 1, 2 and 5, only id 5 returns true.
            if(achieveList.Count > 0 && achieveList[achieveList.Count - 1].id == id) {
                return true;
            }

            return false;
        }
    }
}

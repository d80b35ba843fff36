/*
 * Holds avatar and avatar-box definitions loaded from two JSON files, each an object keyed by id,
 * and answers listing and lookup queries on them. Items of the Limit type carry a start time in
 * seconds since TimeManager.UNIX_START. IsOpen and IsBoxOpen compare that start time with the
 * TimeManager's current trusted time. The listing methods use those checks to hide Limit items
 * that have not started yet. LoadConfig must run before any query returns data.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public class OwnAvatarCfgData : IOwnAvatarCfgData, ICfgData
    {
        #region 配置数据
        /// <summary>
        /// Avatars by id, filled from "avatarData".
        /// </summary>
        Dictionary<string, AvatarInfo> mList = new Dictionary<string, AvatarInfo>();
        /// <summary>
        /// Avatar boxes by id, filled from "avatarBoxData".
        /// </summary>
        Dictionary<string, AvatarBoxInfo> mBoxList = new Dictionary<string, AvatarBoxInfo>();
        #endregion

        #region 配置加载
        public void LoadConfig()
        {
            // 加载形象
            string strContent = ConfigDataHelper.ReadFileContent("avatarData");
            var dict = MiniJSON.Json.Deserialize(strContent) as Dictionary<string, object>;
            foreach(var kv in dict)
            {
                var id = kv.Key;
                var itemDict = kv.Value as Dictionary<string, object>;
                var item = new AvatarInfo();
                item.id = id;
                item.type = DataUtil.TryGetInt(itemDict, "t");
                item.ord = DataUtil.TryGetInt(itemDict, "ord");
                item.priceType = DataUtil.TryGetString(itemDict, "pt");
                item.priceVal = DataUtil.TryGetInt(itemDict, "pv");
                // "st" is optional. When present it is parsed as a date and stored as whole
                // seconds after TimeManager.UNIX_START; otherwise startAt keeps whatever value
                // AvatarInfo gives it.
                if (itemDict.ContainsKey("st"))
                {
                    item.startAt = (int)((DateTime.Parse(itemDict["st"].ToString())) - TimeManager.UNIX_START).TotalSeconds;
                }
                // Dictionary.Add throws if the id is already in the map.
                this.mList.Add(id, item);
            }

            // 加载形象盒子
            string boxContent = ConfigDataHelper.ReadFileContent("avatarBoxData");
            var boxDict = MiniJSON.Json.Deserialize(boxContent) as Dictionary<string, object>;
            foreach(var kv in boxDict)
            {
                var id = kv.Key;
                var itemDict = kv.Value as Dictionary<string, object>;
                var item = new AvatarBoxInfo();
                item.id = id;
                item.type = DataUtil.TryGetInt(itemDict, "t");
                item.ord = DataUtil.TryGetInt(itemDict, "ord");
                item.priceType = DataUtil.TryGetString(itemDict, "pt");
                item.priceVal = DataUtil.TryGetInt(itemDict, "pv");
                // Boxes also read a particle name from "eui"; otherwise they are parsed like
                // avatars.
                item.particle = DataUtil.TryGetString(itemDict, "eui");
                if (itemDict.ContainsKey("st"))
                {
                    item.startAt = (int)((DateTime.Parse(itemDict["st"].ToString())) - TimeManager.UNIX_START).TotalSeconds;
                }
                this.mBoxList.Add(id, item);
            }
        }
        #endregion

        public List<AvatarBoxInfo> GetAllAvatarBoxInfo()
        {
            var list = new List<AvatarBoxInfo>();
            foreach (KeyValuePair<string, AvatarBoxInfo> pair in this.mBoxList)
            {
                // Limit boxes that have not reached their start time are skipped. The result
                // follows dictionary order and is not sorted.
                if (pair.Value.type == (int)AvatarBoxType.Limit && !IsBoxOpen(pair.Value.id))
                {
                    continue;
                }

                list.Add(pair.Value);
            }
            return list;
        }
        /// <summary>
        /// Returns every avatar, with no type or start-time filtering and no sorting.
        /// </summary>
        public List<AvatarInfo> GetAllAvatarInfo()
        {
            var list = new List<AvatarInfo>();
            foreach (KeyValuePair<string, AvatarInfo> pair in this.mList)
            {
                list.Add(pair.Value);
            }
            return list;
        }

        public List<AvatarBoxInfo> GetAllBoxInfo(int avatarBoxType)
        {
            var list = new List<AvatarBoxInfo>();
            foreach (KeyValuePair<string, AvatarBoxInfo> pair in this.mBoxList)
            {
                var cur = pair.Value;
                // Only boxes of the requested type are kept; Limit boxes are also dropped until
                // their start time passes.
                if (avatarBoxType == cur.type)
                {
                    if (avatarBoxType == (int)AvatarBoxType.Limit && !IsBoxOpen(cur.id))
                    {
                        continue;
                    }
                    list.Add(pair.Value);
                }
            }
            // Ascending by ord, so an ord of 5 comes before an ord of 12. The subtraction assumes
            // ord values are far from int overflow.
            list.Sort((x, y) => { return x.ord - y.ord; });
            return list;
        }

        public List<AvatarInfo> GetAllAvatarInfo(int avatarType)
        {
            var list = new List<AvatarInfo>();
            foreach (KeyValuePair<string, AvatarInfo> pair in this.mList)
            {
                var cur = pair.Value;
                if (cur.type == avatarType)
                {
                    // Mirrors GetAllBoxInfo for avatars, hiding Limit avatars that are not yet
                    // open and sorting by ord.
                    if (avatarType == (int)AvatarType.Limit && !IsOpen(cur.id))
                    {
                        continue;
                    }
                    list.Add(cur);
                }
            }
            list.Sort((x, y) => { return x.ord - y.ord; });
            return list;
        }

        public AvatarBoxInfo GetAvatarBoxInfo(string id)
        {
            // A null id or an unknown id gives null rather than throwing.
            if (id != null && this.mBoxList.ContainsKey(id))
                return this.mBoxList[id];
            return null;
        }
        public AvatarInfo GetAvatarInfo(string id)
        {
            if (id != null && this.mList.ContainsKey(id))
                return this.mList[id];
            return null;
        }

        public bool IsOpen(string id)
        {
            var itemCfg = this.GetAvatarInfo(id);
            // Only Limit avatars are time-gated; any other type, and any unknown id, counts as
            // open.
            if (itemCfg != null && itemCfg.type == (int)AvatarType.Limit)
            {
                var currentTimeSpan = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime - TimeManager.UNIX_START;
                // Example: with startAt at 1000 seconds after the epoch, the avatar opens once the
                // current time reaches 1000 seconds, and the check is inclusive.
                return (int)currentTimeSpan.TotalSeconds >= itemCfg.startAt;
            }
            return true;
        }
        public bool IsBoxOpen(string id)
        {
            var itemCfg = this.GetAvatarBoxInfo(id);
            // Same rule as IsOpen, applied to boxes: only the Limit type waits for startAt, and an
            // unknown id returns true.
            if (itemCfg != null && itemCfg.type == (int)AvatarBoxType.Limit)
            {
                var currentTimeSpan = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime - TimeManager.UNIX_START;
                return (int)currentTimeSpan.TotalSeconds >= itemCfg.startAt;
            }
            return true;
        }
        public string DefaultAvatarBox { get { return "1001"; } }
    }
}

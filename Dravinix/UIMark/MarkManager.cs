/*
 * Decides whether each red-dot mark should show, and remembers what the player has already seen in
 * the local profile's Prefs, stored as JSON strings or ints. Mark components register into one of
 * two lists: one is refreshed on a timer in Update, the other only when a caller asks through
 * RefreshMark. Seen-state caches are loaded in Construct: clicked ids grouped by main key,
 * per-period ints stored directly under a key, and snapshot lists of store props, coats,
 * repository items, operation activities and owned planes. The MarkVisible_ and HasNew methods
 * compare current config or profile data with these caches. The Set and Store methods add to a
 * cache and write that whole cache back to Prefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;
using VelviVo;
using IAP;

namespace UIMark
{
    using Dravinix;
    /// <summary>
    /// 小红点管理
    /// </summary>
    public class MarkManager : MonoSingleton<MarkManager>
    {
        /// <summary>
        /// Marks refreshed by the timer in Update; Regsiter fills it when inUpdate is true.
        /// </summary>
        private List<Mark> updateList = new List<Mark>();
        /// <summary>
        /// Marks refreshed only on demand, when RefreshMark is called with their mainKey/subKey
        /// pair.
        /// </summary>
        private List<Mark> notUpdateList = new List<Mark>();
        /// <summary>
        /// Clicked ids grouped by main key, mirrored to the "Mark_Clicked" pref as a JSON object of
        /// string arrays, for example {"GameMode":["Single","Group"],"MainPage":["task"]}.
        /// </summary>
        private Dictionary<string, List<string>> cacheClickedDic = new Dictionary<string, List<string>>();
        /// <summary>
        /// Same shape for VIP-only marks, kept under "Mark_VipClicked"; MarkAvatarBox empties it
        /// and deletes the pref whenever the player is not VIP.
        /// </summary>
        private Dictionary<string, List<string>> cacheVipClickedDic = new Dictionary<string, List<string>>();
        /// <summary>
        /// Seconds between timed refreshes in Update; public, so it can be changed on the component
        /// instance.
        /// </summary>
        public float interval = 1f;
        /// <summary>
        /// Time.time of the last timed refresh; it starts at 0, so the first refresh runs once
        /// Time.time exceeds interval.
        /// </summary>
        private float lastUpdateTime;
        //商城
        List<int> lastStoreProps = new List<int>();
        /// <summary>
        /// Coat ids of type 1 already seen in the store, persisted under "LastStoreCoats"; loading
        /// drops ids whose coat info is missing or no longer type 1.
        /// </summary>
        List<int> lastStoreCoats = new List<int>();
        /// <summary>
        /// Repository item ids the player has already looked at, persisted as a JSON array of
        /// strings under "LastStoreRepos".
        /// </summary>
        List<string> lastStoreRepos = new List<string>();
        //OA
        Dictionary<string, int> lastOpenOaDic = new Dictionary<string, int>();
        //新选机
        List<int> lastCanChoosePlanes = new List<int>();

        /// <summary>
        /// Fills every persisted cache before any mark query runs. The loads do not depend on each
        /// other. InitDiamondMark sits among them but only touches the "StoreDiamondOffer" pref.
        /// </summary>
        protected override void Construct()
        {
            LoadClickedDic();
            LoadVipClickedDic();
            LoadlastStoreCoats();
            LoadLastStoreProps();
            InitDiamondMark();
            LoadLastStoreRepos();
            LoadLastOA();
            LoadLastCanChoosePlanes();
        }

        #region 数据
        /// <summary>
        /// Reads a JSON object of arrays from storeKey and adds each key with its elements as
        /// strings. It uses Add, so dic must not already hold those keys; both callers clear it
        /// first. An empty or missing pref leaves dic unchanged.
        /// </summary>
        private void LoadDic(string storeKey, Dictionary<string, List<string>> dic)
        {
            string txt = ProfileMgr.LocalUserProfile.Prefs.GetString(storeKey);
            if (!string.IsNullOrEmpty(txt))
            {
                // MiniJSON returns a Dictionary<string, object> for a JSON object, which is what
                // the stored value is written as in SetMarkData.
                var jb = Json.Deserialize(txt) as Dictionary<string, object>;
                foreach (var dic_kvp in jb)
                {
                    var ls = new List<string>();
                    var _l = jb.TryGetList(dic_kvp.Key);
                    for (int i = 0, imax = _l.Count; i < imax; ++i)
                    {
                        // Appending "" turns each element into its string form, so a stored number
                        // 5 becomes "5" and matches the string ids used by CheckIfHasData.
                        ls.Add(_l[i] + "");
                    }
                    // Add throws on a repeated key, which is why the loaders clear the dictionary
                    // before calling LoadDic.
                    dic.Add(dic_kvp.Key, ls);
                }
            }
        }

        private void LoadClickedDic()
        {
            // Clearing first keeps LoadDic's Add from meeting keys that are already present.
            cacheClickedDic.Clear();
            LoadDic("Mark_Clicked", cacheClickedDic);
        }

        private void LoadVipClickedDic()
        {
            // Same reason as above: the VIP cache must be empty before LoadDic adds keys to it.
            cacheVipClickedDic.Clear();
            LoadDic("Mark_VipClicked", cacheVipClickedDic);
        }

        /// <summary>
        /// Records id as seen under mainKey in the normal clicked cache and persists it; repeating
        /// a recorded pair does nothing.
        /// </summary>
        public void SetMarkClicked(string mainKey, string id)
        {
            SetMarkData(mainKey, id, "Mark_Clicked", cacheClickedDic);
        }

        public void SetMarkVipClicked(string mainKey, string id)
        {
            // VIP counterpart; the pair goes into the VIP cache and the "Mark_VipClicked" pref.
            SetMarkData(mainKey, id, "Mark_VipClicked", cacheVipClickedDic);
        }

        /// <summary>
        /// Creates the mainKey group on first use and returns early if id is already present. The
        /// pref is therefore written only when something was added, and each write stores the whole
        /// dictionary, not just the new entry.
        /// </summary>
        private void SetMarkData(string mainKey, string id, string storeKey, Dictionary<string, List<string>> dic)
        {
            if (!dic.ContainsKey(mainKey))
            {
                dic.Add(mainKey, new List<string>());
            }
            var list = dic[mainKey];
            if (list.Contains(id))
            {
                return;
            }
            list.Add(id);
            // The full cache is serialized each time, for example
            // {"GameMode":["Single"],"GameGroup":["4v4","bdb"]}, replacing the previous pref
            // value.
            ProfileMgr.LocalUserProfile.Prefs.SetString(storeKey, Json.Serialize(dic));
        }

        /// <summary>
        /// Stores periodId as an int pref named by mainKey itself, separate from the Mark_Clicked
        /// dictionary. The write is skipped when the stored value already equals periodId.
        /// </summary>
        public void SetPeriodData(string mainKey, int periodId)
        {
            if (!CheckIfMarkClicked_Period(mainKey, periodId))
            {
                ProfileMgr.LocalUserProfile.Prefs.SetInt(mainKey, periodId);
            }
        }

        /// <summary>
        /// True only after SetMarkClicked has recorded this exact mainKey/id pair, or it was loaded
        /// from the pref.
        /// </summary>
        public bool CheckIfMarkClicked(string mainKey, string id)
        {
            return CheckIfHasData(mainKey, id, cacheClickedDic);
        }

        /// <summary>
        /// 仅会员使用
        /// </summary>
        /// <returns>The if mark vip clicked.</returns>
        public bool CheckIfMarkVipClicked(string mainKey, string id)
        {
            // A non-VIP player gets true, meaning "already clicked", so VIP-only marks stay hidden
            // for them.
            if (!ProfileMgr.VipProfile.IsVip())
            {
                return true;
            }
            return CheckIfHasData(mainKey, id, cacheVipClickedDic);
        }

        /// <summary>
        /// False when the group is missing or the id is not in it; true only on an exact string
        /// match.
        /// </summary>
        private bool CheckIfHasData(string mainKey, string id, Dictionary<string, List<string>> dic)
        {
            if (dic.ContainsKey(mainKey))
            {
                var list = dic[mainKey];
                if (list.Contains(id))
                {
                    return true;
                }
            }
            return false;//不存在,上次还没有点击
        }

        /// <summary>
        /// True only when the int stored under mainKey equals periodId. A new period value, such as
        /// stored 19500 against today's 19501, makes it false again, so the mark returns each
        /// period until SetPeriodData runs.
        /// </summary>
        public bool CheckIfMarkClicked_Period(string mainKey, int periodId)
        {
            if (ProfileMgr.LocalUserProfile.Prefs.HasKey(mainKey))
            {
                return ProfileMgr.LocalUserProfile.Prefs.GetInt(mainKey) == periodId;
            }
            return false;
        }
        #endregion

        #region 控制
        /// <summary>
        /// Clears both registration lists and the normal clicked cache. The VIP cache and the
        /// store, repository, activity and plane caches keep their contents.
        /// </summary>
        public override void Release()
        {
            updateList.Clear();
            notUpdateList.Clear();
            cacheClickedDic.Clear();
        }

        /// <summary>
        /// Adds mark to the list chosen by inUpdate and skips duplicates. UnRegister must be called
        /// with the same flag, or the mark stays registered.
        /// </summary>
        public void Regsiter(Mark mark, bool inUpdate)
        {
            if (inUpdate)
            {
                if (!updateList.Contains(mark))
                {
                    updateList.Add(mark);
                }
            }
            else
            {
                if (!notUpdateList.Contains(mark))
                {
                    notUpdateList.Add(mark);
                }
            }
        }

        /// <summary>
        /// Removes mark from the list chosen by inUpdate by swapping it with the last entry and
        /// removing the tail. Example: [A,B,C] minus A becomes [C,B]. A mark that is absent is
        /// ignored.
        /// </summary>
        public void UnRegister(Mark mark, bool inUpdate)
        {
            if (inUpdate)
            {
                if (updateList.Contains(mark))
                {
                    int index = updateList.IndexOf(mark);
                    int lastIndex = updateList.Count - 1;
                    if (index != lastIndex)//交换到最后一个index删除
                    {
                        Mark lastMark = updateList[lastIndex];
                        updateList[lastIndex] = mark;
                        updateList[index] = lastMark;
                    }
                    // Removing the last slot avoids shifting the later elements, but the list
                    // order changes. When several marks share keys, this can change which one
                    // RefreshMark finds first.
                    updateList.RemoveAt(lastIndex);
                }
            }
            else
            {
                if (notUpdateList.Contains(mark))
                {
                    int index = notUpdateList.IndexOf(mark);
                    int lastIndex = notUpdateList.Count - 1;
                    if (index != lastIndex)//交换到最后一个index删除
                    {
                        Mark lastMark = notUpdateList[lastIndex];
                        notUpdateList[lastIndex] = mark;
                        notUpdateList[index] = lastMark;
                    }
                    // Same swap-and-remove as above, applied to the on-demand list.
                    notUpdateList.RemoveAt(lastIndex);
                }
            }
        }

        /// <summary>
        /// Unity calls this every frame; the body runs only when more than interval seconds have
        /// passed. Example: interval 1 and last run at 10.2 means the next run is the first frame
        /// with Time.time above 11.2.
        /// </summary>
        void Update()
        {
            if (lastUpdateTime + interval < UnityEngine.Time.time)
            {
                // The count is read once before the loop, so the loop covers the marks registered
                // at that moment.
                for(int i = 0, imax = updateList.Count; i < imax; ++i)
                {
                    var mark = updateList[i];
                    // Marks whose GameObject is inactive in the hierarchy are skipped; they catch
                    // up at the first tick after they become active again.
                    if (mark.gameObject.activeInHierarchy)
                    {
                        mark.Refresh();
                    }
                }
                // The timestamp is taken after the loop, so the next run is measured from the end
                // of this one.
                lastUpdateTime = UnityEngine.Time.time;
            }
        }

        /// <summary>
        /// Searches only the on-demand list and refreshes the first mark whose mainKey and subKey
        /// both match. Timer-driven marks are not searched, and nothing happens when no mark
        /// matches.
        /// </summary>
        public void RefreshMark(string mainKey, string subKey)
        {
            Mark actMark = null;
            for(int i = 0, imax = notUpdateList.Count; i < imax; ++i)
            {
                var mark = notUpdateList[i];
                if (mark.mainKey == mainKey && mark.subKey == subKey)
                {
                    actMark = mark;
                    break;
                }
            }
            if (actMark != null)
            {
                actMark.Refresh();
            }
        }

        /// <summary>
        /// Same lookup as the overload above, but hands the caller's active flag to Refresh(bool)
        /// instead of letting the mark work out its own state.
        /// </summary>
        public void RefreshMark(string mainKey, string subKey, bool active)
        {
            Mark actMark = null;
            for(int i = 0, imax = notUpdateList.Count; i < imax; ++i)
            {
                var mark = notUpdateList[i];
                if (mark.mainKey == mainKey && mark.subKey == subKey)
                {
                    actMark = mark;
                    break;
                }
            }
            if (actMark != null)
            {
                actMark.Refresh(active);
            }
        }
        #endregion

        #region 装备箱批量功能

        /// <summary>
        /// True if any box whose type is not 1 is unseen under "AvatarBox" or, for VIP players, any
        /// type-3 box is unseen in the VIP cache. For non-VIP players it also wipes VIP history and
        /// hides VIP tips on an open avatar box page, so calling it has side effects.
        /// </summary>
        public bool MarkAvatarBox()
        {
            List<AvatarBoxInfo> list = CfgDataCollection.GetOwnAvatarCfgData().GetAllAvatarBoxInfo();
            for (int i = 0, imax = list.Count; i < imax; ++i)
            {
                var item = list[i];
                if (item.type != 1)//限定不检测
                {
                    if (!CheckIfMarkClicked("AvatarBox", item.id))
                    {
                        return true;
                    }
                }
            }
            if (ProfileMgr.VipProfile.IsVip())
            {
                // Only VIP players reach this loop; CheckIfMarkVipClicked checks IsVip again,
                // which gives the same answer here.
                list = CfgDataCollection.GetOwnAvatarCfgData().GetAllBoxInfo(3);
                for (int i = 0, imax = list.Count; i < imax; ++i)
                {
                    var item = list[i];
                    if (!CheckIfMarkVipClicked("AvatarBox", item.id))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Clears the VIP history both in memory and in Prefs. If the player later becomes
                // VIP, every VIP box counts as unseen again.
                if (cacheVipClickedDic.Count > 0)
                {
                    cacheVipClickedDic.Clear();
                    ProfileMgr.LocalUserProfile.Prefs.DeleteKey("Mark_VipClicked");
                }
                // When the avatar box page is shown, every item in its VIP list has its tip hidden
                // right away, without waiting for the page to refresh.
                var page = PageMgr.GetPage("AvatarEdit_AvatarBox") as AvatarEdit_AvatarBox;
                if (page != null && page.Shown)
                {
                    for (int i = 0, imax = page.VipList.Count; i < imax; ++i)
                    {
                        page.VipList.GetItem(i).TipVisible = false;
                    }
                }
            }
            return false;
        }
        #endregion

        #region 商城涂装道具明细
        /// <summary>
        /// Parses "LastStoreProps" as a JSON array of ids. Any exception is caught and logged with
        /// its stack trace, and ids added before the failure remain in the list.
        /// </summary>
        private void LoadLastStoreProps()
        {
            lastStoreProps.Clear();
            try
            {
                var prefs = ProfileMgr.LocalUserProfile.Prefs;
                var txt = prefs.GetString("LastStoreProps", string.Empty);
                if (!string.IsNullOrEmpty(txt))
                {
                    var jb = Json.Deserialize(txt) as List<object>;
                    foreach (var obj in jb)
                    {
                        // Convert.ToInt32 accepts the long or double values MiniJSON produces for
                        // numbers.
                        int id = Convert.ToInt32(obj);
                        lastStoreProps.Add(id);
                    }
                }
            }
            catch (Exception exp)
            {
                Debugger.LogError("解析本地存档,上次商城道具出错: " + exp.StackTrace);
            }
        }

        /// <summary>
        /// True as soon as one configured store prop id is missing from the seen list; an empty
        /// config gives false.
        /// </summary>
        public bool HasNewPropStore()
        {
            var list = CfgDataCollection.GetStorePropCfgData().DataList;
            for(int i = 0, imax = list.Count; i < imax; ++i)
            {
                var item = list[i];
                if (!lastStoreProps.Contains(item.id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Marks every currently configured prop as seen and writes the pref only if
        /// HasNewPropStore found something new. Ids no longer in config stay in the stored list.
        /// </summary>
        public void StoreProp()
        {
            if (HasNewPropStore())
            {
                var list = CfgDataCollection.GetStorePropCfgData().DataList;
                for(int i = 0, imax = list.Count; i < imax; ++i)
                {
                    var item = list[i];
                    int id = item.id;
                    if (!lastStoreProps.Contains(id))
                    {
                        lastStoreProps.Add(id);
                    }
                }
                ProfileMgr.LocalUserProfile.Prefs.SetString("LastStoreProps", Json.Serialize(lastStoreProps));
            }
        }

        /// <summary>
        /// Like LoadLastStoreProps, but keeps an id only if coat config still resolves it to a coat
        /// of type 1.
        /// </summary>
        private void LoadlastStoreCoats()
        {
            lastStoreCoats.Clear();
            try
            {
                var prefs = ProfileMgr.LocalUserProfile.Prefs;
                var txt = prefs.GetString("LastStoreCoats", string.Empty);
                if (!string.IsNullOrEmpty(txt))
                {
                    var jb = Json.Deserialize(txt) as List<object>;
                    foreach (var obj in jb)
                    {
                        int id = Convert.ToInt32(obj);
                        var info = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(id);
                        // Filtering here means coats that were removed or retyped drop out of the
                        // in-memory list. The pref itself changes only at the next StoreCoat.
                        if (info != null && info.coatType == 1)
                        {
                            lastStoreCoats.Add(id);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Debugger.LogError("解析本地存档,上次商城涂装出错: " + exp.StackTrace);
            }
        }

        /// <summary>
        /// True when some type-1 coat from config is not in the seen list.
        /// </summary>
        public bool HasNewCoatStore()
        {
            var list = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfoByType(1);
            for(int i = 0, imax = list.Count; i < imax; ++i)
            {
                var item = list[i];
                if (!lastStoreCoats.Contains(item.id))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Adds every current type-1 coat id to the seen list and persists it, doing nothing when
        /// HasNewCoatStore finds no new coat.
        /// </summary>
        public void StoreCoat()
        {
            if (HasNewCoatStore())
            {
                var list = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfoByType(1);
                for(int i = 0, imax = list.Count; i < imax; ++i)
                {
                    var item = list[i];
                    int id = item.id;
                    if (!lastStoreCoats.Contains(id))
                    {
                        lastStoreCoats.Add(id);
                    }
                }
                ProfileMgr.LocalUserProfile.Prefs.SetString("LastStoreCoats", Json.Serialize(lastStoreCoats));
            }
        }
        #endregion

        #region 商城钻石
        /// <summary>
        /// 清除钻石的标记,当钻石活动全部结束时,此时无需处理
        /// </summary>
        private void InitDiamondMark()
        {
            // 没有钻石优惠
            if(!HasDiamondOffer() && ProfileMgr.LocalUserProfile.Prefs.HasKey("StoreDiamondOffer")) {
                // Removes the stored diamond-offer flag only when no diamond product still has a
                // first-purchase reward; otherwise the flag stays.
                ProfileMgr.LocalUserProfile.Prefs.DeleteKey("StoreDiamondOffer");
            }
        }

        /// <summary>
        /// 是否有钻石优惠
        /// </summary>
        public bool HasDiamondOffer()
        {
            // Takes the diamond products from IAP config; the `as` cast skips any entry that is
            // not an IAPProduct_Diamond. Returns true on the first product whose primaryKey still
            // has a first-purchase reward in the purchase record.
            var cfg = CfgDataCollection.GetIAPProductCfgData(true);
            var stlist = cfg.Take(IAP.IAPType.Diamond);
            for (int i = 0; i < stlist.Count; ++i)
            {
                var prod = stlist[i] as IAPProduct_Diamond;
                if (prod != null && ProfileMgr.IAPRecordProfile.HasDiamondFirstPurchaseReward(prod.primaryKey))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 单机模式
        /// <summary>
        /// Shows the single-mode dot until "GameMode"/"Single" is clicked, and again whenever the
        /// local profile reports any new mode.
        /// </summary>
        public bool MarkVisible_Single()
        {
            if (!CheckIfMarkClicked("GameMode", "Single"))
            {
                return true;
            }
            if (ProfileMgr.LocalUserProfile.AnyNewMode)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records the single-mode click; SetMarkData would also skip a duplicate, so the guard
        /// only avoids the call.
        /// </summary>
        public void SetGameSingleChecked()
        {
            if (!CheckIfMarkClicked("GameMode", "Single"))
            {
                SetMarkClicked("GameMode", "Single");
            }
        }
        #endregion


        #region 组队模式
        /// <summary>
        /// Each check returns at the first reason to show. The reasons are the group mode itself,
        /// then each unlocked feature (4v4, bdb, cfb, tsc) not yet clicked, then a new day. The day
        /// number is the whole days since TimeManager.UNIX_START, compared with the "GameGroup" int
        /// pref.
        /// </summary>
        public bool MarkVisible_Group()
        {
            if (!CheckIfMarkClicked("GameMode", "Group"))
            {
                return true;
            }
            if (GameFuncMgr.IsPvp4Unlocked && !CheckIfMarkClicked("GameGroup", "4v4"))
            {
                return true;
            }
            if (GameFuncMgr.IsActBDBUnlocked && !CheckIfMarkClicked("GameGroup", "bdb"))
            {
                return true;
            }
            if (GameFuncMgr.IsActCFBUnlocked && !CheckIfMarkClicked("GameGroup", "cfb"))
            {
                return true;
            }
            if (GameFuncMgr.IsActTSCUnlocked && !CheckIfMarkClicked("GameGroup", "tsc"))
            {
                return true;
            }

            //activity period
            var deltTime = TimeManager.Inst.ClientTrustyNowTime - TimeManager.UNIX_START;
            // TimeSpan.Days drops the fractional day, so 19500 days and 7 hours gives 19500; the
            // value changes once per day at the UNIX_START offset.
            int dayCount = deltTime.Days;
            if (!CheckIfMarkClicked_Period("GameGroup", dayCount))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors MarkVisible_Group step by step, so right afterwards that method returns false. A
        /// feature unlocked later is still unclicked and brings the dot back.
        /// </summary>
        public void SetGameGroupChecked()
        {
            if (!CheckIfMarkClicked("GameMode", "Group"))
            {
                SetMarkClicked("GameMode", "Group");
            }
            if (GameFuncMgr.IsPvp4Unlocked && !CheckIfMarkClicked("GameGroup", "4v4"))
            {
                SetMarkClicked("GameGroup", "4v4");
            }
            if (GameFuncMgr.IsActBDBUnlocked && !CheckIfMarkClicked("GameGroup", "bdb"))
            {
                SetMarkClicked("GameGroup", "bdb");
            }
            if (GameFuncMgr.IsActCFBUnlocked && !CheckIfMarkClicked("GameGroup", "cfb"))
            {
                SetMarkClicked("GameGroup", "cfb");
            }
            if (GameFuncMgr.IsActTSCUnlocked && !CheckIfMarkClicked("GameGroup", "tsc"))
            {
                SetMarkClicked("GameGroup", "tsc");
            }

            //new team activity period check
            var deltTime = TimeManager.Inst.ClientTrustyNowTime - TimeManager.UNIX_START;
            // Same day number as MarkVisible_Group; storing it hides the daily reason until the
            // next day.
            int dayIndex = deltTime.Days;
            if (!CheckIfMarkClicked_Period("GameGroup", dayIndex))
            {
                SetPeriodData("GameGroup", dayIndex);
            }
        }
        #endregion

        #region 排位赛
        /// <summary>
        /// Shows until the rank mode and the 1v1, 2v2 and (when unlocked) 4v4 entries are all
        /// clicked. SetGameRankChecked records only the GameMode entry; the RankMode ids clear only
        /// through SetMarkClicked calls with those keys.
        /// </summary>
        public bool MarkVisible_Rank()
        {
            if (!CheckIfMarkClicked("GameMode", "Rank"))
            {
                return true;
            }
            if (!CheckIfMarkClicked("RankMode", "1v1"))
            {
                return true;
            }
            if (!CheckIfMarkClicked("RankMode", "2v2"))
            {
                return true;
            }
            if (GameFuncMgr.IsPvp4Unlocked && !CheckIfMarkClicked("RankMode", "4v4"))
            {
                return true;
            }
            return false;
        }

        public void SetGameRankChecked()
        {
            // Records only "GameMode"/"Rank"; the RankMode checks above are left for other
            // SetMarkClicked calls.
            if (!CheckIfMarkClicked("GameMode", "Rank"))
            {
                SetMarkClicked("GameMode", "Rank");
            }
        }
        #endregion


        #region 活动
        /// <summary>
        /// For each activity mode open now (BDB, CFB and TSC also need their feature unlocked), the
        /// dot shows until that mode's pref key ("ActSC", "ActMELEE" and so on) holds the current
        /// week index. Each key is compared on its own.
        /// </summary>
        public bool MarkVisible_Act()
        {
            //活动
            int weekIndex = TimeManager.Inst.WeekOfYear(TimeManager.Inst.ClientTrustyNowTime);
            var cfg = CfgDataCollection.GetACTModeOpenTimeCfgData();
            if (cfg.IsModeOpen(GameMode.PHOTON_ACT_SC))
            {
                if (!CheckIfMarkClicked_Period("ActSC", weekIndex))
                {
                    return true;
                }
            }
            if (cfg.IsModeOpen(GameMode.PHOTON_ACT_MELEE))
            {
                if (!CheckIfMarkClicked_Period("ActMELEE", weekIndex))
                {
                    return true;
                }
            }
            if (GameFuncMgr.IsActBDBUnlocked && cfg.IsModeOpen(GameMode.PHOTON_ACT_BDB))
            {
                if (!CheckIfMarkClicked_Period("ActBDB", weekIndex))
                {
                    return true;
                }
            }
            if (GameFuncMgr.IsActCFBUnlocked && cfg.IsModeOpen(GameMode.PHOTON_ACT_CFB))
            {
                if (!CheckIfMarkClicked_Period("ActCFB", weekIndex))
                {
                    return true;
                }
            }
            if (GameFuncMgr.IsActTSCUnlocked && cfg.IsModeOpen(GameMode.PHOTON_ACT_TSC))
            {
                if (!CheckIfMarkClicked_Period("ActTSC", weekIndex))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion


        #region 仓库明细
        /// <summary>
        /// Parses "LastStoreRepos" as a JSON array and stores each element as a string; exceptions
        /// are logged twice, once as the exception and once with its stack trace.
        /// </summary>
        private void LoadLastStoreRepos()
        {
            lastStoreRepos.Clear();
            try
            {
                var prefs = ProfileMgr.LocalUserProfile.Prefs;
                var txt = prefs.GetString("LastStoreRepos", string.Empty);
                if (!string.IsNullOrEmpty(txt))
                {
                    var jb = Json.Deserialize(txt) as List<object>;
                    foreach (var obj in jb)
                    {
                        lastStoreRepos.Add(obj + "");
                    }
                }
            }
            catch (Exception exp)
            {
                Debugger.LogException(exp);
                Debugger.LogError("解析本地存档,上次仓库出错: " + exp.StackTrace);
            }
        }

        /// <summary>
        /// False for an empty repository; otherwise true when any held item's id is missing from
        /// the seen list.
        /// </summary>
        public bool HasNewReposStore()
        {
            if (ProfileMgr.RepositoryProfile.IsRepositoryEmpty())
            {
                return false;
            }
            var list = ProfileMgr.RepositoryProfile.GetAllRes();
            // The using block disposes the enumerator even when the loop returns early.
            using (var mer = list.GetEnumerator())
            {
                while (mer.MoveNext())
                {
                    var item = mer.Current;
                    if (!lastStoreRepos.Contains(item.id))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Per-item check: an id never passed to StoreRepos counts as new.
        /// </summary>
        public bool IsNewReposItem(string id)
        {
            return !lastStoreRepos.Contains(id);
        }

        /// <summary>
        /// Adds one id and rewrites the whole "LastStoreRepos" array; an id already present causes
        /// no write.
        /// </summary>
        public void StoreRepos(string id)
        {
            if (lastStoreRepos.Contains(id))
            {
                return;
            }
            lastStoreRepos.Add(id);

            ProfileMgr.LocalUserProfile.Prefs.SetString("LastStoreRepos", Json.Serialize(lastStoreRepos));
        }
        #endregion

        /// <summary>
        /// Checks equipment categories 1 to 4 of the current plane in order and stops at the first
        /// one that is either not yet owned or at the level cap for its star but below max star.
        /// The dot shows when the next step's price is affordable.
        /// </summary>
        public bool MarkVisible_Equip()
        {
            bool hasNew = false;
            if (GameFuncMgr.IsEquipmentUnlocked)
            {
                int cur_plane_id = Han.Inst.CurrentPlaneId;
                for (int i = 0; i < 4; ++i)
                {
                    int cat = i + 1;
                    EquipmentRecordItem item = ProfileMgr.EquipmentProfile.GetEquipmentRecordItem(cur_plane_id, cat);
                    // Here `level` holds the star count, while item.level is the level within that
                    // star and is compared with GetMaxLevel for the star.
                    int level = item.star;
                    int max_level = CfgDataCollection.GetEquipmentCfgData().GetMaxLevel(cat, level);
                    int maxStar = CfgDataCollection.GetEquipmentCfgData().GetMaxStar(cat);
                    if (level <= 0)
                    {
                        var price = CfgDataCollection.GetEquipmentCfgData().GetEquipmentPrice(cur_plane_id, cat, 1);
                        if (price.IsResEnough())
                        {
                            hasNew = true;
                        }
                        // The break runs whether or not the price was affordable, so later
                        // categories are not examined. Example: category 1 unowned but too
                        // expensive stops the check with false, even if category 2 could upgrade.
                        break;
                    }
                    else if (level < maxStar && item.level == max_level)
                    {
                        // The price is asked for star level+1. Example: star 2 at its level cap
                        // with maxStar 5 checks the price of star 3.
                        var price = CfgDataCollection.GetEquipmentCfgData().GetEquipmentPrice(cur_plane_id, cat, level + 1);
                        if (price.IsResEnough())
                        {
                            hasNew = true;
                        }
                        break;
                    }
                }
            }
            return hasNew;
        }

        public bool MarkVisible_Coat()
        {
            // Delegates to the coat profile for the currently selected plane.
            return ProfileMgr.CoatProfile.HasNewOwnCoat(Han.Inst.CurrentPlaneId);
        }

        #region 留影组队奖励
        public bool MarkVisible_TeamGift()
        {
            // True while at least one team gift can be received.
            return ProfileMgr.TeamProfile.GetCanReceiveTeamGiftCount() > 0;
        }
        #endregion

        #region 入队申请
        public bool MarkVisible_JoinTeamApply()
        {
            // The null check lets a missing pending list count as no applications.
            return (ProfileMgr.TeamProfile.PendingList != null && ProfileMgr.TeamProfile.PendingList.Count > 0);
        }
        #endregion

        #region 好友申请
        /// <summary>
        /// Hidden while friends are locked; otherwise shown until "MainPage"/"friend" is clicked,
        /// then only while some applicant is not already a friend.
        /// </summary>
        public bool MarkVisible_FriendApply()
        {
            //是否解锁好友功能
            if (!GameFuncMgr.IsFriendUnlocked)
            {
                return false;
            }

            //未点击过,显示红点
            if (!CheckIfMarkClicked("MainPage", "friend"))
            {
                return true;
            }

            //检测列表
            var list = ProfileMgr.FriendSysProfile.GetOthersApplyList();
            // Applicants who are already friends are ignored, so stale entries in the apply list
            // do not keep the dot on.
            var flag = false;
            for (var i = 0; i < list.Count; ++i)
            {
                var item = list[i];
                if (!ProfileMgr.FriendSysProfile.IsFriend(item.id)) {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        #endregion

        #region 任务状态
        /// <summary>
        /// Hidden while tasks are locked and shown until "MainPage"/"task" is clicked. After that
        /// it checks daily tasks, achievements and growth points in turn, stopping at the first
        /// true.
        /// </summary>
        public bool MarkVisible_MainTask()
        {
            if (!GameFuncMgr.IsTaskUnlocked)
            {
                return false;
            }
            if (!CheckIfMarkClicked("MainPage", "task"))
            {
                return true;
            }
            bool flag;
            flag = MarkVisible_DailyTask();
            if (!flag)
            {
                flag = MarkVisible_Achieve();
            }
            if (!flag)
            {
                flag = MarkVisible_GrowUp();
            }
            return flag;
        }

        /// <summary>
        /// 积分宝箱和每日任务
        /// </summary>
        /// <returns><c>true</c>, if visible daily task was marked, <c>false</c> otherwise.</returns>
        public bool MarkVisible_DailyTask()
        {
            // A score box qualifies when the current score reaches its configured score and its
            // recieve field is still 0.
            var boxList = ProfileMgr.ScoreBoxProfile.GetAllScoreBox();
            int myScore = ProfileMgr.ScoreBoxProfile.Score;
            foreach (var item in boxList)
            {
                var cfg = CfgDataCollection.GetScoreBoxCfgData().GetScoreBoxCfgDetail(item.id);
                if (myScore >= cfg.score && item.recieve == 0)
                {
                    return true;
                }
            }

            // Daily task records are read by ids 1 to 10; missing records are skipped and any task
            // waiting for receipt shows the dot.
            for (int i = 0; i < 10; ++i)
            {
                var taskItem = ProfileMgr.DailyTaskProfile.GetDailyTaskRecordDetail(i + 1);
                if (taskItem != null && taskItem.GetTaskState() == DailyTaskState.WaitReceive)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 成就
        /// </summary>
        /// <returns><c>true</c>, if visible achieve was marked, <c>false</c> otherwise.</returns>
        public bool MarkVisible_Achieve()
        {
            // True while at least one achievement is waiting to be received.
            return ProfileMgr.AchievementProfile.GetWaitReceiveAchiCnt() > 0;
        }

        public bool MarkVisible_GrowUp()
        {
            // True when any configured growth point, looked up by its level, has status Achieve.
            var list = CfgDataCollection.GetGrowUpCfgData().GetAllGrowUpPoints();
            for (int i = 0, imax = list.Count; i < imax; ++i)
            {
                var point = list[i];
                if (ProfileMgr.GrowUpProfile.GetGrowUpPointStatus(point.level) == GrowUpPointStatus.Achieve)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion


        #region 黄金头盔
        /// <summary>
        /// Shown until "MainPage"/"helmet" is clicked; afterwards true when a level reward or a
        /// week task is claimable, checked in that order.
        /// </summary>
        public bool MarkVisible_MainHelmet()
        {
            if (!CheckIfMarkClicked("MainPage", "helmet"))
            {
                return true;
            }
            int seasonId = ProfileMgr.GoldenHelmetProfile.GetSeasonId();
            bool flag;
            flag = MarkVisible_HelmetReward();
            if (!flag)
            {
                flag = MarkVisible_HelmetTask();
            }
            return flag;
        }

        /// <summary>
        /// Reward levels run from 1 to maxLevel and count only up to the player's level. A level
        /// qualifies if its platinum reward is unclaimed, or if the player holds a ticket and its
        /// golden reward is unclaimed. Example: myLevel 3 checks levels 1 to 3. A season id below 1
        /// gives false.
        /// </summary>
        public bool MarkVisible_HelmetReward()
        {
            int seasonId = ProfileMgr.GoldenHelmetProfile.GetSeasonId();
            if (seasonId < 1)
            {
                return false;
            }
            int maxLevel = CfgDataCollection.GetGoldenHelmetCfgData().MaxLevel;
            int myScore = ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
            int myLevel = CfgDataCollection.GetGoldenHelmetCfgData().GetLevel(myScore);
            int myTicket = ProfileMgr.GoldenHelmetProfile.GetTicket();
            for (int level = 0; level < maxLevel; ++level)
            {
                var rwdLv = level + 1;
                if (rwdLv <= myLevel)
                {
                    if (!ProfileMgr.GoldenHelmetProfile.IsReceivedPlatinumReward(rwdLv))
                    {
                        return true;
                    }
                    if (myTicket > 0 && !ProfileMgr.GoldenHelmetProfile.IsReceivedGoldenReward(rwdLv))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the tasks of weeks 1 to min(current week, MaxWeekIndex). A task qualifies when its
        /// progress reaches the target and either its cond is 0 or the player holds a ticket.
        /// </summary>
        public bool MarkVisible_HelmetTask()
        {
            int seasonId = ProfileMgr.GoldenHelmetProfile.GetSeasonId();
            if (seasonId < 1)
            {
                return false;
            }
            var cfg = CfgDataCollection.GetGoldenHelmetCfgData();
            int maxWeekIndex = cfg.MaxWeekIndex;
            var nowTime = TimeManager.Inst.ServerTimestamp;
            // Capping at MaxWeekIndex keeps the scan within configured weeks even after the
            // schedule's last week has passed.
            int finalWeekIndex = Mathf.Min(cfg.GetWeekIdxAtGivenTime(nowTime), maxWeekIndex);
            int myTicket = ProfileMgr.GoldenHelmetProfile.GetTicket();
            for (int weekIndex = 0; weekIndex < finalWeekIndex; ++weekIndex)
            {
                var list = cfg.GetTaskListWithWeekIdx(weekIndex + 1);
                for (int i = 0, imax = list.Count; i < imax; ++i)
                {
                    var item = list[i];
                    int myValue = ProfileMgr.GoldenHelmetProfile.GetTaskTargetAmount(item.id);
                    // Clamping limits progress to 0..targetAmount, so the following test is true
                    // exactly when progress reached the target.
                    myValue = Mathf.Clamp(myValue, 0, item.targetAmount);
                    if (myValue >= item.targetAmount)
                    {
                        if (item.cond == 0 || myTicket > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <returns><c>true</c>, if visible helmet task except me was marked, <c>false</c> otherwise.</returns>
        /// <param name="weekIndex">从1开始</param>
        public bool MarkVisible_HelmetTaskExceptMe(int weekIndex, bool calcPre)
        {
            int minWeekIndex = 1;
            int maxWeekIndex = weekIndex - 1;
            var cfg = CfgDataCollection.GetGoldenHelmetCfgData();
            var nowTime = TimeManager.Inst.ServerTimestamp;
            int weekIdxAtNowTime = cfg.GetWeekIdxAtGivenTime(nowTime);
            if (!calcPre)
            {
                if (weekIndex >= weekIdxAtNowTime)
                {
                    return false;
                }
                minWeekIndex = weekIndex + 1;
                maxWeekIndex = weekIdxAtNowTime;
            }
            int myTicket = ProfileMgr.GoldenHelmetProfile.GetTicket();
            // The Max keeps at least one week in range. With calcPre and weekIndex 1, the range
            // becomes 1 to 1, so week 1 itself is checked.
            maxWeekIndex = Mathf.Max(minWeekIndex, maxWeekIndex);
            for (int wIndex = minWeekIndex; wIndex <= maxWeekIndex; ++wIndex)
            {
                var list = cfg.GetTaskListWithWeekIdx(wIndex);
                for (int i = 0, imax = list.Count; i < imax; ++i)
                {
                    var item = list[i];
                    int myValue = ProfileMgr.GoldenHelmetProfile.GetTaskTargetAmount(item.id);
                    myValue = Mathf.Clamp(myValue, 0, item.targetAmount);
                    if (myValue >= item.targetAmount)
                    {
                        if (item.cond == 0 || myTicket > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region 新手礼包
        public bool MarkVisible_Newbie()
        {
            // Shown until "MainPage"/"newbie" is clicked, then only while the newbie record has a
            // reward.
            if (!CheckIfMarkClicked("MainPage", "newbie"))
            {
                return true;
            }
            return ProfileMgr.NewbieRecord.HasAnyReward();
        }
        #endregion

        #region 运营活动
        /// <summary>
        /// Parses "LastOA" as a JSON object of activity id to period id, converting each value with
        /// Convert.ToInt32. Errors are logged, and entries read before the failure stay in the
        /// dictionary.
        /// </summary>
        private void LoadLastOA()
        {
            lastOpenOaDic.Clear();
            try
            {
                var prefs = ProfileMgr.LocalUserProfile.Prefs;
                var txt = prefs.GetString("LastOA", string.Empty);
                if (!string.IsNullOrEmpty(txt))
                {
                    var jb = Json.Deserialize(txt) as Dictionary<string, object>;
                    foreach (var dic_kvp in jb)
                    {
                        int periodId = Convert.ToInt32(dic_kvp.Value);
                        lastOpenOaDic.Add(dic_kvp.Key, periodId);
                    }
                }
            }
            catch (Exception exp)
            {
                Debugger.LogError("解析本地存档,上次运营活动出错: " + exp.StackTrace);
            }
        }

        /// <summary>
        /// 是否是新活动
        /// </summary>
        /// <returns><c>true</c>, if open oa was gotten, <c>false</c> otherwise.</returns>
        /// <param name="id">目前不同持续时间的运营活动id不统一，此id用Activity数据中type字段的值</param>
        /// <param name="periodId">Period identifier.</param>
        public bool IsNewOa(string id, int periodId)
        {
            // New when the id was never stored or was stored with a different period. Example:
            // stored 4, now 5, gives true.
            return (!lastOpenOaDic.ContainsKey(id)) || (lastOpenOaDic[id] != periodId);
        }

        public void StoreOa(string id, int periodId)
        {
            if(!IsNewOa(id, periodId)) {
                return;
            }
            // The indexer overwrites the old period for an existing id instead of throwing, unlike
            // Add.
            lastOpenOaDic[id] = periodId;

            // The whole dictionary is rewritten, for example {"GrowFund":1,"MedalHonor":1}.
            ProfileMgr.LocalUserProfile.Prefs.SetString("LastOA", Json.Serialize(lastOpenOaDic));
        }

        public bool MarkVisible_OANewbie()
        {
            // These three activities are tracked with a fixed period of 1, so each counts as new
            // only until StoreOa(key, 1) is called for it.
            string[] cacheKeys = { "GrowFund", "MedalHonor", "TeamCarnival" };
            bool oldmark = false;
            for (int i = 0; i < cacheKeys.Length; ++i)
            {
                if (IsNewOa(cacheKeys[i], 1))
                {
                    oldmark = true;
                    break;
                }
            }
            //可领奖
            bool peakmark = CfgDataCollection.GetGrowFundCfgData().IsHaveCanReceive() ||
                ProfileMgr.TeamCarnivalProfile.HasAnyReward() || ProfileMgr.MedalOfHonorProfile.HasAnyReward();
            //过期刷新
            bool oldactmark1 = ProfileMgr.GrowFundProfile.IsOutOfDate();
            // Together with the lines around it, this reads whether each of the three activities
            // has expired.
            bool oldactmark2 = ProfileMgr.MedalOfHonorProfile.IsOutOfDate();
            bool oldactmark3 = ProfileMgr.TeamCarnivalProfile.IsOutOfDate();
            // An unseen activity is ignored when nothing is claimable and all three have expired.
            // If even one is still running, unseen still shows the dot.
            if (oldmark && !peakmark && oldactmark1 && oldactmark2 && oldactmark3)
            {
                oldmark = false;
            }
            return peakmark || oldmark;
        }

        /// <summary>
        /// 某个活动是否有奖励可以领取
        /// </summary>
        /// <returns><c>true</c>, if reward to receive was gotten, <c>false</c> otherwise.</returns>
        /// <param name="id">Identifier.</param>
        public bool HasRewardToReceive(string id)
        {
            // Dispatches on the activity id string, and each case checks its own profile for
            // something claimable. An id without a case gives false. The dated cases look up the
            // period active at the client's trusted time, and a missing period gives false.
            var nowTime = TimeManager.Inst.ClientTrustyNowTime;
            switch (id)
            {
                case "GrowFund":
                    {
                        if (CfgDataCollection.GetGrowFundCfgData().IsHaveCanReceive())
                        {
                            return true;
                        }
                        break;
                    }
                case "MedalHonor":
                    {
                        if (ProfileMgr.MedalOfHonorProfile.HasAnyReward())
                        {
                            return true;
                        }
                        break;
                    }
                case "TeamCarnival":
                    {
                        if (ProfileMgr.TeamCarnivalProfile.HasAnyReward())
                        {
                            return true;
                        }
                        break;
                    }
                case "DailyFight":
                    {
                        var act = CfgDataCollection.GetDailyFestivalFightRwdCfgData().GetActivePeriod(nowTime);
                        if (act != null)
                        {
                            for (int i = 0, imax = act.taskList.Count; i < imax; ++i)
                            {
                                // Task states are read by position i in the active period's task
                                // list, so the profile indexes tasks in the same order as the
                                // config.
                                if (ProfileMgr.DailyFestivalFightRwdProfile.GetActivePeriodTaskState(i) == RewardTaskState.CanReceive)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
                case "SumFight":
                    {
                        var act = CfgDataCollection.GetSumFestivalFightRwdCfgData().GetActivePeriod(nowTime);
                        if (act != null)
                        {
                            for (int i = 0, imax = act.taskList.Count; i < imax; ++i)
                            {
                                if (ProfileMgr.SumFestivalFightRwdProfile.GetActivePeriodTaskState(i) == RewardTaskState.CanReceive)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
                case "FestivalLogin":
                    {
                        var act = CfgDataCollection.GetFestivalLoginRwdCfgData().GetActiveFestival(nowTime);
                        if (act != null)
                        {
                            double lefttimeToRefresh;
                            // The profile returns the current reward day number and the time left
                            // before it refreshes.
                            int rewardDayIndex = ProfileMgr.FestivalLoginRwdProfile.GetActiveRewardDayIdx(out lefttimeToRefresh);
                            for (int i = 0, imax = act.rewardList.Count; i < imax; ++i)
                            {
                                int peroid = i + 1;
                                // Only the list position equal to rewardDayIndex can match, so
                                // this is true when that day lies within 1..rewardList.Count and
                                // its refresh time is at or below 0.
                                if (peroid == rewardDayIndex && lefttimeToRefresh <= 0) //在当前时段可领奖
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
                case "BigFight":
                    {
                        var act = CfgDataCollection.GetBigFightRwdCfgData().GetActivePeriod(nowTime);
                        if (act != null)
                        {
                            for (int i = 0, imax = act.taskList.Count; i < imax; ++i)
                            {
                                if (ProfileMgr.BigFightRwdProfile.GetActivePeriodTaskState(i) == RewardTaskState.CanReceive)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
                case "DailyCharge":
                    {
                        var act = CfgDataCollection.GetDailyRechargeRwdCfgData().GetActivePeriod(nowTime);
                        if (act != null)
                        {
                            for (int i = 0, imax = act.taskList.Count; i < imax; ++i)
                            {
                                if (ProfileMgr.DailyRechargeRwdProfile.GetActivePeriodTaskState(i) == RewardTaskState.CanReceive)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
                case "SumCharge":
                    {
                        var act = CfgDataCollection.GetSumRechargeRwdCfgData().GetActivePeriod(nowTime);
                        if (act != null)
                        {
                            for (int i = 0, imax = act.taskList.Count; i < imax; ++i)
                            {
                                if (ProfileMgr.SumRechargeRwdProfile.GetActivePeriodTaskState(i) == RewardTaskState.CanReceive)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
                case "DailyConsume":
                    {
                        var act = CfgDataCollection.GetDailyConsumeRwdCfgData().GetActivePeriod(nowTime);
                        if (act != null)
                        {
                            for (int i = 0, imax = act.taskList.Count; i < imax; ++i)
                            {
                                if (ProfileMgr.DailyConsumeRwdProfile.GetActivePeriodTaskState(i) == RewardTaskState.CanReceive)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
                case "SumConsume":
                    {
                        var act = CfgDataCollection.GetSumConsumeRwdCfgData().GetActivePeriod(nowTime);
                        if (act != null)
                        {
                            for (int i = 0, imax = act.taskList.Count; i < imax; ++i)
                            {
                                if (ProfileMgr.SumConsumeRwdProfile.GetActivePeriodTaskState(i) == RewardTaskState.CanReceive)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
                case "DailyPeriod":
                    {
                        // Unlike the dated cases, every period from config is checked, not just
                        // the one active now.
                        var act = CfgDataCollection.GetDailyPeriodRwdCfgData().GetAllPeriod();
                        if (act != null)
                        {
                            using (var mer = act.GetEnumerator())
                            {
                                while (mer.MoveNext())
                                {
                                    var active = mer.Current;
                                    if (ProfileMgr.DailyPeriodRwdProfile.GetPeriodState(active.id) == DailyPeriodRwdState.CanReceive)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                        break;
                    }
                case "DailyShare":
                    {
                        // No config lookup here; the share profile's own active-period state
                        // decides.
                        if (ProfileMgr.DailyShareProfile.GetActivePeriodTaskState() == RewardTaskState.CanReceive)
                        {
                            return true;
                        }
                        break;
                    }
                case "FestivalShare":
                    {
                        var act = CfgDataCollection.GetFestivalShareCfgData().GetActivePeriod(nowTime);
                        if (act != null)
                        {
                            if (ProfileMgr.FestivalShareProfile.GetActivePeriodTaskState() == RewardTaskState.CanReceive)
                            {
                                return true;
                            }
                        }
                        break;
                    }
                case "FestivalExchange":
                    {
                        var act = CfgDataCollection.GetFestivalExchangeCfgData().GetActivePeriod(nowTime);
                        if (act != null)
                        {
                            for (int i = 0; i < act.voucherList.Count; ++i)
                            {
                                var voucher = act.voucherList[i];
                                int voucherId = voucher.voucherId;
                                int curTimes = ProfileMgr.FestivalExchangeProfile.GetExchangeTimes(voucherId);
                                // A voucher qualifies when it has exchanges left and the
                                // repository holds enough of every required resource; the first
                                // qualifying voucher returns true.
                                if(curTimes < voucher.maxExchangeTimes) {
                                    bool canEcchange = true;
                                    foreach(var req in voucher.fromRes) {
                                        if(!ProfileMgr.RepositoryProfile.IsEnough(req.ID, req.Amount)) {
                                            canEcchange = false;
                                            break;
                                        }
                                    }
                                    if(canEcchange) {
                                        return true;
                                    }
                                }
                            }
                        }
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// 有活动有红点显示
        /// </summary>
        /// <returns><c>true</c>, if any OA reward was gotten, <c>false</c> otherwise.</returns>
        public bool HasAnyOAReward()
        {
            // Builds an ActivityInfo for each ActivityType value 0 to 12 and keeps those with id
            // above 0. For each kept activity it returns true when a reward is claimable or its
            // current period was never stored with StoreOa.
            var dataList = new List<ActivityInfo>();
            var showList = new List<ActivityInfo>();
            // Only values 0 to 12 are covered; an ActivityType above 12 is not checked unless this
            // count grows.
            int total = 13;
            for (int i = 0; i < total; ++i)
            {
                var atype = (ActivityType)i;
                var item = new ActivityInfo(atype);
                dataList.Add(item);
            }
            foreach (var item in dataList)
            {
                if (item.id > 0)
                {
                    showList.Add(item);
                }
            }
            for (int i = 0, imax = showList.Count; i < imax; ++i)
            {
                var item = showList[i];
                // The string form of item.type is used both as the HasRewardToReceive case label
                // and as the IsNewOa key, so it must match those case strings.
                string typeStr = item.type + "";
                if (HasRewardToReceive(typeStr) || IsNewOa(typeStr, item.periodId))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 活动公告
        public bool HasNewBullet()
        {
            // True while any bulletin that needs displaying has not been marked checked.
            var list = ProfileMgr.BulletinProfile.GetAllNeedDisplayBulletin();
            foreach(var item in list) {
                bool isChecked = ProfileMgr.BulletinProfile.IsBulletinChecked(item.id);
                if(!isChecked) {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 新选机
        /// <summary>
        /// Reads "LastCanChoosePlanes" only when the key exists; each element's string form is
        /// parsed with int.Parse.
        /// </summary>
        private void LoadLastCanChoosePlanes()
        {
            lastCanChoosePlanes.Clear();
            if(ProfileMgr.LocalUserProfile.Prefs.HasKey("LastCanChoosePlanes")) {
                string json_arrystr = ProfileMgr.LocalUserProfile.Prefs.GetString("LastCanChoosePlanes");
                var jb = Json.Deserialize(json_arrystr) as List<object>;
                foreach (var item in jb)
                {
                    lastCanChoosePlanes.Add(int.Parse(item + ""));
                }
            }
        }

        /// <summary>
        /// Looks only at owned planes not yet seen. With PlaneCategory.None, any one of them gives
        /// true; otherwise the plane's category is looked up and must equal cat. Example: an unseen
        /// fighter does not count when cat names another category.
        /// </summary>
        public bool HasNewCanChoosePlane(PlaneCategory cat = PlaneCategory.None)
        {
            var list = ProfileMgr.PlaneProfile.OwnerPlanes;
            for(int i = 0, imax = list.Count; i < imax; ++i) {
                int planeId = list[i];
                if(!lastCanChoosePlanes.Contains(planeId)) {
                    if(cat != PlaneCategory.None) {
                        var planeCategory = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(planeId);
                        if(planeCategory == cat) {
                            return true;
                        }
                    } else {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsNewCanChoosePlane(int planeId)
        {
            // Per-plane check: any plane never stored counts as new.
            return !lastCanChoosePlanes.Contains(planeId);
        }

        /// <summary>
        /// Adds every owned plane to the in-memory seen list, but the pref receives the current
        /// owned list itself. After a reload, the cache holds exactly the planes that were owned at
        /// the last store.
        /// </summary>
        public void StoreCurrentCanChoosePlanes()
        {
            var list = ProfileMgr.PlaneProfile.OwnerPlanes;
            for (int i = 0, imax = list.Count; i < imax; ++i)
            {
                var planeId = list[i];
                if(!lastCanChoosePlanes.Contains(planeId)) {
                    lastCanChoosePlanes.Add(planeId);
                }
            }
            string json_arrystr = Json.Serialize(list);
            ProfileMgr.LocalUserProfile.Prefs.SetString("LastCanChoosePlanes", json_arrystr);
        }

        #endregion
    }
}

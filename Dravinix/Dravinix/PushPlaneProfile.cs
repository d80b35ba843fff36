/*
 * Manages the daily rotation of push planes: which unowned planes (up to three) are currently
 * offered, which have ever been offered, and which the player has already been shown. LoadProfile
 * reads server JSON (the refresh time, the last pushed plane and the current planes with a bought
 * flag) plus two local prefs lists, then records the current set as seen. Once TimeToNextRefresh
 * reaches zero, RefreshPushPlane rotates through the eligible planes sorted by PushOrder, starting
 * after the last one pushed, saves the ever-pushed list and sends the new set to the server.
 * PurchasePushPlane updates local state, sends the purchase and runs the UI follow-up on the
 * calling synchronization context.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Dravinix
{
    public class PushPlaneProfile : IPushPlaneProfile
    {
        /// <summary>
        /// Maps a plane id to 0 while it is offered and not bought, and to 1 once it is bought
        /// through PurchasePushPlane. Only entries with 0 count as current push planes.
        /// </summary>
        private Dictionary<int,int> currentPushPlaneDic = new Dictionary<int, int>();

        /// <summary>
        /// Server timestamp of the last refresh. It stays 0 until it is loaded or a refresh
        /// happens.
        /// </summary>
        private double lastPushTime;

        // 上一次推送的最后一架飞机
        // 用于刷新推送
        private int lastPushPlane;

        // 曾经推送过的飞机, 用于重复推送
        private List<int> everPushPlanes = new List<int>();

        // 上一次推送的飞机, 用于提示New
        private List<int> lastPushPlanes = new List<int>();

        /// <summary>
        /// The local lists load before the server data because CheckNewPushPlane, at the end,
        /// compares the current planes against lastPushPlanes.
        /// </summary>
        public void LoadProfile(string content)
        {
            currentPushPlaneDic.Clear();
            lastPushTime = 0;

            //  加载推送飞机历史
            LoadEverPushPlanes();
            //加载指定飞机推送历史, 用于提示New
            LoadLastPushPlanes();
            try
            {
                Dictionary<string, object> dic = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
                if (dic != null)
                {
                    // Reads the keys "tm" (last refresh time), "pl" (last pushed plane) and
                    // "planes" (id to bought flag). Missing keys fall back to 0 or null.
                    lastPushTime = DataUtil.TryGetDouble(dic, "tm", 0);
                    lastPushPlane = DataUtil.TryGetInt(dic, "pl", 0);
                    Dictionary<string, object> planeDic = DataUtil.TryGetDictionary(dic, "planes");
                    if (planeDic != null)
                    {
                        foreach (var kvp in planeDic)
                        {
                            // Convert.ToInt32 throws on a non-numeric key or value. The catch logs
                            // the error and keeps the entries read so far.
                            int planeId = Convert.ToInt32(kvp.Key);
                            currentPushPlaneDic[planeId] = Convert.ToInt32(kvp.Value);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e.StackTrace);
            }

            // Runs even after a parse failure, against whatever data was loaded.
            CheckNewPushPlane();
        }

        // 距离下次刷新时间
        public double TimeToNextRefresh()
        {
            // 注册当天的玩家不刷新
            DateTime createDate =
                TimeManager.UNIX_START.AddSeconds(Singleton<UserProfile>.Inst.CreateAtTimestamp);
            DateTime now = DateTime.Now;
            // Uses the local clock, DateTime.Now. A creation date in the current year and month
            // whose day is not before today returns 1, a positive value that makes
            // RefreshPushPlane skip.
            if (createDate.Year == now.Year && createDate.Month == now.Month && createDate.Day >= now.Day)
            {
                return 1;
            }

            // Shifts the last refresh time by the timezone, so the hour, minute and second read
            // below are in that shifted clock.
            DateTime lastRefresh = TimeManager.UNIX_START.AddSeconds(lastPushTime + TimeManager.Inst.Timezone);
            // 要多刷新时区补偿
            int secondsToday = (24*60*60) -
                               (lastRefresh.Hour*(60*60) + lastRefresh.Minute*60 + lastRefresh.Second);
            // For example, a shifted last refresh at 22:00:00 gives secondsToday = 86400 - 79200 =
            // 7200. The next refresh is then lastPushTime + 7200 + 86400, which is 26 hours later,
            // the second shifted midnight after the push. A lastPushTime of 0 yields a far past
            // timestamp, so the refresh is due at once.
            double nextRefreshTimestamp = lastPushTime + secondsToday + (1*24*60*60);
            double now0 = TimeManager.Inst.ServerTimestamp;
            // A positive result is seconds still to wait; zero or negative means a refresh is due.
            return nextRefreshTimestamp - now0;
        }

        public List<int> GetCurrentPushPlanes()
        {
            List<int>  ret = new List<int>();

            // Returns only the planes that are not yet bought, in dictionary enumeration order.
            foreach (var pushPlaneId in currentPushPlaneDic.Keys)
            {
                if (currentPushPlaneDic[pushPlaneId] == 0)
                {
                    ret.Add(pushPlaneId);
                }
            }

            return ret;
        }

        public List<int>  GetEverPushPlanes()
        {
            // Returns the live list, so a caller's changes alter this profile's state and what
            // SaveEverPushPlanes later writes.
            return everPushPlanes;
        }

        private List<PlaneEtcInfo> GetAllCanPushPlane()
        {
            List<PlaneEtcInfo> ret = new List<PlaneEtcInfo>();

            List<PlaneEtcInfo> cfgs = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetAllPlaneEtcInfo();
            foreach (PlaneEtcInfo cfg in cfgs)
            {
                // A plane is eligible only if it is push-limited, unlocked and not
                // special-blocked.
                if (cfg.AvailableLimit != PlaneAvailableLimit.push)
                {
                    continue;
                }

                // 检查解锁
                bool unlocked = ProfileUtils.CheckPlaneUnlocked(cfg.UnlockType, cfg.UnlockArg);
                if (!unlocked)
                {
                    continue;
                }

                if (ProfileUtils.IsSpecialPushPlaneBlocked(cfg.Id))
                {
                    continue;
                }

                ret.Add(cfg);
            }

            // 按照order大小排序。
            ret.Sort(
                (PlaneEtcInfo x, PlaneEtcInfo y) =>
                {
                    // Sorts by ascending PushOrder. List.Sort is not stable, so planes with equal
                    // PushOrder have no fixed relative order.
                    return x.PushOrder - y.PushOrder;
                }
            );

            return ret;
        }

        // 选择
        // 从lastPushPlane下一个机型开始。
        // 循环取.
        private List<int>  SelectCurrentPushPlanes(List<PlaneEtcInfo> pushList, int tmpLastPushPlane)
        {
            // Rotates the list to start just after the last pushed plane. For example, with ids A,
            // B, C, D, E and last C, the order is D, E, A, B, C; if E is owned, the result is D,
            // A, B. An id that is not found leaves the index at -1, so the first loop takes the
            // whole list and the second adds nothing.
            int lastPushPlaneIndex = -1;
            for (int i = 0; i < pushList.Count; i++)
            {
                if (pushList[i].Id == tmpLastPushPlane)
                {
                    lastPushPlaneIndex = i;
                    break;
                }
            }

            List<PlaneEtcInfo> ret0 = new List<PlaneEtcInfo>();
            for (int i = (lastPushPlaneIndex + 1); i < pushList.Count; i++)
            {
                ret0.Add(pushList[i]);
            }
            for (int i = 0; i <= lastPushPlaneIndex; i++)
            {
                ret0.Add(pushList[i]);
            }

            // 已经拥有的飞机不推。
            List<int> ret = new List<int>();
            for (int i = 0; i < ret0.Count; i++)
            {
                if (!ProfileMgr.PlaneProfile.OwnerPlanes.Contains(ret0[i].Id))
                {
                    ret.Add(ret0[i].Id);
                    // Stops at three planes. The last pushed plane comes at the end of the
                    // rotation, so it repeats only when fewer than three others are unowned.
                    if (ret.Count >= 3)
                    {
                        break;
                    }
                }
            }

            return ret;
        }

        public void RefreshPushPlane()
        {
            double nextSecs = TimeToNextRefresh();
            if (nextSecs > 0)
            {
                return;
            }

            // The refresh time is set before selection, so an empty selection still waits for the
            // next refresh day.
            lastPushTime = TimeManager.Inst.ServerTimestamp;

            List<PlaneEtcInfo> timeOrderList = GetAllCanPushPlane();
            List<int>  pushPlanes = SelectCurrentPushPlanes(timeOrderList, lastPushPlane);
            if (pushPlanes.Count > 0)
            {
                // The last selected plane becomes the rotation start for next time. It stays
                // unchanged when nothing was selected.
                lastPushPlane = pushPlanes[pushPlanes.Count - 1];
            }

            // Replaces the whole set, so the bought flags of the previous set are dropped.
            currentPushPlaneDic.Clear();
            foreach (int pushPlaneId in pushPlanes)
            {
                currentPushPlaneDic[pushPlaneId] = 0;

                if (!everPushPlanes.Contains(pushPlaneId))
                {
                    everPushPlanes.Add(pushPlaneId);
                }
            }

            // lastPushPlanes is not touched here, so HasNewPushPlane reports the new set until
            // CheckNewPushPlane runs.
            SaveEverPushPlanes();

            // The request result is not awaited. Local state has already changed, whatever the
            // server replies.
            Client.Request("RefreshPushPlane",
                MiniJSON.Json.Serialize(pushPlanes)
                );
        }

        // 0 未推送
        // 1 当前推送
        // 2 当前推送 已购买
        // 3 曾经推送
        public int GetPlanePushStatus(int planeId)
        {
            int ret = 0;

            // A current entry takes priority over the ever list, so a plane in both reports 1 or 2
            // rather than 3.
            if (currentPushPlaneDic.ContainsKey(planeId))
            {
                int tmp = currentPushPlaneDic[planeId];
                if (tmp == 0)
                {
                    ret = 1;
                }
                else
                {
                    ret = 2;
                }
            }
            else if (everPushPlanes.Contains(planeId))
            {
                ret = 3;
            }

            return ret;
        }

        public void PurchasePushPlane(int planeId)
        {
            int status = GetPlanePushStatus(planeId);
            PlaneEtcInfo cfg = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneEtcInfo(planeId);
            // Planes not found in config, or not push-limited, are rejected before any state
            // changes.
            if (cfg == null || cfg.AvailableLimit != PlaneAvailableLimit.push)
            {
                Debug.LogError("不是推送飞机, 不可以推送方式购买");
                return;
            }
            // Status 0 (never pushed) and status 2 (already bought) send nothing.
            if (status == 1 || status == 3)
            {
                // For a current plane, the bought flag is set and the plane is removed from the
                // ever list before the server replies, and neither change is reverted if the
                // request fails. The removal reaches prefs only when RefreshPushPlane next saves.
                if (status == 1)
                {
                    // 购买过了
                    currentPushPlaneDic[planeId] = 1;
                    everPushPlanes.Remove(planeId);
                }
                // The continuation is scheduled on the synchronization context captured at this
                // call, so the UI work in the handler runs on the caller's thread.
                Client.Request("PurchasePushPlane",  planeId, status).ContinueWith(
                    t =>
                    {
                        
                        try
                        {
                            // If the request faulted, reading t.Result rethrows the failure as an
                            // AggregateException, which is caught and logged.
                            JsonRPCResult ret = t.Result;
                            if (ret.Success)
                            {
                                HandleAfter_PurchasePushPlane(planeId);
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e.StackTrace);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext()
                );
            }
        }

        /// <summary>
        /// Runs only after a successful purchase: it shows a tip, notifies Han.Inst, hides the
        /// plane buy page if it is shown, broadcasts the coat update and reports the purchase.
        /// </summary>
        private void HandleAfter_PurchasePushPlane(int planeId)
        {
            TipsMar.Inst.Create(LanguageManager.GetValue("YouGetPlane", LocalizeUtils.GetPlaneName(planeId)), TipsType.CommonBuy);
            Han.Inst.NotifyNewPlaneParticleReady(planeId, false);

            AbstractPage page = PageMgr.GetPage("Hypermarket_Plane_BuyPage");
            if (page != null && page.Shown)
            {
                page.Hide();
            }


            Messenger<int>.Broadcast("UpdateActiveCoat", planeId);

            // The config is looked up again here; PurchasePushPlane already checked that it
            // exists.
            GA.GameAnalysis.GA_PurchasePlane(CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneEtcInfo(planeId).Price, planeId, 1);
        }

        /// <summary>
        /// Keeps only the stored ids that config still marks as push-limited and unlocked. If the
        /// JSON is not a list, ret is null and the foreach throws; the catch leaves the list empty.
        /// </summary>
        private void LoadEverPushPlanes()
        {
            everPushPlanes.Clear();
            
            try
            {
                PlayerPrefsWithKeyWrapper prefs = ProfileMgr.LocalUserProfile.Prefs;
                string value = prefs.GetString("PushPlanes",string.Empty);
                if (!string.IsNullOrEmpty(value))
                {
                    List<object> ret = MiniJSON.Json.Deserialize(value) as List<object>;
                    foreach (object o in ret)
                    {
                        int planeId = Convert.ToInt32(o);
                        PlaneEtcInfo cfg = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneEtcInfo(planeId);
                        if (cfg != null && cfg.AvailableLimit == PlaneAvailableLimit.push)
                        {
                            bool unlocked = ProfileUtils.CheckPlaneUnlocked(cfg.UnlockType, cfg.UnlockArg);
                            if (unlocked)
                            {
                                everPushPlanes.Add(planeId);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debugger.LogError("解析本地存档,已推送飞机出错: " + e.StackTrace);
            }
        }

        private void SaveEverPushPlanes()
        {
            PlayerPrefsWithKeyWrapper prefs = ProfileMgr.LocalUserProfile.Prefs;
            // Overwrites the whole stored list with a JSON array of the current ids.
            prefs.SetString("PushPlanes", MiniJSON.Json.Serialize(everPushPlanes));
        }

        /// <summary>
        /// Applies the same filtering as LoadEverPushPlanes, reading the "LastPushPlanes" key
        /// instead.
        /// </summary>
        private void LoadLastPushPlanes()
        {
            lastPushPlanes.Clear();
            
            try
            {
                PlayerPrefsWithKeyWrapper prefs = ProfileMgr.LocalUserProfile.Prefs;
                string value = prefs.GetString("LastPushPlanes",string.Empty);
                if (!string.IsNullOrEmpty(value))
                {
                    List<object> ret = MiniJSON.Json.Deserialize(value) as List<object>;
                    foreach (object o in ret)
                    {
                        int planeId = Convert.ToInt32(o);
                        PlaneEtcInfo cfg = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneEtcInfo(planeId);
                        if (cfg != null && cfg.AvailableLimit == PlaneAvailableLimit.push)
                        {
                            bool unlocked = ProfileUtils.CheckPlaneUnlocked(cfg.UnlockType, cfg.UnlockArg);
                            if (unlocked)
                            {
                                lastPushPlanes.Add(planeId);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debugger.LogError("解析本地存档,上次推送飞机出错: " + e.StackTrace);
            }
        }

        private void SaveLastPushPlanes()
        {
            PlayerPrefsWithKeyWrapper prefs = ProfileMgr.LocalUserProfile.Prefs;
            prefs.SetString("LastPushPlanes", MiniJSON.Json.Serialize(lastPushPlanes));
        }

        // 检查是否有新的推送飞机, 有则记录下来用于提示New.
        public void CheckNewPushPlane()
        {
            // lastPushPlanes is overwritten with the current set only when something new appeared.
            // After that, HasNewPushPlane is false until the current set changes.
            if (HasNewPushPlane())
            {
                lastPushPlanes = GetCurrentPushPlanes();
                SaveLastPushPlanes(); //下次启动不重复提示.
            }
        }

        public bool HasNewPushPlane()
        {
            // Returns true when any unbought current plane is missing from lastPushPlanes. An
            // empty current set returns false, and planes that have left the current set are
            // ignored.
            List<int> currentPushPlanes = GetCurrentPushPlanes();
            for (int i = 0, iMax = currentPushPlanes.Count; i < iMax; i++)
            {
                if (!lastPushPlanes.Contains(currentPushPlanes[i]))
                {
                    return true;
                }
            }
            return false;
        }
    }

}

/*
 * Keeps three things per plane: the coats owned, the active coat and the owned coats the player
 * has already seen. Owned lists come from server JSON in Load and gain a coat locally on purchase.
 * The active coat and the seen lists live in local prefs, under "_c" plus the plane id and under
 * "OwnCoats". GetOwnedCosts creates a plane's list on first access holding its default coat, so
 * every ownership check treats the default as owned. A coat counts as new when it is owned, is not
 * the default and is not yet in the seen list.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using System;
using System.Threading.Tasks;

namespace Dravinix
{
    public class CoatProfile : JsonProfile, ICoatProfile
    {
        /// <summary>
        /// Maps plane id to owned coat ids; GetOwnedCosts adds entries lazily.
        /// </summary>
        private Dictionary<int, List<int>> ownedCoatDic = new Dictionary<int, List<int>>();
        public const int NullCoatId = 0;

        protected override void Load(string jsonContent)
        {
            // Cleared so a reload replaces the ownership data; the seen lists are reloaded after
            // parsing even when parsing throws.
            ownedCoatDic.Clear();

            try
            {
                var jsonDict = Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (jsonDict == null) return;

                foreach(var kvpair in jsonDict)
                {
                    int planeId = 0;
                    // Keys must be plane ids written as integer strings; other keys, and values
                    // that are not lists, are skipped.
                    if(!int.TryParse(kvpair.Key, out planeId)) continue;

                    var rawCoatIdList = kvpair.Value as List<object>;
                    if(rawCoatIdList == null) continue;

                    // Starting from GetOwnedCosts puts the plane's default coat in the list before
                    // the server's ids are merged in, with duplicates skipped.
                    var ownedCoats = GetOwnedCosts(planeId);
                    foreach(var rawCoatId in rawCoatIdList)
                    {
                        int coatId = Convert.ToInt32(rawCoatId);
                        if(!ownedCoats.Contains(coatId))
                        {
                            ownedCoats.Add(coatId);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Debug.LogError("数据载入错误," + e.StackTrace);
                Debug.LogError(GetType() + " => " + jsonContent);
            }

            LoadLastOwnCoat();
        }

        private List<int> GetOwnedCosts(int planeId)
        {
            List<int> coatIdOwned = null;
            ownedCoatDic.TryGetValue(planeId, out coatIdOwned);
            if (coatIdOwned == null)
            {
                int defaultCoatId = CfgDataCollection.GetCoatCfgData().GetDefaultCoat(planeId);
                coatIdOwned = new List<int>() { defaultCoatId };
                ownedCoatDic[planeId] = coatIdOwned;
            }

            return coatIdOwned;
        }

        public int GetActiveCoat(int planeId)
        {
            // Plane id 0 returns 0, the same value as NullCoatId, without reading prefs or config.
            if (planeId == 0) return 0;

            int defaultCoatId = CfgDataCollection.GetCoatCfgData().GetDefaultCoat(planeId);
            // An unset pref falls back to the default coat. A stored coat that is no longer owned
            // also falls back: a stored 12 missing from the owned list returns the default.
            int activeCoat = ProfileMgr.LocalUserProfile.Prefs.GetInt("_c" + planeId, defaultCoatId);
            if (IsCoatAvailable(planeId, activeCoat))
            {
                return activeCoat;
            }
            else
            {
                return defaultCoatId;
            }
        }

        public bool SetActiveCoat(int planeId, int coatId, bool noTip = false)
        {
            // A coat that is not owned is rejected with false, and no pref, tip or broadcast
            // happens.
            if(IsCoatAvailable(planeId, coatId))
            {
                ProfileMgr.LocalUserProfile.Prefs.SetInt("_c" + planeId, coatId);
                if (!noTip)
                {
                    MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("YouChangePainting", LocalizeUtils.GetCoatName(coatId)), TipsType.Common);
                }
                Messenger<int>.Broadcast("UpdateActiveCoat", planeId);
                return true;
            }
            return false;
        }

        public void PurchaseCoatCommon(int planeId, int coatId)
        {
            // The coat joins the owned list before the request is sent, so IsCoatAvailable reports
            // it at once, before the server answers.
            var ownedList = GetOwnedCosts(planeId);
            if (!ownedList.Contains(coatId))
            {
                ownedList.Add(coatId);
            }

            Client.Request("PurchaseCoatCommon", planeId, coatId).ContinueWith(task =>
            {
                try
                {
                    if (task.Result.Success)
                    {
                        HandleAfter_PurchaseCoatCommon(planeId, coatId);
                    }
                }
                catch(Exception e)
                {
                    Debug.LogError(e.StackTrace);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void HandleAfter_PurchaseCoatCommon(int planeId, int coatId)
        {
            MonoSingleton<TipsMar>.Inst.Create("PurchasePaintingSuc", TipsType.CommonBuy);
            // On success the coat is made active with noTip set, because the purchase tip has just
            // been shown.
            if (IsCoatAvailable(planeId, coatId))
            {
                ProfileMgr.CoatProfile.SetActiveCoat(planeId, coatId, true);
            }
            Messenger<int>.Broadcast("UpdateActiveCoat", planeId);
            var refitPage = PageMgr.GetPage("RefitPage") as VelviVo.RefitPage;
            // With the refit page on screen, the new-coat effect plays there; otherwise the main
            // page records the coat for its new-coat marker.
            if(refitPage != null && refitPage.Shown)
            {
                Singleton<ParticleControllerUtil>.Inst.Play("NewCoat");
            }
            else
            {
                //V4.0.0 购买皮肤后，进入到机库要有新皮肤小红点及动效提示。
                var mainPage = PageMgr.GetPage("MainPage") as VelviVo.MainPage;
                if (mainPage != null)
                {
                    mainPage.RecordNewCoat(coatId);
                }
            }

            //GA
            var item = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(coatId);
            // Analytics receive the coat's configured price type and price value.
            GA.GameAnalysis.GA_PurchasePlaneCoat(new ResCost(item.priceType, item.priceValue), coatId);
        }

        public List<int> GetAllOwendCoats()
        {
            List<int> allOwned = new List<int>();
            // Flattens every plane's list, including the default coats added by GetOwnedCosts; a
            // coat id owned under two planes appears twice.
            foreach(var coatListInPlane in ownedCoatDic.Values)
            {
                foreach(int coatId in coatListInPlane)
                {
                    allOwned.Add(coatId);
                }
            }
            return allOwned;
        }

        public bool IsCoatAvailable(int planeId, int coatId)
        {
            // Querying a plane not yet seen creates its list holding the default coat.
            var ownedList = GetOwnedCosts(planeId);
            return ownedList.Contains(coatId);
        }

        private void LoadLastOwnCoat()
        {
            lastOwnCoatDic.Clear();
            // The seen lists are JSON mapping plane id strings to arrays of coat ids, as written
            // by SetNewOwnCoatChecked.
            string strContent = ProfileMgr.LocalUserProfile.Prefs.GetString("OwnCoats", string.Empty);
            if (!string.IsNullOrEmpty(strContent))
            {
                try
                {
                    var jsonDict = Json.Deserialize(strContent) as Dictionary<string, object>;
                    // A bad key or value drops into the empty catch, which keeps the planes read
                    // before it.
                    foreach (var kvpair in jsonDict)
                    {
                        int planeId = int.Parse(kvpair.Key);
                        var coatIdList = new List<int>();
                        var coatIdListObj = DataUtil.TryGetList(jsonDict, kvpair.Key);
                        foreach (var coatIdObj in coatIdListObj)
                        {
                            int coatId = Convert.ToInt32(coatIdObj);
                            coatIdList.Add(coatId);
                        }
                        lastOwnCoatDic.Add(planeId, coatIdList);
                    }
                }
                catch(Exception)
                {
                }
            }
        }
        
        /*
        V.4.0.0
        新皮肤小红点：
        1、进入界面后计入已查看的皮肤数组；
        2、拥有并为已浏览过的皮肤不出小红点；
        */
        // 新皮肤小红点
        private Dictionary<int, List<int>> lastOwnCoatDic = new Dictionary<int, List<int>>();

        public bool IsDefaultCoat(int planeId, int coatId)
        {
            return ( coatId == CfgDataCollection.GetCoatCfgData().GetDefaultCoat(planeId) );
        }

        public bool HasNewOwnCoat(int planeId)
        {
            var ownedList = GetOwnedCosts(planeId);
            foreach (int coatId in ownedList)
            {
                if( IsNewOwnCoat(planeId, coatId) )
                    return true;
            }
            return false;
        }

        public bool IsNewOwnCoat(int planeId, int coatId)
        {
            // Default coats are never flagged as new.
            if(IsDefaultCoat(planeId, coatId))
                return false;

            if (IsCoatAvailable(planeId, coatId))
            {
                // An owned coat is new if its plane has no seen list or the list lacks that coat.
                if (!lastOwnCoatDic.ContainsKey(planeId))
                {
                    return true;
                }
                else
                {
                    List<int> coatIdList = lastOwnCoatDic[planeId];
                    if (!coatIdList.Contains(coatId))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        public void SetNewOwnCoatChecked(int planeId, int coatId)
        {
            // Default coats and coats not owned are ignored, so only owned non-default coats enter
            // the seen lists.
            if( IsDefaultCoat(planeId, coatId) )
                return;

            if (IsCoatAvailable(planeId, coatId))
            {
                if (!lastOwnCoatDic.ContainsKey(planeId))
                {
                    lastOwnCoatDic.Add(planeId, new List<int>());
                }

                List<int> coatIdList = lastOwnCoatDic[planeId];

                if (!coatIdList.Contains(coatId))
                {
                    coatIdList.Add(coatId);

                    // The whole dictionary is written back to prefs, and only when a coat is added
                    // for the first time.
                    ProfileMgr.LocalUserProfile.Prefs.SetString("OwnCoats", MiniJSON.Json.Serialize(lastOwnCoatDic));
                }
            }
        }
    }

}

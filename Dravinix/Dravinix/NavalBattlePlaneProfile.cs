/*
 * Holds the planes picked for each naval battle mission and plane category, plus a separate
 * wingman list kept only in memory. Picks live in lists in recordDic keyed by mission and
 * category, and each ChoosePlane mirrors the list as JSON into local user prefs. LoadProfile walks
 * every configured mission and level and reloads each distinct key's saved ids. It keeps only
 * owned planes that pass CanChoosePlane. Wingman picks are checked against the mission picks so a
 * plane is not used in both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    public class NavalBattlePlaneProfile : INavalBattlePlaneProfile
    {
        /// <summary>
        /// IsEnoughPlaneCnt requires at least this many picks in a list.
        /// </summary>
        private const int NEED_PLANE_CNT = 3;
        private const string LocalRecordKey = "NBCP_";

        private Dictionary<string, List<int>> recordDic = new Dictionary<string, List<int>>();
        /// <summary>
        /// Not written to prefs; it changes only through WingmanChoosePlane and ClearWingmanPlane.
        /// </summary>
        private List<int> wingmanPlaneList = new List<int>();
        public int WingmanPlaneCnt
        {
            get { return wingmanPlaneList.Count; }
        }

        public NavalBattlePlaneProfile()
        {
        }

        public void LoadProfile()
        {
            // Only mission picks are reset here; the wingman list keeps its contents.
            recordDic.Clear();
            //加载本地记录
            var hasKey = new List<string>();
            var missionCnt = CfgDataCollection.GetNavalBattleCfgData(true).MissionCnt;
            // Mission and level ids are treated as 1-based, and missing beans are skipped.
            for (int i = 1; i <= missionCnt; i++)
            {
                var bean = CfgDataCollection.GetNavalBattleCfgData(true).GetNavalBattleBean(i);
                if (bean == null)
                {
                    continue;
                }
                for (int j = 1; j <= bean.LevelCnt; j++)
                {
                    var levelBean = bean.GetLevelBean(j);
                    if (levelBean == null)
                    {
                        continue;
                    }
                    var key = GetKey(i, levelBean.planeCategory);
                    // Several levels of one mission can share a category, so each mission/category
                    // pair is loaded once. A second load would append the saved planes again.
                    if (!hasKey.Contains(key))
                    {
                        hasKey.Add(key);
                        var list = GetChoosedPlaneList(i, levelBean.planeCategory);
                        LoadToListAndValidate(i, levelBean.planeCategory, list);
                    }
                }
            }
        }

        /// <summary>
        /// Saved ids are replayed in order through ChoosePlane with their original index. Because
        /// ChoosePlane appends when the index is past the end, a rejected entry shifts later ones
        /// down. Example: saved [5, 9, 7] with 9 not owned gives [5, 7]. ChoosePlane also rewrites
        /// prefs, so the filtered list is what gets saved.
        /// </summary>
        private void LoadToListAndValidate(int missionID, PlaneCategory planeCategory, List<int> list)
        {
            var key = GetKey(missionID, planeCategory);
            //取出数据 并且验证其合法性
            var data = ProfileMgr.LocalUserProfile.Prefs.GetString(key, string.Empty);
            if (!string.IsNullOrEmpty(data))
            {
                var json = MiniJSON.Json.Deserialize(data);
                if (json is List<object>)
                {
                    var recordList = (List<object>) json;
                    for (int i = 0; i < recordList.Count; i++)
                    {
                        var planeId = 0;
                        // Entries that are not numeric parse to 0 and fail the planeId > 0 check.
                        int.TryParse(recordList[i].ToString(), out planeId);
                        if (planeId > 0 && ProfileMgr.PlaneProfile.ContainsPlane(planeId) &&
                            CanChoosePlane(planeId, missionID, planeCategory))
                        {
                            ChoosePlane(planeId, i, missionID, planeCategory);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 0 means the slot is empty.
        /// </summary>
        public int GetChoosePlane(int slotIdx, int missionID, PlaneCategory planeCategory)
        {
            var list = GetChoosedPlaneList(missionID, planeCategory);
            if (list.Count > slotIdx)
            {
                return list[slotIdx];
            }
            return 0;
        }

        /// <summary>
        /// Overwrites an existing slot, otherwise appends at the end whatever slotIdx is, so the
        /// list has no gaps. Category and duplicates are not checked here; CanChoosePlane covers
        /// those. Every successful call saves the whole list.
        /// </summary>
        public void ChoosePlane(int plane, int slotIdx, int missionID, PlaneCategory planeCategory)
        {
            var planeId = plane;
            if (!ProfileMgr.PlaneProfile.ContainsPlane(planeId))
            {
                Debug.LogError("No plane :" + plane);
                return;
            }
            var key = GetKey(missionID, planeCategory);
            var list = GetChoosedPlaneList(missionID, planeCategory);
            if (list.Count > slotIdx)
            {
                list[slotIdx] = plane;
            }
            else
            {
                list.Add(plane);
            }
            var searchP = key;
            ProfileMgr.LocalUserProfile.Prefs.SetString(searchP, MiniJSON.Json.Serialize(list));
        }

        public int GetChoosePlaneSlotIdx(int planeId, int missionID, PlaneCategory planeCategory)
        {
            var list = GetChoosedPlaneList(missionID, planeCategory);
            var slotIdx = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == planeId)
                {
                    slotIdx = i;
                    break;
                }
            }
            return slotIdx;
        }



        /// <summary>
        /// The plane needs config with a matching category. The basic plane may be picked again
        /// even if already in the list; any other plane only once per list.
        /// </summary>
        public bool CanChoosePlane(int planeId, int missionID, PlaneCategory planeCategory)
        {
            var canChoose = false;
            var planeEtcInfo = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneEtcInfo(planeId);
            if (planeEtcInfo != null && planeEtcInfo.Category == planeCategory)
            {
                var basicPlane = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetBasicPlane();
                //最基础飞机不受影响
                if (planeId == basicPlane)
                {
                    canChoose = true;
                }
                else if (!IsChoosedPlane(planeId, missionID, planeCategory))
                {
                    canChoose = true;
                }
            }
            return canChoose;
        }

        public bool IsChoosedPlane(int planeId, int missionID, PlaneCategory planeCategory)
        {
            if (planeId > 0)
            {
                var list = GetChoosedPlaneList(missionID, planeCategory);
                return list.Contains(planeId);
            }
            return false;
        }

        public bool IsEnoughPlaneCnt(int missionID, PlaneCategory planeCategory)
        {
            var cnt = GetChoosedPlaneCnt(missionID, planeCategory);
            return cnt >= NEED_PLANE_CNT;
        }

        public int GetChoosedPlaneCnt(int missionID, PlaneCategory planeCategory)
        {
            var list = GetChoosedPlaneList(missionID, planeCategory);
            return list.Count;
        }

        //僚机
        public void ClearWingmanPlane()
        {
            wingmanPlaneList.Clear();
        }
        public int GetWingmanChoosedPlane(int slotIdx)
        {
            if (wingmanPlaneList.Count > slotIdx)
            {
                return wingmanPlaneList[slotIdx];
            }
            return 0;
        }
        public bool IsWingmanChoosedPlane(int plane)
        {
            if (plane > 0)
            {
                return wingmanPlaneList.Contains(plane);
            }
            return false;
        }
        /// <summary>
        /// Rejects a plane already in the mission's picks or in the wingman list. Unlike
        /// CanChoosePlane, it does not check config or category.
        /// </summary>
        public bool CanWingmanChoosePlane(int planeId, int missionID, PlaneCategory planeCategory)
        {
            var canChoose = true;
            if(ProfileMgr.NavalBattlePlaneProfile.IsChoosedPlane(planeId, missionID, planeCategory) || IsWingmanChoosedPlane(planeId))
            {
                canChoose = false;
            }
            return canChoose;
        }
        /// <summary>
        /// Same overwrite-or-append rule as ChoosePlane, but nothing is saved.
        /// </summary>
        public void WingmanChoosePlane(int plane, int slotIdx)
        {
            var planeId = plane;
            if (!ProfileMgr.PlaneProfile.ContainsPlane(planeId))
            {
                Debug.LogError("No plane :" + plane);
                return;
            }
            if (wingmanPlaneList.Count > slotIdx)
            {
                wingmanPlaneList[slotIdx] = plane;
            }
            else
            {
                wingmanPlaneList.Add(plane);
            }
        }
        public int GetWingmanChoosePlaneSlotIdx(int planeId)
        {
            var slotIdx = -1;
            for (int i = 0; i < wingmanPlaneList.Count; i++)
            {
                if (wingmanPlaneList[i] == planeId)
                {
                    slotIdx = i;
                    break;
                }
            }
            return slotIdx;
        }


        /// <summary>
        /// Mission 2 with category S gives "NBCP_2_S", since the enum is appended by name.
        /// </summary>
        private string GetKey(int missionID, PlaneCategory planeCategory)
        {
            return LocalRecordKey + missionID + "_" + planeCategory;
        }
        /// <summary>
        /// Creates and stores an empty list on first access, so callers never get null, but lookups
        /// also add entries to recordDic.
        /// </summary>
        private List<int> GetChoosedPlaneList(int missionID, PlaneCategory planeCategory)
        {
            var key = GetKey(missionID, planeCategory);
            List<int> list = null;
            if (recordDic.ContainsKey(key))
            {
                list = recordDic[key];
            }
            if (list == null)
            {
                list = new List<int>();
                recordDic[key] = list;
            }
            return list;
        }
    }
}

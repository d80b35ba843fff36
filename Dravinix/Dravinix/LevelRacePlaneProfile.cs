// 关卡赛机型管理（带存档）

using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// Holds, per LevelRaceType, an ordered list of chosen plane ids where a plane's position is
    /// its slot index; the whole dictionary is serialized as JSON into local prefs under
    /// "LevelRacePlaneRecord" after each ChoosePlane and RemovePlane.
    /// </summary>
    public class LevelRacePlaneProfile: ILevelRacePlaneProfile
    {
        // 服务器没有对应的存档数据 这里改为本地存档
        private Dictionary<LevelRaceType, List<int>> planeDic = new Dictionary<LevelRaceType, List<int>>();


        public void LoadProfile()
        {
            // The lists are rebuilt through ChoosePlane, so each restored plane must pass the
            // ownership and CanChoosePlane checks, and each accepted plane rewrites the prefs
            // record.
            planeDic.Clear();

            string content = ProfileMgr.LocalUserProfile.Prefs.GetString("LevelRacePlaneRecord", string.Empty);
            if (string.IsNullOrEmpty(content)) 
            {
                return;
            }

            Dictionary<string, object> dataDic = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
            foreach (var item in dataDic)
            {
                // Keys are matched against LevelRaceType member names; unknown names and values
                // that are not lists are skipped.
                if (!System.Enum.IsDefined(typeof(LevelRaceType), item.Key)) 
                {
                    continue;
                }
                List<object> planeDataList = item.Value as List<object>;
                if (planeDataList==null) 
                {
                    continue;
                }
                LevelRaceType raceType = (LevelRaceType)System.Enum.Parse(typeof(LevelRaceType), item.Key);

                for (int i = 0; i < planeDataList.Count; i++)
                {
                    int plane = 0;
                    // Entries that fail to parse stay 0 and are dropped by the plane > 0 test.
                    int.TryParse(planeDataList[i].ToString(), out plane);

                    // 如果飞机正常，并且可以使用
                    if (plane > 0 && ProfileMgr.PlaneProfile.ContainsPlane(plane) && CanChoosePlane(raceType, plane))
                    {
                        // Because ChoosePlane appends when the slot is past the end, a dropped
                        // entry shifts later planes down: a saved [5, 0, 7] restores as [5, 7].
                        // Repeats of any plane but the basic one are dropped by CanChoosePlane.
                        ChoosePlane(plane,raceType,i);
                    }
                }
            }
        }

        public void ChoosePlane(int plane, LevelRaceType raceType, int slotIdx)
        {
            int planeId = plane;
            if (!ProfileMgr.PlaneProfile.ContainsPlane(planeId))
            {
                Debug.LogError("No plane :" + plane);
                return;
            }

            List<int> _planeList = GetPlaneList(raceType);

            // An existing slot is overwritten; any slot at or past the end appends, so slotIdx 4
            // on a two-item list lands in slot 2.
            if (_planeList.Count > slotIdx)
            {
                _planeList[slotIdx] = plane;
            }
            else
            {
                _planeList.Add(plane);
            }

            ProfileMgr.LocalUserProfile.Prefs.SetString("LevelRacePlaneRecord", MiniJSON.Json.Serialize(planeDic));
        }

        public void RemovePlane(LevelRaceType raceType, int slotIdx)
        {
            List<int> _planeList = GetPlaneList(raceType);
            // A slot past the end removes the last plane instead, and later planes shift down one
            // slot. An empty list removes nothing but is still saved.
            if (_planeList.Count > 0)
            {
                if (_planeList.Count > slotIdx)
                {
                    _planeList.RemoveAt(slotIdx);
                }
                else {
                    _planeList.RemoveAt(_planeList.Count-1);
                }
            }
            
            ProfileMgr.LocalUserProfile.Prefs.SetString("LevelRacePlaneRecord", MiniJSON.Json.Serialize(planeDic));
        }

        public int GetChoosePlane(LevelRaceType raceType,int slotIdx = 0)
        {
            // GetPlaneList adds an empty list for an unseen race type, so even this read changes
            // planeDic, and that entry is saved on the next write.
            List<int> _planeList = GetPlaneList(raceType);

            if (_planeList.Count > slotIdx)
            {
                return _planeList[slotIdx];
            }
            else {
                // 0 marks an empty slot; loading never restores a plane id of 0 or below.
                return 0;
            }
        }

        public bool IsChoosedPlane(LevelRaceType raceType,int plane)
        {
            if (plane>0)
            {
                List<int> _planeList = GetPlaneList(raceType);
                if (_planeList.Contains(plane))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsPlaneMatch(GameMode levelRaceMode, LevelRaceType raceType)
        {
            int useCount = 0;
            // Reads planeDic directly rather than through GetPlaneList, so an unseen race type is
            // not added here.
            if (planeDic.ContainsKey(raceType))
            {
                List<int> _planeList = planeDic[raceType];
                // 验证列表有效性 防止出现本地数值被串改的情况
                VerifyPlaneList(_planeList);

                // Unowned planes have just been removed from the in-memory list; prefs keep them
                // until the next ChoosePlane or RemovePlane.
                useCount = _planeList .Count;
            }

            // LEVEL_RACE needs at least three valid planes and LEVEL_RACE_X2 at least one; every
            // other mode returns false.
            if (levelRaceMode == GameMode.LEVEL_RACE)
            {
                return useCount >= 3;
            }
            else if (levelRaceMode == GameMode.LEVEL_RACE_X2)
            {
                return useCount >= 1;
            }

            return false;

        }

        public bool CanChoosePlane(LevelRaceType raceType, int planeId)
        {
            bool flag = false;

            // The basic plane may fill several slots of one race type; any other plane only if it
            // is not already in that type's list.
            int basicPlaneId = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetBasicPlane();
            if (planeId == basicPlaneId)
            {
                flag = true;
            }
            else if (!IsChoosedPlane(raceType,planeId))
            {
                flag = true;
            }

            return flag;
        }

        public int GetChoosePlaneSlotIdx(LevelRaceType raceType,int planeId)
        {
            // Returns the first slot holding the plane, or -1 when it is absent.
            int planeSlot = -1;
            List<int> _planeList = GetPlaneList(raceType);

            for (int i = 0; i < _planeList.Count; i++)
            {
                if (_planeList[i] == planeId) 
                {
                    planeSlot = i;
                   break;
                }
            }

            return planeSlot;
        }

        // 如果planeDic中对应raceType的list为空时，创建该list对象
        private List<int> GetPlaneList(LevelRaceType raceType)
        {
            // Returns the list instance stored in planeDic, so callers edit the saved state
            // directly.
            List<int> _planeList = null;
            if (planeDic.ContainsKey(raceType))
            {
                _planeList = planeDic[raceType];
            }
            else
            {
                _planeList = new List<int>();
                planeDic[raceType] = _planeList;
            }

            return _planeList;
        }

        // 验证列表有效 如果数据被串改 删掉无效数据
        private void VerifyPlaneList(List<int> planeList) 
        {
            if (planeList!=null)
            {
                int listIndex = 0;
                // The index advances only when a plane is kept, so a removal does not skip the
                // next item: in [3, 9, 4] with 9 unowned, index 1 is removed and 4 is then checked
                // at index 1.
                while (listIndex < planeList.Count)
                {
                    var planeId = planeList[listIndex];
                    if (!ProfileMgr.PlaneProfile.ContainsPlane(planeId))
                    {
                        planeList.RemoveAt(listIndex);
                    }
                    else
                    {
                        listIndex++;
                    }
                }
                
            }
        }

    }
}

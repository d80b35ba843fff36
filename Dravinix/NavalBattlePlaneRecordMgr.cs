/*
 * Keeps an ordered list of chosen plane names for each mission and plane category. The lists are
 * cached in recordDic and saved to the local profile as a JSON array under a key built from the
 * mission and category. Wingmen are kept in a separate list that is never saved.
 * LoadNavalBattleChoosePlane rebuilds the cache by replaying each saved name through ChoosePlane,
 * which both fills the list and writes it back. GetChoosedPlaneList creates an empty list on first
 * use, so lookups never meet null.
 */
using System.Collections.Generic;
using MiniJSON;
using Debug = MyDebug.Debug;

/// <summary>
/// The planes (by name) chosen for each naval battle mission and plane category, kept in the local
/// profile, and the wingmen of the coming battle, kept only in memory.
/// </summary>
public class NavalBattlePlaneRecordMgr
{
    // A mission and category is ready with this many chosen planes.
    private const int NEED_PLANE_CNT = 3;
    /// <summary>
    /// Keys join this prefix, the mission ID and the category's enum name, e.g. mission 3 gives
    /// "NBCP_3_" followed by that name.
    /// </summary>
    private const string LocalRecordKey = "NBCP_";

    private static NavalBattlePlaneRecordMgr _inst;

    public static NavalBattlePlaneRecordMgr Inst
    {
        // Created on first access and kept from then on.
        get { return _inst ?? (_inst = new NavalBattlePlaneRecordMgr()); }
    }

    private readonly Dictionary<string, List<string>> recordDic = new Dictionary<string, List<string>>();
    private readonly List<string> wingmanPlaneList = new List<string>();

    public int WingmanPlaneCnt
    {
        get { return wingmanPlaneList.Count; }
    }

    /// <summary>
    /// Reads the saved choices of every mission and category of the naval battle table; planes no
    /// longer owned, of another category or chosen twice are dropped.
    /// </summary>
    public void LoadNavalBattleChoosePlane()
    {
        // Cleared first, so loading replaces the cache rather than merging into it.
        recordDic.Clear();
        NavalBattleDataMgr dataMgr = DataMgrSingleton<NavalBattleDataMgr>.Inst;
        for (int missionID = 1; missionID <= dataMgr.MissionCnt; missionID++)
        {
            NavalBattleBean bean = dataMgr.GetNavalBattleBean(missionID);
            if (bean == null)
            {
                continue;
            }
            for (int lev = 1; lev <= bean.LevelCnt; lev++)
            {
                NavalBattleLevelBean levelBean = bean.GetLevelBean(lev);
                // Several levels may share a category. The ContainsKey check loads each mission
                // and category pair once, e.g. levels 1 and 2 of the same category load it only at
                // level 1.
                if (levelBean == null || recordDic.ContainsKey(GetKey(missionID, levelBean.planeCategory)))
                {
                    continue;
                }
                // Creates the empty entry, so later levels of this category are skipped even when
                // nothing was saved.
                GetChoosedPlaneList(missionID, levelBean.planeCategory);
                string data = LocalUserProfileManager.inst.GetString(GetKey(missionID, levelBean.planeCategory), string.Empty);
                List<object> saved = string.IsNullOrEmpty(data) ? null : Json.Deserialize(data) as List<object>;
                if (saved == null)
                {
                    continue;
                }
                for (int i = 0; i < saved.Count; i++)
                {
                    string plane = saved[i].ToString();
                    // CanChoosePlane checks the list as it is being rebuilt, so a second copy of a
                    // non-basic plane is dropped. Dropped entries leave the list shorter than the
                    // saved index, so a later plane appends: saved [A, X, B] with X dropped
                    // becomes [A, B].
                    if (PlaneRecordMgr.inst.ContainsPlane(plane) && CanChoosePlane(plane, missionID, levelBean.planeCategory))
                    {
                        // Each call saves the list again, so the profile ends up holding only the
                        // filtered list.
                        ChoosePlane(plane, i, missionID, levelBean.planeCategory);
                    }
                }
            }
        }
    }

    public string GetChoosePlane(int slotIdx, int missionID, PlaneCategory planeCategory)
    {
        List<string> list = GetChoosedPlaneList(missionID, planeCategory);
        // An empty string, not null, marks an unfilled slot.
        return list.Count > slotIdx ? list[slotIdx] : string.Empty;
    }

    /// <summary>
    /// A slot past the end appends, so the slots stay contiguous; every change is saved.
    /// </summary>
    public void ChoosePlane(string plane, int slotIdx, int missionID, PlaneCategory planeCategory)
    {
        if (!PlaneRecordMgr.inst.ContainsPlane(plane))
        {
            Debug.LogError("No plane :" + plane);
            return;
        }
        List<string> list = GetChoosedPlaneList(missionID, planeCategory);
        // With two planes chosen, slot 0 or 1 is replaced, while slot 5 becomes index 2.
        if (list.Count > slotIdx)
        {
            list[slotIdx] = plane;
        }
        else
        {
            list.Add(plane);
        }
        // The whole list is rewritten to the profile on every change.
        LocalUserProfileManager.inst.SetString(GetKey(missionID, planeCategory), Json.Serialize(list));
    }

    public int GetChoosePlaneSlotIdx(string plane, int missionID, PlaneCategory planeCategory)
    {
        return GetChoosedPlaneList(missionID, planeCategory).IndexOf(plane);
    }

    /// <summary>
    /// The basic plane may fill several slots; any other plane of the category only one.
    /// </summary>
    private bool CanChoosePlane(string plane, int missionID, PlaneCategory planeCategory)
    {
        PlaneEtcInfoMgr infoMgr = DataMgrSingleton<PlaneEtcInfoMgr>.Inst;
        PlaneEtcInfo info = infoMgr.GetPlaneEtcInfo(plane);
        // Unknown planes and planes of another category are refused.
        if (info == null || info.Category != planeCategory)
        {
            return false;
        }
        // The duplicate check reads the current list, so the basic plane may fill every slot.
        return plane == infoMgr.GetBasicPlane() || !IsChoosedPlane(plane, missionID, planeCategory);
    }

    public bool IsChoosedPlane(string plane, int missionID, PlaneCategory planeCategory)
    {
        // Null or empty never counts as chosen, matching the empty string GetChoosePlane returns
        // for an unfilled slot.
        return !string.IsNullOrEmpty(plane) && GetChoosedPlaneList(missionID, planeCategory).Contains(plane);
    }

    public bool IsEnoughPlaneCnt(int missionID, PlaneCategory planeCategory)
    {
        // Counts slots, not distinct planes, so three copies of the basic plane are enough.
        return GetChoosedPlaneList(missionID, planeCategory).Count >= NEED_PLANE_CNT;
    }

    // 僚机
    public void ClearWingmanPlane()
    {
        // The wingman list is shared by all missions and categories and lives only in memory.
        wingmanPlaneList.Clear();
    }

    public string GetWingmanChoosedPlane(int slotIdx)
    {
        return wingmanPlaneList.Count > slotIdx ? wingmanPlaneList[slotIdx] : string.Empty;
    }

    public bool IsWingmanChoosedPlane(string plane)
    {
        return !string.IsNullOrEmpty(plane) && wingmanPlaneList.Contains(plane);
    }

    public void WingmanChoosePlane(string plane, int slotIdx)
    {
        if (!PlaneRecordMgr.inst.ContainsPlane(plane))
        {
            Debug.LogError("No plane :" + plane);
            return;
        }
        // Uses the same append rule as ChoosePlane, but has no category or duplicate check and
        // saves nothing.
        if (wingmanPlaneList.Count > slotIdx)
        {
            wingmanPlaneList[slotIdx] = plane;
        }
        else
        {
            wingmanPlaneList.Add(plane);
        }
    }

    public int GetWingmanChoosePlaneSlotIdx(string plane)
    {
        return wingmanPlaneList.IndexOf(plane);
    }

    private string GetKey(int missionID, PlaneCategory planeCategory)
    {
        return LocalRecordKey + missionID + "_" + planeCategory;
    }

    private List<string> GetChoosedPlaneList(int missionID, PlaneCategory planeCategory)
    {
        string key = GetKey(missionID, planeCategory);
        List<string> list;
        // The new list is stored before returning, so callers always get the live cached list and
        // their changes stay in recordDic.
        if (!recordDic.TryGetValue(key, out list))
        {
            list = new List<string>();
            recordDic[key] = list;
        }
        return list;
    }
}

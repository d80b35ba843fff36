/*
 * Tracks which planes the player owns, has hired or has test-flown, and which planes fill the
 * current and three numbered selection slots. The JSON loaders in the luaUse region fill the owned
 * list, test list and hire table. The selection setters check each new value against those
 * collections and write it to LocalUserProfileManager. LoadHirePlanes must run before
 * ContainsPlane can reach IsInHireOfPlane, and LoadOwnerPlanes before IsTestFlyPlane, because
 * those paths dereference the collections without a null check. Hire validity is judged against
 * the server time, so a hired plane stops counting as held once its duration has passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MyDebug;

public class PlaneRecordMgr : Singleton<PlaneRecordMgr>
{
    /// <summary>
    /// Fallback that CurrentPlane stores when it is given a plane that is neither held nor
    /// test-flyable.
    /// </summary>
    public const string BASE_PLANE = "J7";
    private List<string> ownerPlanes;
    private List<string> testPlanes;
    private Dictionary<string, int> hirePlanes;

    /// <summary>
    /// The numbered slots start empty, and ReadyForVersusMode stays false until all three hold a
    /// held plane.
    /// </summary>
    private string currentPlane = BASE_PLANE;
    private string plane1 = string.Empty;
    private string plane2 = string.Empty;
    private string plane3 = string.Empty;

    #region luaUse
    public List<string> OwnerPlanes { get { return ownerPlanes; } }
    public List<string> TestPlanes { get { return testPlanes; } }
    public Dictionary<string, int> HirePlanes { get { return hirePlanes; } }

    public string CurrentPlane
    {
        get
        {
            return currentPlane;
        }

        // Accepts a plane that is owned, actively hired or allowed to test-fly; anything else
        // becomes BASE_PLANE, and whichever value is stored is also persisted to the local
        // profile.
        set
        {
            string _value = value;
            if (ContainsPlane(_value) || PlaneCanTestFly(_value))
            {
                _value = value;
            }
            else
            {
                _value = BASE_PLANE;
            }
            currentPlane = _value;
            LocalUserProfileManager.inst.SetCurrentPlane(_value);
        }
    }

    public string Plane1
    {
        get
        {
            return plane1;
        }

        // Stricter than CurrentPlane: test-fly planes are not allowed, an invalid value is stored
        // and persisted as an empty string, and null throws inside the hire lookup.
        set
        {
            string _value = value;
            if (!ContainsPlane(_value))
            {
                _value = string.Empty;
            }
            plane1 = _value;
            LocalUserProfileManager.inst.SetPlane1(_value);
        }
    }

    public string Plane2
    {
        get
        {
            return plane2;
        }

        set
        {
            string _value = value;
            if (!ContainsPlane(_value))
            {
                _value = string.Empty;
            }
            plane2 = _value;
            LocalUserProfileManager.inst.SetPlane2(_value);
        }
    }

    public string Plane3
    {
        get
        {
            return plane3;
        }

        set
        {
            string _value = value;
            if (!ContainsPlane(_value))
            {
                _value = string.Empty;
            }
            plane3 = _value;
            LocalUserProfileManager.inst.SetPlane3(_value);
        }
    }

    /// <summary>
    /// Rebuilds the list from scratch; JSON that is not an array leaves it empty, and names the
    /// plane catalog rejects are dropped, while duplicates are kept.
    /// </summary>
    public void LoadOwnerPlanes(string json)
    {
        ownerPlanes = new List<string>();
        var ownedPlaneArr = MiniJSON.Json.Deserialize(json) as List<object>;
        if (ownedPlaneArr != null)
        {
            for (int i = 0; i < ownedPlaneArr.Count; i++)
            {
                string planeName = ownedPlaneArr[i].ToString();
                if (DataMgrSingleton<PlaneEtcInfoMgr>.Inst.IsValidPlane(planeName))
                {
                    ownerPlanes.Add(planeName);
                }
            }
        }
    }

    /// <summary>
    /// Unlike owned planes, entries are taken as-is, without checking them against the plane
    /// catalog.
    /// </summary>
    public void LoadTestPlanes(string json)
    {
        testPlanes = new List<string>();
        var testPlaneArr = MiniJSON.Json.Deserialize(json) as List<object>;
        if (testPlaneArr!=null)
        {
            for (int i = 0; i < testPlaneArr.Count; i++)
            {
                testPlanes.Add(testPlaneArr[i].ToString());
            }
        }
    }
    /// <summary>
    /// Each value is a hire start time read through ToString and int.Parse, so a non-integer value
    /// throws; IsInHireOfPlane adds the plane's Duration to it.
    /// </summary>
    public void LoadHirePlanes(string json)
    {
        hirePlanes = new Dictionary<string, int>();
        var hirePlaneDic = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
        if (hirePlaneDic!=null)
        {
            foreach (KeyValuePair<string, object> keyValue in hirePlaneDic)
            {
                hirePlanes.Add(keyValue.Key, int.Parse( keyValue.Value.ToString()));
            }
        }
    }
    #endregion

    /// <summary>
    /// Looks only at owned planes, so a player holding only hired planes gets false.
    /// </summary>
    public bool HasPlane()
    {
        if (OwnerPlanes == null || OwnerPlanes.Count < 1)
        {
            return false;
        }
        return true;
    }

    public bool ContainsPlane(string _planeName)
    {
        // Returns false before the hire table is consulted, so hires do not count until the owned
        // list is loaded.
        if (OwnerPlanes == null)
        {
            return false;
        }
        if (OwnerPlanes.Contains(_planeName))
        {
            return true;
        }
        return IsInHireOfPlane(_planeName);
    }

    public bool IsInHireOfPlane(string planeName)
    {
        if (HirePlanes.ContainsKey(planeName))
        {
            // Example: hired at 1000 with Duration 3600 is held while server time is below 4600;
            // at exactly 4600 it has expired.
            if (HirePlanes[planeName] + DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeName).Duration > (int)TimeManager.inst.ServerTime)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// True only for a plane that is not owned, has no hire record (expired or active) and is not a
    /// hire-category plane; needs OwnerPlanes loaded.
    /// </summary>
    public bool IsTestFlyPlane(string planeName)
    {
        if (OwnerPlanes.Contains(planeName))
        {
            return false;
        }
        if (HirePlanes.ContainsKey(planeName))
        {
            return false;
        }
        if (IsHirePlane(planeName))
        {
            return false;
        }
        return true;
    }

    public bool IsHirePlane(string planeName)
    {
        PlaneEtcInfo planeEtcInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeName);
        // A plane counts as a hire plane only when its category is X2, X3 or X4 and its catalog
        // Duration is non-zero.
        if (planeEtcInfo.Category == PlaneCategory.X2 || planeEtcInfo.Category == PlaneCategory.X3 || planeEtcInfo.Category == PlaneCategory.X4)
        {
            if (planeEtcInfo.Duration != 0)
            {
                return true;
            }
        }
        return false;
    }

    public bool PlaneCanTestFly(string _planeName)
    {
        PlaneEtcInfo planeInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(_planeName);
        // Unknown planes and X3 planes can never be test flown.
        if (planeInfo == null || planeInfo.Category == PlaneCategory.X3)
        {
            return false;
        }

        // Before the test list is loaded, every other plane passes; once loaded, any listed plane
        // is refused.
        if (TestPlanes == null)
        {
            return true;
        }

        if (TestPlanes.Contains(_planeName))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Counts catalog planes of the category that ContainsPlane accepts, so actively hired planes
    /// count alongside owned ones.
    /// </summary>
    public int GetOwnedPlaneCount(PlaneCategory planeCategory)
    {
        int result = 0;
        
        var planeInfoList = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfoList(planeCategory);
        for (int i=0; i < planeInfoList.Count; i++)
        {
            string planeName = planeInfoList[i].Name;
            if (ContainsPlane(planeName))
            {
                result ++;
            }
        }

        return result;
    }

    /// <summary>
    /// Compares against CurrentPlane, Plane2 and Plane3.
    /// </summary>
    public bool IsSelectedPlane(string _planeName)
    {
        if (CurrentPlane == _planeName || Plane2 == _planeName || Plane3 == _planeName)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each replacement runs through the setter's check, so if the basic plane is not held either,
    /// the slot ends up as an empty string.
    /// </summary>
    public void TrimInvalidSelected()
    {
        if (!ContainsPlane(Plane2))
        {
            Plane2 = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetBasicPlane();
        }
        if (!ContainsPlane(Plane3))
        {
            Plane3 = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetBasicPlane();
        }
    }

    public bool ReadyForVersusMode()
    {
        if (!string.IsNullOrEmpty(Plane1) && !string.IsNullOrEmpty(Plane2) && !string.IsNullOrEmpty(Plane3))
        {
            return true;
        }
        return false;
    }
}

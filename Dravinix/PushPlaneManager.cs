/*
 * Chooses one locked plane to promote to the user, keeps it for a fixed window, and can
 * automatically open a purchase page for it. Awake collects the candidate planes and the planes
 * already owned or hired, then calls Push. Push reads the last promotion stored under
 * "LastPushPlane" in LocalUserProfileManager and decides whether to keep it, advance to the next
 * candidate, or pick a fresh one. It stores the choice with the server time and starts a
 * one-second countdown that calls Push again at zero. UserProfileUpdated restamps the record when
 * the promoted plane has just been acquired and reruns Push. AutoPush opens the purchase page for
 * the current choice at most once per configured interval.
 */
using MyDebug;
using System;
using System.Collections.Generic;
using System.Linq;

public class PushPlaneManager : MonoSingleton<PushPlaneManager>
{
    public const int intervalSeconds = 259200; // 72 hours
    /// <summary>
    /// Waiting time in seconds (43200) after a promotion ends, or after its plane is acquired,
    /// before the next promotion starts.
    /// </summary>
    public const int intervalSeconds_Offset = 12 * 3600; // 12 hours

    /// <summary>
    /// Candidate planes, in GetPlaneList order: categories X to X4 with an UnlockArg above 1.
    /// GetNextPushPlane depends on this order.
    /// </summary>
    List<string> XCategoryPlanes = new List<string>();

    string _pushPlaneName = string.Empty;

    public string pushPlaneName
    {
        get
        {
            return _pushPlaneName;
        }
        private set
        {
            _pushPlaneName = value;
        }
    }

    /// <summary>
    /// Seconds left in the current promotion, decremented once per second by Countdown.
    /// </summary>
    public double leftSeconds;
    /// <summary>
    /// Planes owned or hired at Awake, plus promoted planes that UserProfileUpdated later saw
    /// acquired. It is used to restamp each acquisition only once.
    /// </summary>
    public List<string> alreadyOwnerPlanes = new List<string>();

    private void Awake()
    {
        Messenger.AddListener("UserProfileUpdated", UserProfileUpdated);

        var planeList = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneList();
        for (int i = 0; i < planeList.Count; i++)
        {
            var etcInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeList[i]);
            if (etcInfo.Category == PlaneCategory.X ||
                etcInfo.Category == PlaneCategory.X2 ||
                etcInfo.Category == PlaneCategory.X3 ||
                etcInfo.Category == PlaneCategory.X4)
            {
                if ((int)etcInfo.UnlockArg > 1)
                {
                    XCategoryPlanes.Add(planeList[i]);
                }
            }
        }

        foreach (var item in PlaneRecordMgr.inst.OwnerPlanes)
        {
            alreadyOwnerPlanes.Add(item);
        }
        alreadyOwnerPlanes.AddRange(PlaneRecordMgr.inst.HirePlanes.Keys.ToList());

        Push();
    }

    /// <summary>
    /// CancelInvoke runs first so repeated calls never stack countdowns. If the stored record's
    /// plane is owned or hired, the next candidate is chosen once 12 hours have passed, otherwise
    /// nothing is chosen. If the plane is not owned or hired, the next candidate is chosen after 84
    /// hours. Before 72 hours the same plane is resumed if it still qualifies. Between 72 and 84
    /// hours, or when the plane no longer qualifies, nothing is promoted; for example, an
    /// 80-hour-old record for an unowned plane yields an empty choice.
    /// </summary>
    private void Push()
    {
        CancelInvoke();

        var serverTime = TimeManager.inst.ServerTime;

        if (LocalUserProfileManager.inst.HasKey("LastPushPlane"))
        {
            var lastPushPlaneStr = LocalUserProfileManager.inst.GetString("LastPushPlane", string.Empty);

            var lastPushPlane = MiniJSON.Json.Deserialize(lastPushPlaneStr) as Dictionary<string, object>;

            if (lastPushPlane != null)
            {
                var name = lastPushPlane["name"].ToString();
                var time = double.Parse(lastPushPlane["time"].ToString());

                var interval = serverTime - time;

                if (PlaneRecordMgr.inst.OwnerPlanes.Contains(name) || PlaneRecordMgr.inst.HirePlanes.ContainsKey(name))
                {
                    if (interval >= PushPlaneManager.intervalSeconds_Offset)
                    {
                        pushPlaneName = GetNextPushPlane(name);
                    }
                    else
                    {
                        pushPlaneName = string.Empty;
                    }
                }
                else
                {
                    if (interval >= PushPlaneManager.intervalSeconds + PushPlaneManager.intervalSeconds_Offset)
                    {
                        pushPlaneName = GetNextPushPlane(name);
                    }
                    else
                    {
                        // Resuming keeps the stored timestamp and only continues the countdown
                        // with the remaining time, so the promotion window is not extended.
                        if (interval < PushPlaneManager.intervalSeconds && CanPush(name))
                        {
                            pushPlaneName = name;
                            leftSeconds = PushPlaneManager.intervalSeconds - interval;
                            InvokeRepeating("Countdown", 1, 1);
                            Messenger.Broadcast("PushPlaneUpdate");
                            return;
                        }

                        pushPlaneName = string.Empty;
                    }
                }
            }
            else
            {
                pushPlaneName = GetCanPushPlane();
            }
        }
        else
        {
            pushPlaneName = GetCanPushPlane();
        }

        // A new choice is saved with the current server time and given a full 72-hour countdown.
        // When the choice is empty no countdown runs, so Push runs again only from
        // UserProfileUpdated or a new Awake.
        if (!string.IsNullOrEmpty(pushPlaneName))
        {
            InitLastPushPlane(pushPlaneName, serverTime);
            leftSeconds = PushPlaneManager.intervalSeconds;

            InvokeRepeating("Countdown", 1, 1);
        }

        Messenger.Broadcast("PushPlaneUpdate");
    }

    /// <summary>
    /// Searches the candidates after planeName, then wraps to the start and ends with planeName
    /// itself. An unknown name gives index -1, so the first loop scans the whole list and the
    /// second loop is skipped. Returns an empty string when no candidate qualifies.
    /// </summary>
    string GetNextPushPlane(string planeName)
    {
        var index = XCategoryPlanes.IndexOf(planeName);

        for (int i = index + 1; i < XCategoryPlanes.Count; i++)
        {
            if (CanPush(XCategoryPlanes[i]))
            {
                return XCategoryPlanes[i];
            }
        }

        for (int i = 0; i <= index; i++)
        {
            if (CanPush(XCategoryPlanes[i]))
            {
                return XCategoryPlanes[i];
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Used when there is no usable record: scans from the last candidate backwards and returns the
    /// first one that qualifies.
    /// </summary>
    string GetCanPushPlane()
    {
        for (int i = XCategoryPlanes.Count - 1; i >= 0; i--)
        {
            if (CanPush(XCategoryPlanes[i]))
            {
                return XCategoryPlanes[i];
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// A plane qualifies only if it is not owned or hired, is not the active festival plane, is
    /// marked CanBePush, and meets its unlock requirement. Medal unlocks compare against
    /// SeasonVSPoint, or against VSPoint when the season value is negative. Unlock types other than
    /// level, medal and starNum need nothing more.
    /// </summary>
    bool CanPush(string planeName)
    {
        if (PlaneRecordMgr.inst.OwnerPlanes == null)
        {
            return false;
        }

        if (PlaneRecordMgr.inst.OwnerPlanes.Contains(planeName) ||
            (PlaneRecordMgr.inst.HirePlanes != null && PlaneRecordMgr.inst.HirePlanes.ContainsKey(planeName)))
        {
            return false;
        }

        if (DataMgrSingleton<FestivalPlaneDataMgr>.Inst.GetActivePlaneInFestival() == planeName)
        {
            return false;
        }

        var etcInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeName);

        if (!etcInfo.CanBePush)
        {
            return false;
        }

        if (etcInfo.UnlockType == PlaneUnlockType.level)
        {
            if (UserProfile.inst.Level < (int)etcInfo.UnlockArg)
            {
                return false;
            }
        }
        else if (etcInfo.UnlockType == PlaneUnlockType.medal)
        {
            if ((UserProfile.inst.SeasonVSPoint < 0 ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint) < (int)etcInfo.UnlockArg)
            {
                return false;
            }
        }
        else if (etcInfo.UnlockType == PlaneUnlockType.starNum)
        {
            if (CareerRecordMgr.Inst.GetTotalStar() < (int)etcInfo.UnlockArg)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Invoked every second; at zero it reruns Push, which picks the next promotion.
    /// </summary>
    void Countdown()
    {
        leftSeconds--;

        if (leftSeconds <= 0)
        {
            Push();
        }
    }

    /// <summary>
    /// Stores the promotion as a JSON object with name and time keys, the format that Push and
    /// UserProfileUpdated read back.
    /// </summary>
    void InitLastPushPlane(string name, double time)
    {
        var dic = new Dictionary<string, object>();

        dic["name"] = name;
        dic["time"] = time;

        var str = MiniJSON.Json.Serialize(dic);

        LocalUserProfileManager.inst.SetString("LastPushPlane", str);
    }

    /// <summary>
    /// The first call only records the current time, so the first automatic open waits the full
    /// AutoPopIntervalSeconds. A stored time later than the server time is clamped to now, which
    /// restarts the wait. Once the interval has passed, the time is restamped, the plane is passed
    /// through TempData under "PlaneOfPurchase", and the hire or purchase page opens. Returns true
    /// only in that case.
    /// </summary>
    public bool AutoPush()
    {
        var serverTime = TimeManager.inst.ServerTime;

        if (!LocalUserProfileManager.inst.HasKey("LastAutoPushPlaneTime"))
        {
            LocalUserProfileManager.inst.SetString("LastAutoPushPlaneTime", serverTime.ToString());
        }

        if (!string.IsNullOrEmpty(pushPlaneName))
        {
            var lastAutoPushPlaneTime = double.Parse(LocalUserProfileManager.inst.GetString("LastAutoPushPlaneTime", serverTime.ToString()));

            if (lastAutoPushPlaneTime > serverTime)
            {
                lastAutoPushPlaneTime = serverTime;
            }

            if (serverTime - lastAutoPushPlaneTime >= DataMgrSingleton<GameEtcCfgMgr>.Inst.AutoPopIntervalSeconds)
            {
                LocalUserProfileManager.inst.SetString("LastAutoPushPlaneTime", serverTime.ToString());

                TempData.inst.Put("PlaneOfPurchase", pushPlaneName);

                if (PlaneRecordMgr.inst.IsHirePlane(pushPlaneName))
                {
                    PageController.inst.ShowHirePlanePurchasePage(1f);
                }
                else
                {
                    PageController.inst.ShowPushPlanePurchasePage(1f);
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// When the promoted plane has just been bought or hired, its record is restamped to now, so
    /// Push waits the 12-hour offset from the acquisition before advancing. alreadyOwnerPlanes
    /// stops this from repeating on later updates.
    /// </summary>
    void UserProfileUpdated()
    {
        var lastPushPlaneStr = LocalUserProfileManager.inst.GetString("LastPushPlane", string.Empty);

        var lastPushPlane = MiniJSON.Json.Deserialize(lastPushPlaneStr) as Dictionary<string, object>;

        if (lastPushPlane != null)
        {
            var name = lastPushPlane["name"].ToString();

            if (PlaneRecordMgr.inst.OwnerPlanes.Contains(name) || PlaneRecordMgr.inst.HirePlanes.ContainsKey(name))
            {
                if (!alreadyOwnerPlanes.Contains(name))
                {
                    alreadyOwnerPlanes.Add(name);

                    var serverTime = TimeManager.inst.ServerTime;
                    InitLastPushPlane(name, serverTime);
                }
            }
        }

        Push();
    }

    /// <summary>
    /// Removes the listener added in Awake.
    /// </summary>
    public override void Release()
    {
        Messenger.RemoveListener("UserProfileUpdated", UserProfileUpdated);
    }
}

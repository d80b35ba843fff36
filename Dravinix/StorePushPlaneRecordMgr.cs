/*
 * Chooses which store push plane is offered to the player and reports how long the weekly offer
 * window stays open. The chosen plane and the week it was chosen for are stored in
 * LocalUserProfileManager under "StorePushPlane" and "StorePushPlaneWeek". GetCurrentPushPlane
 * first runs RefreshEveryWeek, which on a new week moves the stored plane to the next eligible one
 * in StorePushPlaneDataMgr order, and then checks that the stored plane is still eligible.
 * Purchases are requested through Client, and the success callback updates Han and shows the
 * purchase page after short delays.
 */
using System;
using System.Collections.Generic;

public class StorePushPlaneRecordMgr
{
    private static StorePushPlaneRecordMgr _inst;

    private StorePushPlaneRecordMgr()
    {
    }

    public static StorePushPlaneRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new StorePushPlaneRecordMgr();
            }

            return _inst;
        }
    }

	/// <summary>
	/// Both config values are in seconds and are added to the start of the current week.
	/// </summary>
	private float openTimeOffset
	{
		get
		{
			return DataMgrSingleton<GameEtcCfgMgr>.Inst.StorePushPlaneOpen;
		}
	}

	private float openSustain
	{
		get
		{
			return DataMgrSingleton<GameEtcCfgMgr>.Inst.StorePushPlaneSustain;
		}
	}

	/// <summary>
	/// Returns the seconds left in this week's open window, or -1 outside it. Example: offset 86400
	/// and sustain 7200 open the window one day after week start for two hours, so 30 minutes in it
	/// returns 5400. This uses local DateTime.Now, not server time.
	/// </summary>
	public double GetOpenSustainSeconds()
	{
		var now = DateTime.Now;
		var firstDay = TimeManager.GetWeekFirstDay(now);

		var openTime = firstDay.AddSeconds(this.openTimeOffset);
		var stopTime = openTime.AddSeconds(this.openSustain);

		if (now >= openTime && now <= stopTime)
		{
			var diff = stopTime - now;
			return diff.TotalSeconds;
		}

		return -1;
	}

	public string GetCurrentPushPlane()
	{
		this.RefreshEveryWeek();

		var canPushList = this.GetAllCanPushPlane();
		if (canPushList.Count < 1)
		{
			return string.Empty;
		}

		var curPlane = string.Empty;
        var lastPushPlane = MonoSingleton<LocalUserProfileManager>.inst.GetString("StorePushPlane", string.Empty);
        // With no stored plane, the first eligible plane is used; a stored plane that has since
        // become ineligible gives an empty string, not a substitute.
        if (string.IsNullOrEmpty(lastPushPlane))
        {
            curPlane = canPushList[0];
        }
        else if (canPushList.Contains(lastPushPlane))
        {
            curPlane = lastPushPlane;
        }
        else
        {
            curPlane = string.Empty;
        }

        return curPlane;
	}

    /// <summary>
    /// Keeps config order, dropping planes that are not unlocked and planes PlaneRecordMgr already
    /// contains.
    /// </summary>
    private List<string> GetAllCanPushPlane()
    {
        var canPushList = new List<string>();
        var planeList = DataMgrSingleton<StorePushPlaneDataMgr>.Inst.GetAllStorePushPlane;
        foreach (var plane in planeList)
        {
            if (!DataMgrSingleton<PlaneEtcInfoMgr>.Inst.IsPlaneUnlocked(plane))
            {
                continue;
            }

			if(Singleton<PlaneRecordMgr>.inst.ContainsPlane(plane))
			{
				continue;
			}

            canPushList.Add(plane);
        }
        return canPushList;
    }

	/// <summary>
	/// The body runs once per change of the week's first-day date. The new week is recorded even
	/// when no plane is eligible, and in that case the stored plane stays as it was.
	/// </summary>
	public void RefreshEveryWeek()
	{
		var cachedWeek = MonoSingleton<LocalUserProfileManager>.inst.GetString("StorePushPlaneWeek", string.Empty);
		var curWeek = MonoBehaviourSingleton<TimeManager>.inst.WeekFirstDay.ToString("yyyy-MM-dd");
		if (curWeek != cachedWeek)
		{
			MonoSingleton<LocalUserProfileManager>.inst.SetString("StorePushPlaneWeek", curWeek);

			var planeList = this.GetAllCanPushPlane();
			if (planeList.Count > 0)
			{
				var lastPushPlane = MonoSingleton<LocalUserProfileManager>.inst.GetString("StorePushPlane",
					string.Empty);
				if (string.IsNullOrEmpty(lastPushPlane))
				{
					MonoSingleton<LocalUserProfileManager>.inst.SetString("StorePushPlane", planeList[0]);
				}
				else
				{
					// The sequence starts after the last pushed plane and ends with it, so the
					// first eligible match is the next plane in ring order, or the same plane if
					// it is the only eligible one left.
					var sequence = DataMgrSingleton<StorePushPlaneDataMgr>.Inst.GetNextPushSequence(lastPushPlane);
					foreach (var plane in sequence)
					{
						if (planeList.Contains(plane))
						{
							MonoSingleton<LocalUserProfileManager>.inst.SetString("StorePushPlane", plane);
							break;
						}
					}
				}
			}
		}
	}

    public void PurchaseStorePushPlane(string itemId)
    {
        MonoSingleton<Client>.inst.Request("PurchaseStorePushPlane", itemId);
    }

    /// <summary>
    /// Does nothing unless LevelManager.IsInLevel2(). Otherwise, after 0.1 s it stores the plane
    /// code in TempData under "PlaneOfPurchase", updates and focuses Han if it exists, and flags a
    /// new plane for PvP. 0.5 s later it shows the purchase success page.
    /// </summary>
    public void OnPurchaseStorePlaneSuccess(string planeCode)
    {
        if (LevelManager.IsInLevel2())
        {
            RealTimeInvoker.InvokeDelay(() =>
            {
                MonoSingleton<TempData>.inst.Put("PlaneOfPurchase", planeCode);

                if (MonoSingleton<Han>.Exist())
                {
                    MonoSingleton<Han>.inst.UpdateShowPlane();
                    MonoSingleton<Han>.inst.FocusPlane(Dravinix.CompatibleHelper.PlaneCode2Id(planeCode));
                }

                MonoSingleton<LocalUserProfileManager>.inst.SetNewPlaneForPvp(true);

                // PageController.inst is read when this inner step runs, not when the success
                // callback began.
                RealTimeInvoker.InvokeDelay(new Action(MonoSingleton<PageController>.inst.ShowPlanePurchaseSuccessPage), 0.5f);
            }, 0.1f);
        }
    }
}

/*
 * Shows newly gained planes one page at a time. TakeSnapshot stores the planes that are unlocked
 * and owned. A later StatisticsNewPlane compares the current list with that snapshot, hands the
 * difference to the user profile and queues it in a static list. PopNext shows the first queued
 * plane and removes it, and each page's OnFinishDismiss calls PopNext again. The queue therefore
 * drains one page per dismissal, and FightFinishPageController's hasPlaneUnlock stays true until
 * the queue is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EZData;

public class PlaneUnlockedPage : BasePage
{
    readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty
    {
        get
        {
            return _privateTitleProperty;
        }
    }
    public string Title
    {
        get
        {
            return TitleProperty.GetValue();
        }
        set
        {
            TitleProperty.SetValue(value);
        }
    }

    readonly Property<string> _privatePlaneNameProperty = new Property<string>();
    public Property<string> PlaneNameProperty
    {
        get
        {
            return _privatePlaneNameProperty;
        }
    }
    public string PlaneName
    {
        get
        {
            return PlaneNameProperty.GetValue();
        }
        set
        {
            PlaneNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privatePlaneIconProperty = new Property<string>();
    public Property<string> PlaneIconProperty
    {
        get
        {
            return _privatePlaneIconProperty;
        }
    }
    public string PlaneIcon
    {
        get
        {
            return PlaneIconProperty.GetValue();
        }
        set
        {
            PlaneIconProperty.SetValue(value);
        }
    }

    readonly Property<string> _privatePlaneClassProperty = new Property<string>();
    public Property<string> PlaneClassProperty
    {
        get
        {
            return _privatePlaneClassProperty;
        }
    }
    public string PlaneClass
    {
        get
        {
            return PlaneClassProperty.GetValue();
        }
        set
        {
            PlaneClassProperty.SetValue(value);
        }
    }

    readonly Property<string> _privatePlaneTypeProperty = new Property<string>();
    public Property<string> PlaneTypeProperty
    {
        get
        {
            return _privatePlaneTypeProperty;
        }
    }
    public string PlaneType
    {
        get
        {
            return PlaneTypeProperty.GetValue();
        }
        set
        {
            PlaneTypeProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateHintProperty = new Property<string>();
    public Property<string> HintProperty
    {
        get
        {
            return _privateHintProperty;
        }
    }
    public string Hint
    {
        get
        {
            return HintProperty.GetValue();
        }
        set
        {
            HintProperty.SetValue(value);
        }
    }

    /// <summary>
    /// These lists are static, so the snapshot and the queue are shared by all pages and outlive
    /// any single page. Until TakeSnapshot runs, the snapshot is empty and every current plane
    /// would count as new.
    /// </summary>
    static List<string> lastUnlockedAndOwnedPlane = new List<string>();
    static List<string> newUnlockedAndOwnedPlane = new List<string>();
    public static void TakeSnapshot()
    {
        lastUnlockedAndOwnedPlane = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetCurrentUnlockedAndOwnedPlane();
    }

    public static void StatisticsNewPlane()
    {
        var currentUnlockedAndOwnedPlane = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetCurrentUnlockedAndOwnedPlane();
        // Drops anything left in the queue from an earlier run before the new difference is added.
        newUnlockedAndOwnedPlane.Clear();
        foreach (var plane in currentUnlockedAndOwnedPlane)
        {
            // Example: a snapshot of [A, B] and a current list of [A, B, C] give a queue of [C].
            // Contains is a linear scan, and a plane listed twice in the current list is queued
            // twice.
            if (!lastUnlockedAndOwnedPlane.Contains(plane))
            {
                newUnlockedAndOwnedPlane.Add(plane);
            }
        }

        // Called while the queue still holds every new plane; PopNext, which removes entries, runs
        // only after this call.
        LocalUserProfileManager.inst.AddNewUnlockPlane(newUnlockedAndOwnedPlane);

        PopNext();
    }

    static void PopNext()
    {
        if (newUnlockedAndOwnedPlane.Count > 0)
        {
            // The flag is true while a page is shown for a queued plane. It becomes false once the
            // queue is empty, including when there were no new planes at all.
            FightFinishPageController.Inst.hasPlaneUnlock = true;
            PageController.inst.ShowPlaneUnlockedPage(newUnlockedAndOwnedPlane[0]);
            newUnlockedAndOwnedPlane.RemoveAt(0);
        }
        else
        {
            FightFinishPageController.Inst.hasPlaneUnlock = false;
        }
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // Expects the plane code under the "planeName" key. A missing key yields null, and a value
        // of another type makes the cast throw.
        var planeName = (string)param["planeName"];
        RefreshPage(planeName);
    }

    void RefreshPage(string _planeCode)
    {
        // Both lookups are used without a null check, so a plane code unknown to either manager
        // fails here.
        var info = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(_planeCode);
        var parameter = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(_planeCode);

        this.PlaneClass = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Class") + ":" + info.Category;
        this.PlaneType = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Type") + ":" + Dravinix.LocalizeUtils.GetPlaneNature(parameter.Nature);
        this.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NewPlaneUnlocked");
        this.PlaneName = LocalizeUtils.GetPlaneName(_planeCode);
        this.PlaneIcon = UIDataUtils.GetPlaneTexture(_planeCode);
        this.Hint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NewPlaneUnlockedHint");
    }

    public void OnTapClose()
    {
        Hide();
    }

    /// <summary>
    /// The base dismissal runs first, and then the next queued plane, if any, is shown.
    /// </summary>
    public override void OnFinishDismiss(Hashtable param)
    {
        base.OnFinishDismiss(param);
        PopNext();
    }

    /// <summary>
    /// ClickClose and OnTapClose both end in Hide; the next plane appears from OnFinishDismiss, not
    /// from here.
    /// </summary>
    public void ClickClose()
    {
        OnTapClose();
    }
}

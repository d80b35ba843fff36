/*
 * Holds a project asset that maps each of five game modes to the days of the week it is open, with
 * this table as the default for a newly created asset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Dravinix;

[CreateAssetMenu(fileName = "ACTModeOpenTimeData.asset", menuName = "ACTModeOpenTimeData", order = 2100)]
public class ACTModeOpenTimeData : ScriptableObject
{
    /// <summary>
    /// Each mode lists three days, and the map uses GameModeComparer as its key comparer, so key
    /// matching follows that comparer.
    /// </summary>
    public GameModeDayOfWeekListDictionary Data = new GameModeDayOfWeekListDictionary(new GameModeComparer())
    {
        { GameMode.PHOTON_ACT_MELEE, new List<DayOfWeek>() { DayOfWeek.Monday, DayOfWeek.Wednesday, DayOfWeek.Friday} },
        { GameMode.PHOTON_ACT_SC, new List<DayOfWeek>() { DayOfWeek.Tuesday, DayOfWeek.Thursday, DayOfWeek.Saturday } },
        { GameMode.PHOTON_ACT_CFB, new List<DayOfWeek>() { DayOfWeek.Monday, DayOfWeek.Thursday, DayOfWeek.Sunday } },
        { GameMode.PHOTON_ACT_BDB, new List<DayOfWeek>() { DayOfWeek.Tuesday, DayOfWeek.Saturday, DayOfWeek.Sunday } },
        { GameMode.PHOTON_ACT_TSC, new List<DayOfWeek>() { DayOfWeek.Wednesday, DayOfWeek.Friday, DayOfWeek.Sunday } },
    };
}

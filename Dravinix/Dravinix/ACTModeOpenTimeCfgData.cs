/*
 * Wraps a ScriptableObject asset of per-mode weekday lists and answers whether a game mode is open
 * today by looking up that mode's weekdays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Dravinix
{
    public class ACTModeOpenTimeCfgData : IScriptableCfgData
    {
        public string ConfigFileName
        {
            get { return "ACTModeOpenTimeData"; }
        }

        private ACTModeOpenTimeData _modeOpenTimeData;
        public void LoadConfig(ScriptableObject scriptableObject)
        {
            this._modeOpenTimeData = (ACTModeOpenTimeData) scriptableObject;
        }

        public List<DayOfWeek> GetModeWeek(GameMode mode)
        {
            return this._modeOpenTimeData.Data[mode];
        }

        public bool IsModeOpen(GameMode mode)
        {
            // Uses the device's local clock, so whether a mode counts as open follows the player's
            // own time zone and system date.
            DateTime now = DateTime.Now;
            DayOfWeek day = now.DayOfWeek;
            List<DayOfWeek> dayOfWeeks = this.GetModeWeek(mode);
            return dayOfWeeks.Contains(day);
        }
    }
}

/*
 * Backs one row of the career mission list. BindTask takes a CareerTask and its stage ID, decides
 * from the player's total stars whether the row is locked, and fills the bound strings with star
 * sprite names, localized labels, the icon and the task index. Click later uses the stored task to
 * look up the mission's display config, writes mode, mission index and terrain into BattleContext,
 * snapshots the user profile, records the stage ID as the last mission and starts an offline
 * match. BindTask must therefore run before Click on an unlocked row, because StartMission reads
 * the stored task.
 */
using System;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Every public property below reads and writes through one of these private Property objects
    /// rather than a plain field.
    /// </summary>
    public class CareerItemController : ItemContext
    {

        private readonly Property<string> _privateLevelProperty;
        private readonly Property<string> _privateStarOneProperty;
        private readonly Property<string> _privateStarTwoProperty;
        private readonly Property<string> _privateStarThreeProperty;
        /// <summary>
        /// Set by BindTask from the star count; Click does nothing while it is true.
        /// </summary>
        private readonly BoolProperty _privateIsLockedProperty;
        private readonly Property<string> _privateNameProperty;
        private readonly Property<string> _privateNameInfoProperty;
        /// <summary>
        /// Holds the number of stars needed to unlock, and is written only in the locked branch of
        /// BindTask.
        /// </summary>
        private readonly Property<string> _privateStarNumProperty;
        private readonly Property<string> _privateCareerIconProperty;

        public CareerItemController()
        {
            this._privateLevelProperty = new Property<string>();
            this._privateStarOneProperty = new Property<string>();
            this._privateStarTwoProperty = new Property<string>();
            this._privateStarThreeProperty = new Property<string>();
            this._privateIsLockedProperty = new BoolProperty();
            this._privateNameProperty = new Property<string>();
            this._privateNameInfoProperty = new Property<string>();
            this._privateStarNumProperty = new Property<string>();
            this._privateCareerIconProperty = new Property<string>();
        }

        public string Level
        {
            get
            {
                return this._privateLevelProperty.GetValue();
            }
            set
            {
                this._privateLevelProperty.SetValue(value, false);
            }
        }

        public string StarOne
        {
            get
            {
                return this._privateStarOneProperty.GetValue();
            }
            set
            {
                this._privateStarOneProperty.SetValue(value, false);
            }
        }

        public string StarTwo
        {
            get
            {
                return this._privateStarTwoProperty.GetValue();
            }
            set
            {
                this._privateStarTwoProperty.SetValue(value, false);
            }
        }

        public string StarThree
        {
            get
            {
                return this._privateStarThreeProperty.GetValue();
            }
            set
            {
                this._privateStarThreeProperty.SetValue(value, false);
            }
        }

        public bool IsLocked
        {
            get
            {
                return this._privateIsLockedProperty.GetValue();
            }
            set
            {
                this._privateIsLockedProperty.SetValue(value, false);
            }
        }

        public string Name
        {
            get
            {
                return this._privateNameProperty.GetValue();
            }
            set
            {
                this._privateNameProperty.SetValue(value, false);
            }
        }

        public string NameInfo
        {
            get
            {
                return this._privateNameInfoProperty.GetValue();
            }
            set
            {
                this._privateNameInfoProperty.SetValue(value, false);
            }
        }

        public string StarNum
        {
            get
            {
                return this._privateStarNumProperty.GetValue();
            }
            set
            {
                this._privateStarNumProperty.SetValue(value, false);
            }
        }

        public string CareerIcon
        {
            get
            {
                return this._privateCareerIconProperty.GetValue();
            }
            set
            {
                this._privateCareerIconProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Both fields are assigned only by BindTask; StartMission reads careerTask and stores
        /// stageID as the last mission.
        /// </summary>
        private CareerTask careerTask;
        private int stageID;

        /// <summary>
        /// Only unlocked rows start a mission when clicked.
        /// </summary>
        public override void Click()
        {
            if (!IsLocked)
            {
                StartMission();
            }
        }

        private void StartMission()
        {
            CareerDisplayItem _currentDisplay = CfgDataCollection.GetCareerCfgData(true).GetDisplayItem(careerTask.MissionMode
                , careerTask.MissionID);

            GameMode _gameMode = careerTask.MissionMode;
            // Enum.Parse throws if the configured terrain text matches no TerrainName member, and
            // the match is case-sensitive.
            TerrainName _terrainName = (TerrainName)System.Enum.Parse(typeof(TerrainName), _currentDisplay.Terrain);
            int _missionIndex = careerTask.MissionID;

            // The battle settings are written before the profile snapshot and the offline start,
            // so the battle that starts uses this mission.
            BattleContext.GameMode = _gameMode;
            BattleContext.MissionIndex = _missionIndex;
            BattleContext.TerrainName = _terrainName;
            Singleton<UserProfile>.Inst.TakeSnapshot();
            // The stage ID is stored here, not the mission ID, and CareerModePage.InitPage reads
            // it back to reopen this stage.
            CareerRecordMgr.Inst.LastMissionId = stageID;
            // The mission index is passed again in the parameter dictionary under byte key 153.
            Photon.PhotonHelper.OfflineMode(_gameMode, _terrainName, new Dictionary<byte, object>()
            {
                {(byte) 153, _missionIndex}
            });
        }

        public void BindTask(CareerTask _careerTask, int stageId)
        {
            stageID = stageId;
            careerTask = _careerTask;
            string _starName = "Star_career";
            string _grayStarName = "Star_career_gray";
            GameMode t_GameMode = careerTask.MissionMode;

            NameInfo = LanguageManager.GetValue(t_GameMode.ToString());
            int _currentTotalStar = CareerRecordMgr.Inst.GetTotalStar();
            // Example: with 10 total stars and a NeedStar of 12, the row is locked, StarNum shows
            // "12" and all three stars are gray.
            if (_currentTotalStar < careerTask.NeedStar)
            {
                IsLocked = true;
                StarNum = careerTask.NeedStar.ToString();
                StarOne = _grayStarName;
                StarTwo = _grayStarName;
                StarThree = _grayStarName;
            }
            else
            {
                IsLocked = false;
                // This local shadows the StarNum property, which is not written in this branch.
                // With 2 earned stars, StarOne and StarTwo get the lit sprite and StarThree gets
                // the gray one.
                int StarNum = CareerRecordMgr.Inst.GetStarNum(careerTask.MissionMode, careerTask.MissionID);
                StarOne = StarNum >= 1 ? _starName : _grayStarName;
                StarTwo = StarNum >= 2 ? _starName : _grayStarName;
                StarThree = StarNum >= 3 ? _starName : _grayStarName;
            }

            CareerDisplayItem _currentDisplay = CfgDataCollection.GetCareerCfgData(true).GetDisplayItem(careerTask.MissionMode, careerTask.MissionID);
            // Para means something different for each display type: a boss level, an enemy number,
            // a time value or a wave count. Any other type leaves Name as it was.
            switch (_currentDisplay.DType)
            {
                case CareerDisplayType.BossLv:
                    // With a Para of 12, Name becomes the boss rank for 12, a space, the localized
                    // LV text, and then 12.
                    int _Level = _currentDisplay.Para;
                    Name = LocalizeUtils.GetBossMilitaryRank(_Level) + " " + LanguageManager.GetValue("LV") + _Level;
                    break;
                case CareerDisplayType.Enemy:
                    int name = _currentDisplay.Para;
                    // A Para of 3 looks up the key ENEMY_3.
                    Name = LanguageManager.GetValue("ENEMY_" + name);
                    break;
                case CareerDisplayType.Time:
                    // The colon-suffixed Time label is followed by Para formatted by TimeFormatter
                    // in its t3 style.
                    Name = LanguageManager.GetAddColonValue("Time", AppendPos.Rear) + TimeFormatter.FormatTime(_currentDisplay.Para, TimeFormatter.TimeUnitType.t3);
                    break;
                case CareerDisplayType.Wave:
                    Name = LanguageManager.GetAddColonValue("Wave", AppendPos.Rear) + _currentDisplay.Para;
                    break;
                default:
                    break;
            }

            CareerIcon = _currentDisplay.MissionIcon;
            // This reads the argument, which is the same object just stored in careerTask.
            int grade = _careerTask.TaskIdx;
            Level = grade.ToString();
        }
    }
}

/*
 * Shows one race-class entry of the level race page in one of two modes, LEVEL_RACE or
 * LEVEL_RACE_X2, and starts that class's battle when it is tapped. BindRaceType stores the mode
 * and the class, then fills the bound text properties through DisplayX1 or DisplayX2. Those
 * methods read progress from the matching profile and level data from config. Click later uses the
 * same two fields to go through OnTapTaskX1 or OnTapTaskX2, which shows a tip, opens plane
 * selection, or calls StartTask to fill BattleContext and start an offline Photon match. Every
 * member first checks its static XLua DelegateBridge; when one is set, the bridge takes the call
 * and the C# body is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameFramework;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using Photon;

namespace VelviVo
{
    using Dravinix;
    public class ActiveItem : ItemContext
    {
        /// <summary>
        /// Handler type for OnReceivedLevelRaceBonus. It carries no arguments, so a listener has to
        /// read the new state itself, as LEVEL_RACEModel does by rebuilding the whole page.
        /// </summary>
        public delegate void ReceivedLevelRaceBonusDelegate();

        /// <summary>
        /// Backing stores for the six bound strings. Each public property below reads and writes
        /// one of them, and in this class only DisplayX1 and DisplayX2 write them.
        /// </summary>
        readonly IProperty<string> _privateTitleProperty = new Property<string>();
        readonly IProperty<string> _privatePlayTimeProperty = new Property<string>();
        readonly IProperty<string> _privateClassIconProperty = new Property<string>();
        readonly IProperty<string> _privateTaskProgressProperty = new Property<string>();
        readonly IProperty<string> _privateAttrProperty = new Property<string>();
        readonly IProperty<string> _privateEnemyAttrAdditionProperty = new Property<string>();

        /// <summary>
        /// Mode set by BindRaceType. Click, StartTask and OnTapChoosePlane branch on it or pass it
        /// on, and only LEVEL_RACE and LEVEL_RACE_X2 lead to any action.
        /// </summary>
        GameMode openedLevelRaceType;
        /// <summary>
        /// Race class this item stands for. It is the key into the race profiles, the level config
        /// and the localization and icon names.
        /// </summary>
        LevelRaceType raceType;

        /// <summary>
        /// Backing delegate for the OnReceivedLevelRaceBonus event, combined and removed through
        /// the custom accessors below.
        /// </summary>
        private ReceivedLevelRaceBonusDelegate receivedLevelRaceBonus;

        /// <summary>
        /// One XLua bridge per member. While a bridge is null, its member runs its own body; once a
        /// bridge is set, it handles the whole call and the body is skipped.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_get_Title;
        private static XLua.DelegateBridge __Hotfix0_set_Title;
        private static XLua.DelegateBridge __Hotfix0_get_PlayTime;
        private static XLua.DelegateBridge __Hotfix0_set_PlayTime;
        private static XLua.DelegateBridge __Hotfix0_get_ClassIcon;
        private static XLua.DelegateBridge __Hotfix0_set_ClassIcon;
        private static XLua.DelegateBridge __Hotfix0_get_TaskProgress;
        private static XLua.DelegateBridge __Hotfix0_set_TaskProgress;
        private static XLua.DelegateBridge __Hotfix0_get_Attr;
        private static XLua.DelegateBridge __Hotfix0_set_Attr;
        private static XLua.DelegateBridge __Hotfix0_get_EnemyAttrAddition;
        private static XLua.DelegateBridge __Hotfix0_set_EnemyAttrAddition;
        private static XLua.DelegateBridge __Hotfix0_add_OnReceivedLevelRaceBonus;
        private static XLua.DelegateBridge __Hotfix0_remove_OnReceivedLevelRaceBonus;
        private static XLua.DelegateBridge __Hotfix0_Click;
        private static XLua.DelegateBridge __Hotfix0_OnTapTaskX1;
        private static XLua.DelegateBridge __Hotfix0_OnTapTaskX2;
        private static XLua.DelegateBridge __Hotfix0_OnTapChoosePlane;
        private static XLua.DelegateBridge __Hotfix0_StartTask;
        private static XLua.DelegateBridge __Hotfix0_BindRaceType;
        private static XLua.DelegateBridge __Hotfix0_DisplayX1;
        private static XLua.DelegateBridge __Hotfix0_DisplayX2;

        /// <summary>
        /// The constructor only consults its bridge, because the property stores are already
        /// created by their field initializers.
        /// </summary>
        public ActiveItem()
        {
            XLua.DelegateBridge _hotfix = _c__Hotfix0_ctor;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
            }
        }

        public string Title
        {
            get
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_get_Title;
                if (_hotfix != null)
                {
                    return _hotfix.__Gen_Delegate_Imp59(this);
                }
                // All six string properties follow this pattern: the bridge if one is set,
                // otherwise the matching backing store.
                return _privateTitleProperty.GetValue();
            }
            set
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_set_Title;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                _privateTitleProperty.SetValue(value, false);
            }
        }

        public string PlayTime
        {
            get
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_get_PlayTime;
                if (_hotfix != null)
                {
                    return _hotfix.__Gen_Delegate_Imp59(this);
                }
                return _privatePlayTimeProperty.GetValue();
            }
            set
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_set_PlayTime;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                _privatePlayTimeProperty.SetValue(value, false);
            }
        }

        public string ClassIcon
        {
            get
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_get_ClassIcon;
                if (_hotfix != null)
                {
                    return _hotfix.__Gen_Delegate_Imp59(this);
                }
                return _privateClassIconProperty.GetValue();
            }
            set
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_set_ClassIcon;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                _privateClassIconProperty.SetValue(value, false);
            }
        }

        public string TaskProgress
        {
            get
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_get_TaskProgress;
                if (_hotfix != null)
                {
                    return _hotfix.__Gen_Delegate_Imp59(this);
                }
                return _privateTaskProgressProperty.GetValue();
            }
            set
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_set_TaskProgress;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                _privateTaskProgressProperty.SetValue(value, false);
            }
        }

        public string Attr
        {
            get
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_get_Attr;
                if (_hotfix != null)
                {
                    return _hotfix.__Gen_Delegate_Imp59(this);
                }
                return _privateAttrProperty.GetValue();
            }
            set
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_set_Attr;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                _privateAttrProperty.SetValue(value, false);
            }
        }

        public string EnemyAttrAddition
        {
            get
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_get_EnemyAttrAddition;
                if (_hotfix != null)
                {
                    return _hotfix.__Gen_Delegate_Imp59(this);
                }
                return _privateEnemyAttrAdditionProperty.GetValue();
            }
            set
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_set_EnemyAttrAddition;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                _privateEnemyAttrAdditionProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Custom accessors let subscription be routed through XLua too; without a bridge they add
        /// to or remove from receivedLevelRaceBonus.
        /// </summary>
        public event ReceivedLevelRaceBonusDelegate OnReceivedLevelRaceBonus
        {
            add
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_add_OnReceivedLevelRaceBonus;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                receivedLevelRaceBonus += value;
            }
            remove
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_remove_OnReceivedLevelRaceBonus;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                receivedLevelRaceBonus -= value;
            }
        }


        public override void Click()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_Click;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // Taps in any mode other than the two race modes have no effect.
            if (openedLevelRaceType == GameMode.LEVEL_RACE)
            {
                OnTapTaskX1();
            }
            //x2的Task函数在这
            else if (openedLevelRaceType == GameMode.LEVEL_RACE_X2)
            {
                OnTapTaskX2();
            }
            
        }
        
         private void OnTapTaskX1()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnTapTaskX1;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // A class that is not yet available ignores taps and shows no feedback.
            if (ProfileMgr.LevelRaceProfile.IsComingSoon(this.raceType))
            {
                return;
            }
            // When every step of the class is passed, the "AllStepCompleted" tip replaces the
            // start of a battle.
            if (ProfileMgr.LevelRaceProfile.IsFullPassed(this.raceType))
            {
                TipsMar.Inst.Create("AllStepCompleted", TipsType.Common);
            }
            else
            {
                int num;
                // Only the boolean result decides here; when it is false, the tap ends silently.
                if (ProfileMgr.LevelRaceProfile.CalcOpenTimeOffset(out num))
                {
                    // If the chosen plane does not match this mode and class, the player is sent
                    // to pick a plane instead of starting.
                    if (ProfileMgr.LevelRacePlaneProfile.IsPlaneMatch(this.openedLevelRaceType, this.raceType))
                    {
                        StartTask();
                    }
                    else
                    {
                        OnTapChoosePlane();
                    }
                }
            }
        }
        private void OnTapTaskX2()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnTapTaskX2;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // Same flow as OnTapTaskX1, but availability, completion and open time come from the
            // X2 profile. Plane matching still uses the shared plane profile with the stored mode.
            if (ProfileMgr.LevelRaceX2Profile.IsComingSoon(this.raceType))
            {
                return;
            }
            if (ProfileMgr.LevelRaceX2Profile.IsFullPassed(this.raceType))
            {
                TipsMar.Inst.Create("AllStepCompleted", TipsType.Common);
            }
            else
            {
                int num;
                if (ProfileMgr.LevelRaceX2Profile.CalcOpenTimeOffset(out num))
                {
                    if (ProfileMgr.LevelRacePlaneProfile.IsPlaneMatch(this.openedLevelRaceType, this.raceType))
                    {
                        StartTask();
                    }
                    else
                    {
                        OnTapChoosePlane();
                    }
                }
            }
        }

        public void OnTapChoosePlane()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnTapChoosePlane;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // Mode and class reach the popup as the named parameters "Mode" and "LevelRaceType".
            var param = PageParam.Hash("Mode", openedLevelRaceType, "LevelRaceType", raceType);
            PageMgr.ShowPopPage("SelectPlanePage", param);
        }

        private void StartTask()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_StartTask;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            //1.模式
            var gameMode = openedLevelRaceType;

            //2.地形
            var terrain = Utils.GenerateRandomTerrain(gameMode);

            //3.关卡
            var missionIdx = 0;
            // The mission is the step after the current one, clamped to the class's level count.
            // For example, current 3 of 10 gives 4, and current 10 of 10 stays 10. X1 takes the
            // count from GetMaxLevel and X2 from TotalLevelCnt; any other mode leaves the index at
            // 0.
            if (openedLevelRaceType == GameMode.LEVEL_RACE)
            {
                missionIdx = Mathf.Clamp(ProfileMgr.LevelRaceProfile.GetCurLevel(raceType) + 1, 1,
                    CfgDataCollection.GetLevelRaceCfgData().GetMaxLevel(raceType));
            }
            else if (openedLevelRaceType == GameMode.LEVEL_RACE_X2)
            {
                missionIdx = Mathf.Clamp(ProfileMgr.LevelRaceX2Profile.GetCurLevel(raceType) + 1, 1,
                   CfgDataCollection.GetLevelRaceX2CfgData().GetLevelRaceX2Data(raceType).TotalLevelCnt);
            }
            
            // BattleContext is filled before the match starts, so it carries this mode, class,
            // step and terrain into the battle.
            BattleContext.LevelRaceType = raceType;
            BattleContext.GameMode = gameMode;
            BattleContext.MissionIndex = missionIdx;
            BattleContext.TerrainName = terrain;
            // The user profile snapshot is taken just before the match is started.
            Singleton<UserProfile>.Inst.TakeSnapshot();

            // The match properties carry the mission index under byte key 153 and the race type
            // under byte key 100.
            var property = new Dictionary<byte, object>();
            property.Add(153, missionIdx);
            property.Add(100, raceType);
            // The offline match gets the same terrain that was stored in BattleContext.
            PhotonHelper.OfflineMode(gameMode,terrain, property);
        }
    

        public void BindRaceType(GameMode openedLevelRaceType, LevelRaceType raceType)
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_BindRaceType;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp294(this, openedLevelRaceType, raceType);
                return;
            }
            // Both fields are stored first, because the display methods and later taps read them.
            // For a mode other than the two race modes the fields still change, but the shown
            // strings keep their earlier values.
            this.raceType = raceType;
            this.openedLevelRaceType = openedLevelRaceType;
            if (openedLevelRaceType == GameMode.LEVEL_RACE)
            {
                DisplayX1();
            }
            else if (openedLevelRaceType == GameMode.LEVEL_RACE_X2)
            {
                DisplayX2();
            }
        }

        private void DisplayX1()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_DisplayX1;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // The title key is the race type name plus "_Class", so A gives "A_Class". The icon is
            // "Image_BH_" plus the name, for example "Image_BH_A".
            Title = LanguageManager.GetValue(raceType + "_Class");
            ClassIcon = "Image_BH_" + raceType;
            // Coming-soon and fully passed classes both clear the four detail strings, so text
            // from an earlier binding does not linger; Title and ClassIcon are still set.
            if (ProfileMgr.LevelRaceProfile.IsComingSoon(raceType))
            {
                PlayTime = string.Empty;
                Attr = string.Empty;
                EnemyAttrAddition = string.Empty;
                TaskProgress = string.Empty;
            }
            else if (ProfileMgr.LevelRaceProfile.IsFullPassed(raceType))
            {
                TaskProgress = string.Empty;
                PlayTime = string.Empty;
                Attr = string.Empty;
                EnemyAttrAddition = string.Empty;
            }
            else
            {
                var nextLevle = ProfileMgr.LevelRaceProfile.GetNextLevel(raceType);
                var nextLevelData = CfgDataCollection.GetLevelRaceCfgData()
                    .GetLevelRaceData(raceType, nextLevle);
                // The shown period is the next level's configured time, formatted with the t3 unit
                // style and placed after the localized "ModePeriod" label.
                PlayTime = LanguageManager.GetAddColonValue("ModePeriod") + TimeFormatter.FormatTime(nextLevelData.Time, TimeFormatter.TimeUnitType.t3);
                // EnemyAttrAddition holds only the localized heading; the bonus values themselves
                // go into Attr.
                EnemyAttrAddition = LanguageManager.GetAddColonValue("EnemyAttrAddition");
                var curLevel = ProfileMgr.LevelRaceProfile.GetCurLevel(raceType);
                var maxLevel = CfgDataCollection.GetLevelRaceCfgData().GetMaxLevel(raceType);
                // The step counter uses the same clamp as StartTask. For example, current 2 with
                // max 5 gives the localized step label followed by "3/5".
                int index = Mathf.Clamp(curLevel + 1, 1, maxLevel);
                TaskProgress = string.Concat(LanguageManager.GetAddColonValue("step"), index, '/', maxLevel);
                var diff = ProfileMgr.WeekInfoProfile.GetAiDifficult(openedLevelRaceType, raceType);
                var str = string.Empty;
                // Each AI attribute bonus becomes one line: the value times 100, with no decimals,
                // plus a percent sign, so 0.25 becomes "name +25%". The trailing newline is
                // trimmed, and an empty set gives an empty string.
                foreach (var value in diff.Attr)
                {
                    var name = LocalizeUtils.GetPlanePara(value.Key);
                    var v = (value.Value * 100).ToString("F0") + '%';
                    str += name + " +" + v + '\n';   
                }
                Attr = str.Trim('\n');
            }
        }

        private void DisplayX2()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_DisplayX2;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            Title = LanguageManager.GetValue(raceType + "_Class");
            // X2 icons use the "Image_DMR_" prefix; the title key is built as in X1.
            ClassIcon = "Image_DMR_" + raceType;
            if (ProfileMgr.LevelRaceX2Profile.IsComingSoon(raceType))
            {
                PlayTime = string.Empty;
                Attr = string.Empty;
                EnemyAttrAddition = string.Empty;
                TaskProgress = string.Empty;
            }
            else if (ProfileMgr.LevelRaceX2Profile.IsFullPassed(raceType))
            {
                PlayTime = string.Empty;
                Attr = string.Empty;
                EnemyAttrAddition = string.Empty;
                TaskProgress = string.Empty;
            }
            else
            {
                var nextLevle = ProfileMgr.LevelRaceX2Profile.GetNextLevel(raceType);
                var nextLevelData = CfgDataCollection.GetLevelRaceX2CfgData().GetLevelRaceX2Data(raceType).GetLevelData(nextLevle);
                // In X2 the PlayTime slot shows the next level's target score instead of a time
                // limit.
                PlayTime = LanguageManager.GetAddColonValue("TargetScore") + nextLevelData.targetScore;
                EnemyAttrAddition = LanguageManager.GetAddColonValue("EnemyAttrAddition");
                var curLevel = ProfileMgr.LevelRaceX2Profile.GetCurLevel(raceType);
                var maxLevel = CfgDataCollection.GetLevelRaceX2CfgData().GetMaxLevel(raceType);
                // The step counter clamps the same way as in X1, with the maximum taken from the
                // X2 config's GetMaxLevel.
                int index = Mathf.Clamp(curLevel + 1, 1, maxLevel);
                TaskProgress = string.Concat(LanguageManager.GetAddColonValue("step"), index, '/', maxLevel);
                var diff = ProfileMgr.WeekInfoProfile.GetAiDifficult(openedLevelRaceType, raceType);
                var str = string.Empty;
                // The attribute lines are built exactly as in DisplayX1.
                foreach (var value in diff.Attr)
                {
                    var name = LocalizeUtils.GetPlanePara(value.Key);
                    var v = (value.Value * 100).ToString("F0") + '%';
                    str += name + " +" + v + '\n';
                }
                Attr = str.Trim('\n');
            }
        }
    }
}

#define TalkingData

using Photon;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;

    [AbstractMode(typeof (SinglePersonModeSelectionPage))]
    public class SinglePersonModeSelectionPageModel : AbstractMode
    {
        public readonly Property<string> _privateSurverNumProperty=new Property<string>();
        public readonly Property<string> _privateCareerWaveNumProperty=new Property<string>();
        public readonly BoolProperty _privateCareerUnlockProperty=new BoolProperty();
        public readonly Property<string> _privateCareerLockNumProperty=new Property<string>();
        public readonly BoolProperty _privateMissionUnlockProperty=new BoolProperty();
        public readonly Property<string> _privateMissionWaveNumProperty=new Property<string>();
        public readonly Property<string> _privateMissionLockNumProperty=new Property<string>();
        public readonly Property<string> _privateActiveNameProperty=new Property<string>();
        public readonly Property<string> _privateActiveTimeProperty=new Property<string>();
        public readonly BoolProperty _privateActiveBollProperty=new BoolProperty();
        public readonly Property<string> _privateActiveLockNumProperty=new Property<string>();
        private readonly BoolProperty _privateActiveLockSetProperty=new BoolProperty();
        private readonly BoolProperty _privateTimeLabelSetProperty=new BoolProperty();
        private readonly BoolProperty _privateActiveNameSetProperty=new BoolProperty();

        public readonly BoolProperty _privateCareerMarkVisibleProperty = new BoolProperty();
        public readonly BoolProperty _privateMissionMarkVisibleProperty = new BoolProperty();
        public readonly BoolProperty _privateLevelMarkVisibleProperty = new BoolProperty();

        public SinglePersonModeSelectionPageModel(SinglePersonModeSelectionPage pSingleModePageController) : base(pSingleModePageController)
        {
        }

        public string SurverNum
        {
            get
            {
                return this._privateSurverNumProperty.GetValue();
            }
            set
            {
                this._privateSurverNumProperty.SetValue(value);
            }
        }

        public string CareerWaveNum
        {
            get
            {
                return this._privateCareerWaveNumProperty.GetValue();
            }
            set
            {
                this._privateCareerWaveNumProperty.SetValue(value);
            }
        }

        public bool CareerUnlock
        {
            get
            {
                return this._privateCareerUnlockProperty.GetValue();
            }
            set
            {
                this._privateCareerUnlockProperty.SetValue(value);
            }
        }

        public string CareerLockNum
        {
            get
            {
                return this._privateCareerLockNumProperty.GetValue();
            }
            set
            {
                this._privateCareerLockNumProperty.SetValue(value);
            }
        }

        public bool MissionUnlock
        {
            get
            {
                return this._privateMissionUnlockProperty.GetValue();
            }
            set
            {
                this._privateMissionUnlockProperty.SetValue(value);
            }
        }

        public string MissionWaveNum
        {
            get
            {
                return this._privateMissionWaveNumProperty.GetValue();
            }
            set
            {
                this._privateMissionWaveNumProperty.SetValue(value);
            }
        }

        public string MissionLockNum
        {
            get
            {
                return this._privateMissionLockNumProperty.GetValue();
            }
            set
            {
                this._privateMissionLockNumProperty.SetValue(value);
            }
        }

        public string ActiveName
        {
            get
            {
                return this._privateActiveNameProperty.GetValue();
            }
            set
            {
                this._privateActiveNameProperty.SetValue(value);
            }
        }

        public string ActiveTime
        {
            get
            {
                return this._privateActiveTimeProperty.GetValue();
            }
            set
            {
                this._privateActiveTimeProperty.SetValue(value);
            }
        }

        public bool ActiveBoll
        {
            get
            {
                return this._privateActiveBollProperty.GetValue();
            }
            set
            {
                this._privateActiveBollProperty.SetValue(value);
            }
        }

        public string ActiveLockNum
        {
            get
            {
                return this._privateActiveLockNumProperty.GetValue();
            }
            set
            {
                this._privateActiveLockNumProperty.SetValue(value);
            }
        }

        public bool ActiveLockSet
        {
            get
            {
                return this._privateActiveLockSetProperty.GetValue();
            }
            set
            {
                this._privateActiveLockSetProperty.SetValue(value);
            }
        }

        public bool TimeLabelSet
        {
            get
            {
                return this._privateTimeLabelSetProperty.GetValue();
            }
            set
            {
                this._privateTimeLabelSetProperty.SetValue(value);
            }
        }

        public bool ActiveNameSet
        {
            get
            {
                return this._privateActiveNameSetProperty.GetValue();
            }
            set
            {
                this._privateActiveNameSetProperty.SetValue(value);
            }
        }

        public bool CareerMarkVisible
        {
            get
            {
                return this._privateCareerMarkVisibleProperty.GetValue();
            }
            set
            {
                this._privateCareerMarkVisibleProperty.SetValue(value);
            }
        }

        public bool MissionMarkVisible
        {
            get
            {
                return this._privateMissionMarkVisibleProperty.GetValue();
            }
            set
            {
                this._privateMissionMarkVisibleProperty.SetValue(value);
            }
        }

        public bool LevelMarkVisible
        {
            get
            {
                return this._privateLevelMarkVisibleProperty.GetValue();
            }
            set
            {
                this._privateLevelMarkVisibleProperty.SetValue(value);
            }
        }

        public void MinssionInfoClick()
        {
            string pTitle = LanguageManager.GetValue("MissionMode");
            string pInfo = LanguageManager.GetValue("MissionModeIntro");
            PageMgr.ShowPopPage("PopPage_ACTInfo", PageParam.Hash("Mode", GameMode.LABS_NAVAL_BATTLE, "Title", pTitle, "Info", pInfo));
        }

        public void SurverClick()
        {

            StartSurvivalMission();

#if TalkingData
            if (TutorialMgr.Inst.IsWork)
            {
                GA.GameAnalysis.GA_TutorialStep("进入单人生存模式", 1);
                TutorialMgr.Inst.CompleteStage(TutorialStage.PlaySuvive);
                HangarGuider.Inst.OnActiveUIObjClick();
            }
#endif
        }

        public void CareerClick()
        {
            if (!GameFuncMgr.IsCareerUnlocked)
            {
                var msg = LanguageManager.GetValue("LevelLimite", GameFuncMgr.CareerLimitLev);
                MonoSingleton<TipsMar>.Inst.Create(msg, TipsType.Common);
                this.CareerMarkVisible = false;
                return;
            }

            ProfileMgr.LocalUserProfile.CareereModeNew = false;
            RefreshNewGameModeFlag();
            SendMessenger(LanguageManager.GetValue("CarrerModeTitle"), ModePage.CareerMode);
        }

        public void MissionClick()
        {
            if (Singleton<UserProfile>.Inst.Level < GameFuncMgr.NavalBattleLimitLev)
            {
                var msg = LanguageManager.GetValue("LevelLimite", GameFuncMgr.NavalBattleLimitLev);
                MonoSingleton<TipsMar>.Inst.Create(msg, TipsType.Common);
                return;
            }

            ProfileMgr.LocalUserProfile.NavalBattleModeNew = false;
            RefreshNewGameModeFlag();
            SendMessenger(string.Format(LanguageManager.GetValue("MissionModeTitle"), LanguageManager.GetValue("Thalassocracy")), ModePage.MissionMode);
        }

        public void ActiveClick()
        {
            if (GameFuncMgr.IsLevelRaceUnlocked)
            {
                int restTime = 0;
                bool inTime = LevelRaceProfileHelper.CalcOpenTimeOffset(out restTime);
                if (inTime)
                {
                    ProfileMgr.LocalUserProfile.LevelRaceModeNew = false;
                    RefreshNewGameModeFlag();

                    GameMode currentCareLevelRaceMode = CfgDataCollection.GetLevelRaceDateLimitCfgData(true).GetCurrentCareLevelRaceMode();
                    SendMessenger(string.Format(LanguageManager.GetValue("SingleActiveTitle"), LanguageManager.GetValue(currentCareLevelRaceMode + "_Name")), ModePage.ActiveMode);
                }
                else
                {
                    var msg = GetLevelRaceLockTimeMsg();
                    MonoSingleton<TipsMar>.Inst.Create(msg, TipsType.Common);
                }
            }
            else
            {
                var msg = LanguageManager.GetValue("LevelLimite", GameFuncMgr.LevelRaceLimitLev);
                MonoSingleton<TipsMar>.Inst.Create(msg, TipsType.Common);
            }
        }

        private void SendMessenger(string pName, ModePage pModePage)
        {
            Messenger<string, ModePage>.Broadcast("ChangeTitle", pName, pModePage);
        }

        private string GetLevelRaceLockTimeMsg()
        {
            int restTime = 0;
            if (LevelRaceProfileHelper.CalcOpenTimeOffset(out restTime))
            {
                restTime = 0;
            }

            var timeString = TimeFormatter.FormatTimeForPvpBounds(restTime, TimeFormatter.TimeUnitType.t1);
            var msg = LanguageManager.GetAddColonValue("LevelRaceWillStartIn", AppendPos.Rear) + timeString;
            return msg;
        }

        public void RefreshLevelRaceName()
        {
            // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
            if (GameFuncMgr.IsLevelRaceUnlocked)
            {
                GameMode currentCareLevelRaceMode = CfgDataCollection.GetLevelRaceDateLimitCfgData(true).GetCurrentCareLevelRaceMode();
                ActiveName = LanguageManager.GetValue(currentCareLevelRaceMode + "_Name");
            }
            else
                ActiveName = string.Empty;
        }

        public void MoreInfo()
        {
            string pTitle = ActiveName == string.Empty ? LanguageManager.GetValue("SingleActiveMode") : ActiveName;
            string pInfo = LanguageManager.GetValue("LevelRaceIntro", pTitle, ActiveName);
            PageMgr.ShowPopPage("PopPage_ACTInfo", PageParam.Hash("Mode", GameMode.LEVEL_RACE, "Title", pTitle, "Info", pInfo));
        }

        // 开启生存战斗
        private void StartSurvivalMission()
        {
            Singleton<UserProfile>.Inst.TakeSnapshot();
            PhotonHelper.OfflineMode(GameMode.SURVIVAL, Utils.GenerateRandomTerrain(GameMode.SURVIVAL));
        }

        private void HidePage()
        {
            OnTapClose();
        }

        public void CheckLevelRaceTimeLimit()
        {
            bool isLevelRaceTime = false;
            if (GameFuncMgr.IsLevelRaceUnlocked)
            {
                ActiveNameSet = true;
                ActiveBoll = true;
                bool isOpen = false;
                int restTime = 0;
                isOpen = LevelRaceProfileHelper.CalcOpenTimeOffset(out restTime);
                if (isOpen)
                {
                    ActiveBoll = true;
                    isLevelRaceTime = true;
                    ActiveTime = LanguageManager.GetAddColonValue("LevelRaceWillEndIn", AppendPos.Rear) + TimeFormatter.FormatTimeForPvpBounds(restTime, TimeFormatter.TimeUnitType.t3);
                }
                else
                {
                    ActiveBoll = false;
                    ActiveTime = LanguageManager.GetAddColonValue("LevelRaceWillStartIn", AppendPos.Rear) + TimeFormatter.FormatTimeForPvpBounds(restTime, TimeFormatter.TimeUnitType.t3);
                    ActiveLockSet = false;
                    TimeLabelSet = true;
                }
            }
            else
            {
                ActiveNameSet = false;
                ActiveBoll = false;
                ActiveLockSet = true;
                TimeLabelSet = false;
                ActiveLockNum = string.Format(LanguageManager.GetValue("LevelLimite"), GameFuncMgr.LevelRaceLimitLev);
                ActiveTime = string.Empty;
            }

            bool visible = false;
            if (isLevelRaceTime && ProfileMgr.LocalUserProfile.LevelRaceModeNew)
            {
                visible = true;
            }

            LevelMarkVisible = visible;
        }

        public void RefreshNewGameModeFlag()
        {
            CareerMarkVisible = ProfileMgr.LocalUserProfile.CareereModeNew;
            MissionMarkVisible = ProfileMgr.LocalUserProfile.NavalBattleModeNew;
        }
    }
}

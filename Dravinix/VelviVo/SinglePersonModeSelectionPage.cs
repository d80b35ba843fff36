#define TalkingData


using UIBinding;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    [AbstractControl(typeof (SinglePersonModeSelectionPageModel))]
    public class SinglePersonModeSelectionPage : AbstractPage<SinglePersonModeSelectionPageModel>
    {
        public RectTransform surviveBtn;

        #region OnCreate

        public override void OnCreate()
        {
        }

        #endregion OnCreate

        #region OnShow()/OnHide()/OnClose()

        public override void OnBringIn()
        {
            InitPage();

            InvokeRepeating("CheckLevelRaceTimeLimit", 0, 1);

#if TalkingData
            if (TutorialMgr.Inst.IsWork)
            {
                HangarGuider.Inst.OnActiveUIObjClick();
            }
#endif

        }

        public override void OnDismiss()
        {
            CancelInvoke("CheckLevelRaceTimeLimit");
        }
        #endregion OnShow()/OnHide()/OnClose()

        #region InitPage()
        private void InitPage()
        {
            StandardModel.SurverNum = ProfileMgr.GameEtcProfile.SurvivalMaxWave + "/" + CfgDataCollection.GetSurvivalModeCfgData(true).MaxWave;
            StandardModel.CareerWaveNum = CareerRecordMgr.Inst.GetTotalStar() + "/" + CfgDataCollection.GetCareerCfgData(true).GetMaxStarWholeCareer();
            StandardModel.CareerUnlock = !GameFuncMgr.IsCareerUnlocked;
            StandardModel.CareerLockNum = string.Format(LanguageManager.GetValue("LevelLimite"), GameFuncMgr.CareerLimitLev);
            StandardModel.MissionLockNum = string.Format(LanguageManager.GetValue("LevelLimite"), GameFuncMgr.NavalBattleLimitLev);
            StandardModel.MissionWaveNum = LanguageManager.GetAddColonValue("completed", AppendPos.Rear) + ProfileMgr.NavalBattleProfile.GetPassedMissionCnt() + "/" + CfgDataCollection.GetNavalBattleCfgData(true).GetOpenMissionCnt();
            StandardModel.MissionUnlock = (Singleton<UserProfile>.Inst.Level < GameFuncMgr.NavalBattleLimitLev);

            StandardModel.RefreshNewGameModeFlag();

            StandardModel.RefreshLevelRaceName();
        }
        #endregion InitPage()

        private void CheckLevelRaceTimeLimit()
        {
            StandardModel.CheckLevelRaceTimeLimit();
        }

        private void fhh()
        {
            base.OnDismiss();
        }

    }
}

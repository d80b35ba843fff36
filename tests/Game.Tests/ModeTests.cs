using System.Linq;
using Dravinix;
using UnityEngine;
using UnityEngine.SceneManagement;
using VelviVo;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The single-player battle modes from the hangar on, through BattleTests' login harness.
    [Collection("Engine")]
    public class ModeTests
    {
        static T Page<T>(System.Func<System.Func<bool>, bool> runUntil, string name) where T : AbstractPage
        {
            Assert.True(runUntil(() => PageMgr.IsPageActice(name) && PageMgr.GetPage(name, null, false).Shown), name);
            return (T)PageMgr.GetPage(name, null, false);
        }

        // Survival from the single modes' page: its waves come one after another; the
        // first brought down by the HUD's missiles counts as cleared (the HUD's data page counts its
        // kills), the pause page's surrender ends the battle, the game-over page shows the waves and
        // the result goes to the server; back leads to the single modes in Level2.
        [Fact]
        public void SurvivalCountsItsClearedWavesAndEndsOnSurrender()
        {
            BattleTests.FromTheLogin("player.json", (answers, runUntil) =>
            {
                MonoSingletonAC<TempData>.Inst.Pop("LastEnterMode");
                SceneManager.LoadScene("Level2");
                Page<MainPage>(runUntil, "MainPage").OnTapSingle();
                Page<SinglePersonModeSelectionPage>(runUntil, "SinglePersonModeSelectionPage").StandardModel.SurverClick();
                var hud = Page<HUDPage>(runUntil, "HUDPage");
                var status = (BattleStatus_Survival)BattleStatusMgr.BattleStatus;
                var locker = Object.FindObjectOfType<TargetLockerManager>();
                Assert.True(runUntil(() =>
                {
                    if (locker.GetAirTargets().Count > 0 && hud.MissileReloaded)
                        hud.ClickMissile();
                    return status.wave == 1;
                }));
                // The HUD's data page shows the battle's kills in the survival layout.
                hud.ShowData();
                var data = Page<PopPage_GameData>(runUntil, "PopPage_GameData");
                Assert.Equal(status.GetKillNpcCount(), data.GetComponentInChildren<SurviveDataContext>().Kill);
                data.OnTapClose();
                hud.OnTapPause();
                Page<PopPage_Pause>(runUntil, "PopPage_Pause").OnTapSurrender();
                var over = Page<GameOver_Survive>(runUntil, "GameOver_Survive");
                Assert.True(runUntil(() => answers.Any(a => a.call.Method == "HandleGameResult")));
                var sent = answers.First(a => a.call.Method == "HandleGameResult");
                Assert.True(sent.answer.Success);
                Assert.Contains("\"wave\":1", (string)sent.call.Values[0]);
                Assert.Contains("\"#win\":0", (string)sent.call.Values[0]);
                Assert.Equal(LanguageManager.GetAddColonValue("WaveCompleted", AppendPos.Rear) + 1, over.WaveResult);
                Assert.True(runUntil(() => !MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.IsWaitingPageFinish));
                over.OnTapBtn1();
                Page<SinglePersonModeSelectionPage>(runUntil, "SinglePersonModeSelectionPage");
            });
        }

        // The naval battle from the single modes' page (the record of a player of level 10
        // with three planes): the mission's line-up of three planes of its category is picked,
        // the prepare page starts the battle, the ground missiles fired from the HUD once the
        // warship's cannon battery is locked bring it down, which clears the mission's one stage:
        // the mission is won, its result goes to the server, the game-over page says so and back
        // leads to the missions in Level2, where the mission reads completed.
        [Fact]
        public void NavalBattleMissionIsWonByBringingItsWarshipDown()
        {
            BattleTests.FromTheLogin("pvp.json", (answers, runUntil) =>
            {
                MonoSingletonAC<TempData>.Inst.Pop("LastEnterMode");
                SceneManager.LoadScene("Level2");
                Page<MainPage>(runUntil, "MainPage").OnTapSingle();
                Page<SinglePersonModeSelectionPage>(runUntil, "SinglePersonModeSelectionPage").StandardModel.MissionClick();
                var missions = Page<LABS_NAVAL_BATTLEPage>(runUntil, "LABS_NAVAL_BATTLEPage").StandardModel.MissionItem;
                Assert.EndsWith("0/1", missions.GetItem(0).CompleteNum);
                missions.GetItem(0).Click();
                var select = Page<SelectPlanePage>(runUntil, "SelectPlanePage");
                for (int i = 0; i < 3; i++)
                    select.PlaneList.GetItem(i).Click();
                select.OnTapClose();
                Assert.True(ProfileMgr.NavalBattlePlaneProfile.IsEnoughPlaneCnt(1, PlaneCategory.B));
                missions.GetItem(0).Click();
                Page<VelviVo.AntiWarshipPreparePage>(runUntil, "AntiWarshipPreparePage").OnTapStart();
                var hud = Page<HUDPage>(runUntil, "HUDPage");
                var status = (BattleStatus_NavalBattle)BattleStatusMgr.BattleStatus;
                Assert.Equal(new[] { 101, 102, 103 }, status.planes);
                var battery = BattleContext.GetAllUnits().Single(u => u.UnitType == Dravinix.UnitType.CannonBattery);
                Assert.Equal(Camp.Red, battery.Camp);
                Assert.NotNull(Object.FindObjectOfType<Warship>());
                var locker = Object.FindObjectOfType<TargetLockerManager>();
                Assert.True(runUntil(() =>
                {
                    if (locker.GetGroundTargets().Count > 0 && locker.playerPlaneAction.IsMissileGrReady)
                        hud.ClickMissileGr();
                    return BattleManager.Inst.IsFinished;
                }));
                Assert.Equal(Dravinix.GameResult.Win, status.gameResult);
                Assert.Equal(new[] { 1 }, status.cbAtTask);
                var over = Page<GameOver_NavalBattle>(runUntil, "GameOver_NavalBattle");
                Assert.Equal(LanguageManager.GetValue("Result_MissionComplete"), over.Title);
                // The stage's row: passed in this battle for the first time.
                Assert.True(over.ResultList.GetItem(0).IsPassed && over.ResultList.GetItem(0).IsNew);
                Assert.True(runUntil(() => answers.Any(a => a.call.Method == "HandleGameResult")));
                var sent = answers.First(a => a.call.Method == "HandleGameResult");
                Assert.True(sent.answer.Success);
                Assert.Contains("\"#win\":1", (string)sent.call.Values[0]);
                Assert.Contains("\"taskMask\":1", (string)sent.call.Values[0]);
                Assert.True(runUntil(() => !MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.IsWaitingPageFinish));
                over.OnTapBtn1();
                // The result's answer carries the naval record, which counts the mission completed.
                Assert.EndsWith("1/1", Page<LABS_NAVAL_BATTLEPage>(runUntil, "LABS_NAVAL_BATTLEPage").StandardModel.MissionItem.GetItem(0).CompleteNum);
            });
        }
    }
}

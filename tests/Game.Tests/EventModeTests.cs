using System.Linq;
using Dravinix;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The single-player event battles from the single modes' page, as the player runs them.
    [Collection("Engine")]
    public class EventModeTests
    {
        // Level2 after the login (or back from a battle, on the single modes), then the single modes.
        static void SingleModes(System.Func<System.Func<bool>, bool> runUntil)
        {
            SceneManager.LoadScene("Level2");
            Assert.True(runUntil(() => PageMgr.IsPageActice("MainPage") || PageMgr.IsPageActice("SingleModePage")));
            VelviVo.PageHepler.RedircetToPage((int)VelviVo.PageSwitchID.PageSwitchID_SelectPlane);
        }

        // The hangar after the login, then the single modes' event entry and its level race page.
        static VelviVo.LEVEL_RACEModel OpenLevelRace(System.Func<System.Func<bool>, bool> runUntil)
        {
            SingleModes(runUntil);
            Assert.True(runUntil(() => PageMgr.IsPageActice("SinglePersonModeSelectionPage")));
            ((VelviVo.SinglePersonModeSelectionPage)PageMgr.GetPage("SinglePersonModeSelectionPage")).StandardModel.ActiveClick();
            Assert.True(runUntil(() => PageMgr.IsPageActice("LEVEL_RACEPage")));
            return ((VelviVo.LEVEL_RACEPage)PageMgr.GetPage("LEVEL_RACEPage")).StandardModel;
        }

        // A tier's row: its planes picked on the plane page first (the owned basic plane in each
        // slot it needs), then the stage flown and won with the HUD's missiles.
        static void WinTier(VelviVo.LEVEL_RACEModel race, int planes, System.Func<System.Func<bool>, bool> runUntil)
        {
            race.ActiveItem.GetItem(0).Click();
            Assert.True(runUntil(() => PageMgr.IsPageActice("SelectPlanePage")));
            var select = (VelviVo.SelectPlanePage)PageMgr.GetPage("SelectPlanePage");
            for (int i = 0; i < planes; i++)
                select.PlaneList.GetItem(0).Click();
            select.OnTapClose();
            race.ActiveItem.GetItem(0).Click();
            Assert.True(runUntil(() => PageMgr.IsPageActice("HUDPage")));
            var hud = (VelviVo.HUDPage)PageMgr.GetPage("HUDPage");
            var locker = Object.FindObjectOfType<TargetLockerManager>();
            Assert.True(runUntil(() =>
            {
                if (locker.GetAirTargets().Count > 0 && hud.MissileReloaded)
                    hud.ClickMissile();
                return BattleManager.IsGameOver;
            }));
        }

        // The game's clock at a time of the shipped week (levelRaceDateLimit): the game takes its
        // time from each server answer, so each answer carries that time while play runs.
        internal static void At(System.DateTime utc, System.Action play)
        {
            double ms = (utc - TimeManager.UNIX_START).TotalMilliseconds;
            System.Action<JsonRPCParam, JsonRPCResult> clock = (call, answer) => answer["ServerTime"] = ms;
            AsyncJsonRPC.ResultProcesser = clock + AsyncJsonRPC.ResultProcesser;
            MonoSingleton<TimeManager>.Inst.ResetServerTime(ms);
            try { play(); }
            finally { AsyncJsonRPC.ResultProcesser -= clock; }
        }

        // The level race, open from Monday to Friday in the server's zone (UTC+8; here
        // Monday 04:00 there, still Sunday in UTC): a tier's stage won brings its row's rewards to
        // the result page, the result goes to the game server, the tier counts the stage passed,
        // and the page's first button goes back to the level race page.
        [Fact]
        public void LevelRaceStageIsWonWithItsRewards()
        {
            BattleTests.FromTheLogin("player.json", (answers, runUntil) => At(new System.DateTime(2026, 12, 20, 20, 0, 0, System.DateTimeKind.Utc), () =>
            {
                var race = OpenLevelRace(runUntil);
                WinTier(race, 3, runUntil);
                Assert.Equal(GameMode.LEVEL_RACE, BattleContext.GameMode);
                Assert.Equal(Dravinix.GameResult.Win, ((BattleStatus_LevelRace)BattleStatusMgr.BattleStatus).gameResult);
                Assert.True(runUntil(() => answers.Any(a => a.call.Method == "HandleGameResult")));
                var page = (VelviVo.GameOver_LevelRace)PageMgr.GetPage("GameOver_LevelRace");
                Assert.Equal(new[] { "+5", "+100" }, Enumerable.Range(0, page.RewardList.Count).Select(i => page.RewardList.GetItem(i).RewardAmount));
                Assert.Equal(1, ProfileMgr.LevelRaceProfile.GetCurLevel(LevelRaceType.B));
                Assert.True(runUntil(() => !MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.IsWaitingPageFinish));
                page.OnTapBtn1();
                Assert.True(runUntil(() => PageMgr.IsPageActice("LEVEL_RACEPage")));
            }));
        }

        // The x2 race, open on Saturday and Sunday in its place (here Saturday 04:00 in UTC+8, still
        // Friday in UTC): one plane, the enemy's score reaches the stage's target, and the result
        // page shows score and rewards.
        [Fact]
        public void LevelRaceX2StageReachesItsTargetScore()
        {
            BattleTests.FromTheLogin("player.json", (answers, runUntil) => At(new System.DateTime(2026, 12, 18, 20, 0, 0, System.DateTimeKind.Utc), () =>
            {
                var race = OpenLevelRace(runUntil);
                WinTier(race, 1, runUntil);
                var status = (BattleStatus_LevelRace)BattleStatusMgr.BattleStatus;
                Assert.Equal(GameMode.LEVEL_RACE_X2, BattleContext.GameMode);
                Assert.Equal(Dravinix.GameResult.Win, status.gameResult);
                Assert.Equal(1, status.score);
                Assert.True(runUntil(() => PageMgr.IsPageActice("GameOver_LevelRace")));
                var page = (VelviVo.GameOver_LevelRace)PageMgr.GetPage("GameOver_LevelRace");
                Assert.Equal("1/1", page.Score);
                Assert.Equal(new[] { "+5", "+100" }, Enumerable.Range(0, page.RewardList.Count).Select(i => page.RewardList.GetItem(i).RewardAmount));
                Assert.Equal(1, ProfileMgr.LevelRaceX2Profile.GetCurLevel(LevelRaceType.B));
            }));
        }

        // A career row of that mode, from the single modes' career list, into its battle.
        static VelviVo.HUDPage StartCareerRow(int row, System.Func<System.Func<bool>, bool> runUntil)
        {
            SingleModes(runUntil);
            Assert.True(runUntil(() => PageMgr.IsPageActice("SinglePersonModeSelectionPage")));
            ((VelviVo.SinglePersonModeSelectionPage)PageMgr.GetPage("SinglePersonModeSelectionPage")).StandardModel.CareerClick();
            Assert.True(runUntil(() => PageMgr.IsPageActice("CareerModePage")));
            ((VelviVo.CareerModePage)PageMgr.GetPage("CareerModePage")).StandardModel.CareerTable.GetItem(row).Click();
            Assert.True(runUntil(() => PageMgr.IsPageActice("HUDPage")));
            return (VelviVo.HUDPage)PageMgr.GetPage("HUDPage");
        }

        // The duel and the scuffle, career rows of their own modes: flown with the HUD's
        // missiles to their end (the duel's enemy down, the scuffle's time up), the game-over page
        // shows and the result goes to the game server.
        [Theory]
        [InlineData(2, GameMode.DUEL)]
        [InlineData(3, GameMode.SCUFFLE)]
        public void DuelAndScuffleAreWonFromTheCareerList(int row, GameMode mode)
        {
            BattleTests.FromTheLogin("player.json", (answers, runUntil) =>
            {
                var hud = StartCareerRow(row, runUntil);
                var locker = Object.FindObjectOfType<TargetLockerManager>();
                Assert.True(runUntil(() =>
                {
                    if (locker.GetAirTargets().Count > 0 && hud.MissileReloaded)
                        hud.ClickMissile();
                    return BattleManager.IsGameOver;
                }));
                Assert.Equal(mode, BattleContext.GameMode);
                Assert.True(runUntil(() => answers.Any(a => a.call.Method == "HandleGameResult")));
                Assert.True(PageMgr.IsPageActice("GameOver_Career"));
            });
        }

        // The cannon-only mission, given up from the pause page, ends lost and sends its result.
        [Fact]
        public void CannonOnlyMissionGivenUpEndsLost()
        {
            BattleTests.FromTheLogin("player.json", (answers, runUntil) =>
            {
                StartCareerRow(1, runUntil).OnTapPause();
                Assert.True(runUntil(() => PageMgr.IsPageActice("PopPage_Pause")));
                ((VelviVo.PopPage_Pause)PageMgr.GetPage("PopPage_Pause")).OnTapSurrender();
                Assert.True(runUntil(() => BattleManager.IsGameOver));
                Assert.Equal(GameMode.CANNON_ONLY, BattleContext.GameMode);
                Assert.Equal(Dravinix.GameResult.Lose, ((BattleStatus_Offline)BattleStatusMgr.BattleStatus).gameResult);
                Assert.True(runUntil(() => answers.Any(a => a.call.Method == "HandleGameResult" && a.call.Values[0].ToString().Contains("\"#win\":0"))));
            });
        }
    }
}

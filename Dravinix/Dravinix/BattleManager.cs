using UnityEngine;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// Runs a battle of the battle scene: starts the report and the offline mode's mission
    /// controller or the online room's battlefield, and finishes the battle once, offline by its
    /// controller and online when the room closes.
    /// </summary>
    public class BattleManager : MonoSingleton<BattleManager>
    {
        public bool IsFinished { get; private set; }
        public bool IsInMovie { get; set; }
        public bool OverPageReady { get; private set; }
        /// <summary>
        /// A battle in a plane the player does not own is a test flight.
        /// </summary>
        public bool IsTestFly { get; private set; }
        public Color winColor;
        public Color loseColor;
        public Color drawColor;

        public static bool IsGameOver
        {
            get { return Exist() && Inst.IsFinished; }
        }

        protected override void Construct()
        {
            BattleContext.Clear();
            IsTestFly = !ProfileMgr.PlaneProfile.ContainsPlane(ProfileMgr.PlaneProfile.CurrentPlane);
            BattleStatusMgr.StartBattle();
            if (!BattleContext.IsOnlineMode)
                AddMissionController(BattleContext.GameMode);
            else
                gameObject.AddComponent<Photon.BattlefieldMgr>();
        }

        private void AddMissionController(GameMode gameMode)
        {
            switch (gameMode)
            {
                case GameMode.SURVIVAL: gameObject.AddComponent<SurvivalController>(); break;
                case GameMode.BOSS: gameObject.AddComponent<BossController>(); break;
                case GameMode.DUEL: gameObject.AddComponent<DuelController>(); break;
                case GameMode.CANNON_ONLY: gameObject.AddComponent<CannonOnlyController>(); break;
                case GameMode.SCUFFLE: gameObject.AddComponent<ScuffleController>(); break;
                case GameMode.LEVEL_RACE: gameObject.AddComponent<LevelRaceController>(); break;
                case GameMode.LEVEL_RACE_X2: gameObject.AddComponent<LevelRaceX2Controller>(); break;
                case GameMode.LABS_NAVAL_BATTLE: gameObject.AddComponent<NavalBattleController>(); break;
                case GameMode.TUTORIAL: gameObject.AddComponent<TutorialController>(); break;
            }
        }

        public void SetOverPageReady(bool ready)
        {
            OverPageReady = ready;
        }

        public void FinishBattle_Offline()
        {
            if (IsFinished)
                return;
            IsFinished = true;
            BattleStatusMgr.FinishBattle();
            Messenger.Broadcast("GameOver");
            FightFinishPageController.Inst.FinishGame();
        }

        /// <summary>
        /// content is the server's result report; an early exit is no legal finish.
        /// </summary>
        public void FinishBattle_Online(string content, bool isEarlyExit)
        {
            if (IsFinished)
                return;
            IsFinished = true;
            BattleStatusMgr.HandlePhotonResponse(content);
            var status = BattleStatusMgr.BattleStatus as BattleStatus_Online;
            if (status != null)
                status.legalFinishGame = !isEarlyExit;
            // The match is settled on the server: the player's profile is asked for once the result shows.
            GameWatchdog.PutEvent_RequestUpdateUserProfile();
            Messenger.Broadcast("GameOver");
            FightFinishPageController.Inst.FinishGame();
        }

        /// <summary>
        /// Hands the offline report to the server, which settles the rewards.
        /// </summary>
        public void PostGameResult()
        {
            var status = BattleStatusMgr.BattleStatus as BattleStatus_Offline;
            if (status != null)
                Client.Request("HandleGameResult", Json.Serialize(status.ExportStatus()));
        }

        public Color GetColorByPvpResult(PvpResult result)
        {
            switch (result)
            {
                case PvpResult.Win: return winColor;
                case PvpResult.Planish: return drawColor;
                case PvpResult.Lose: return loseColor;
            }
            return Color.white;
        }

        public void PvpOver(PvpResult result)
        {
            FinishBattle_Offline();
        }
    }
}

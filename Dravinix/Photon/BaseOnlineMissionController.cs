/*
 * Base for online mission controllers. It waits until the battlefield has loaded before starting
 * the mission, and refreshes the on-screen battle clock about once per second while the room is in
 * battle. It also shows overtime and round notices. Subclasses supply UpdateBattlefieldInfo to
 * consume per-match values. A round change from round 2 on hides every unit and resets missiles at
 * once, then shows the round banner after a two-second realtime delay. When the room leaves
 * battle, the component disables itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dravinix;

namespace Photon
{
    public abstract class BaseOnlineMissionController : BaseMissionController
    {
        /// <summary>
        /// Seconds left until the next clock refresh; it starts at 0, so the first in-battle frame
        /// refreshes at once.
        /// </summary>
        private float _timeUpdateInterval;

        public abstract void UpdateBattlefieldInfo(Dictionary<byte, int> info);

        protected virtual void Update()
        {
            if (MonoSingletonAC<GameRoomMgr>.Inst.IsInBattle)
            {
                if (_timeUpdateInterval > 0f)
                {
                    _timeUpdateInterval -= Time.deltaTime;
                }
                else
                {
                    // LeftTime is divided by 1000 for display, so 90500 shows as 90.5.
                    _timeUpdateInterval = 1f;
                    MonoSingleton<BattleUIAgent>.Inst.UpdateTime(MonoSingleton<BattlefieldMgr>.Inst.LeftTime / 1000f);
                }
            }
            else
            {
                // Disabling stops Update on later frames, and nothing here turns it back on.
                enabled = false;
            }
        }

        /// <summary>
        /// Unity runs Start as a coroutine; polling each frame ensures MissionStart never runs
        /// before the battlefield has finished loading.
        /// </summary>
        IEnumerator Start()
        {
            while (!MonoSingletonAC<GameRoomMgr>.Inst.FinishLoadBattlefield)
            {
                yield return null;
            }
            MissionStart();
            yield break;
        }

        protected virtual void GameOver()
        {
        }

        public void EnteringOvertime()
        {
            TextManager inst = MonoSingleton<TextManager>.Inst;
            string infoDescription = LanguageManager.GetValue("PVPOverTime", new object[]
            {
                CfgDataCollection.GetGameModeTimeCfgData(true).GetGameOverTime(GameMode)
            });
            // The BDB act mode gets its own hint key, and every other mode gets the generic PvP
            // hint.
            string hint = LanguageManager.GetValue((GameMode != GameMode.PHOTON_ACT_BDB) ? "PVPOverTimeInfo" : "BDBOverTimeInfo");
            inst.ShowGameInfo(infoDescription, hint);
        }

        public void NextRound(int roundIndex)
        {
            // Round 1 skips this. Later rounds flag a movie, black out the screen, reset missiles
            // and deactivate every unit before the banner appears.
            if (roundIndex > 1)
            {
                MonoSingleton<BattleManager>.Inst.IsInMovie = true;
                MonoSingletonAC<FadeControl>.Inst.SetToBlack();
                this.ResetAllMissile();
                List<UnitManager> allUnits = BattleContext.GetAllUnits();
                using (List<UnitManager>.Enumerator enumerator = allUnits.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        UnitManager unitManager = enumerator.Current;
                        unitManager.gameObject.SetActive(false);
                    }
                }
            }
            this.StartCoroutine(this.NextRoundCoroutine(roundIndex));
        }

        private IEnumerator NextRoundCoroutine(int roundIndex)
        {
            // Realtime wait, so the banner still appears after two seconds if the time scale is
            // changed.
            yield return Yielders.GetWaitForSecondsRealtime(2f);
            string infoDescription = LanguageManager.GetValue("PHOTON_ACT_BDB_Round", new object[]
            {
                roundIndex
            });
            string hint = string.Empty;
            MonoSingleton<TextManager>.Inst.ShowGameInfo(infoDescription, hint);
            yield break;
        }

        public void RoundOver(int roundIndex)
        {
            TextManager inst = MonoSingleton<TextManager>.Inst;
            string infoDescription = LanguageManager.GetValue("PHOTON_ACT_BDB_RoundOver", new object[]
            {
                roundIndex
            });
            string hint = string.Empty;
            inst.ShowGameInfo(infoDescription, hint);
            this.ResetAllMissile();
        }

        public void ResetAllMissile()
        {
            // A null list and null entries are skipped, so this can run before any missile exists.
            List<MissileTrace> missileList = BattleContext.GetMissileList();
            if (missileList != null)
            {
                for (int i = 0; i < missileList.Count; i++)
                {
                    MissileTrace missileTrace = missileList[i];
                    if (missileTrace != null)
                    {
                        missileTrace.RoundReset();
                    }
                }
            }
        }
    }
}

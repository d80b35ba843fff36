/*
 * Keeps the current battle report and its computed result in static state. StartBattle clears the
 * report, picks an offline report subtype from BattleContext's game mode and stamps the shared
 * fields. FinishBattle stamps the end time and play time, then derives BattleResult from that
 * report. HandlePhotonResponse instead gets both the report and the result from a JSON response.
 * StartBattle must run before FinishBattle, or FinishBattle does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    //战报管理器
    public class BattleStatusMgr
    {
        //战报
        private static BattleStatus battleStatus;
        public static BattleStatus BattleStatus { get { return battleStatus; } private set { battleStatus = value; } }

        //战报计算结果
        private static Dictionary<string, object> battleResult;
        public static Dictionary<string, object> BattleResult { get { return battleResult; } private set { battleResult = value; } }


        //启动战斗
        public static void StartBattle()
        {
            //重置战报
            BattleStatus = null;

            //战斗设置
            GameMode gameMode = BattleContext.GameMode;
            int missionIndex = BattleContext.MissionIndex;

            // Modes not listed here leave BattleStatus null, so the stamping below and
            // FinishBattle's calculation are skipped, and BattleResult keeps whatever it held
            // before.
            if (gameMode == GameMode.SURVIVAL)
                BattleStatus = new BattleStatus_Survival();
            else if (gameMode == GameMode.BOSS || gameMode == GameMode.CANNON_ONLY || gameMode == GameMode.DUEL || gameMode == GameMode.SCUFFLE)
                BattleStatus = new BattleStatus_Career();
            else if (gameMode == GameMode.LEVEL_RACE || gameMode == GameMode.LEVEL_RACE_X2)
                BattleStatus = new BattleStatus_LevelRace();
            else if (gameMode == GameMode.LABS_NAVAL_BATTLE)
                BattleStatus = new BattleStatus_NavalBattle();

            //通用时间
            var status = BattleStatus as BattleStatus_Offline;
            // Every subtype created above derives from BattleStatus_Offline, so this cast only
            // yields null when no mode matched.
            if (status != null)
            {
                status.gameMode = gameMode;
                status.missionID = missionIndex;
                status.startTime = MonoSingleton<TimeManager>.Inst.ServerTimestamp;
                status.premiumList = ProfileMgr.PremiumProfile.GetAllActivePremium();
            }
        }

        //完成战斗
        public static void FinishBattle()
        {
            //通用时间
            var status = BattleStatus as BattleStatus_Offline;
            if (status != null)
            {
                status.finishTime = MonoSingleton<TimeManager>.Inst.ServerTimestamp;
                // Rounded up, so a game time of 61.2 seconds is stored as 62.
                status.gameTime = Mathf.CeilToInt(FightTimeMgr.Inst.GameTime);

                //战斗结果演算
                BattleResult = BattleResultCalcSimulator.CalcBattleResult_Offline(status);
            }
        }

        //数字化战报
        public static void HandlePhotonResponse(string jsonContent)
        {
            // The out argument writes the backing field directly, because a property cannot be
            // passed as out.
            BattleResult = BattleResultCalcSimulator.CalcBattleResult_Online(jsonContent, out battleStatus);
        }
    }
}

/*
 * Abstract report for battles tracked on the client. It collects per-battle fields during play and
 * flattens them into a string-keyed dictionary. Subclasses extend that dictionary by calling the
 * base export first and then adding their own keys. At export time it also pulls consumed weapons
 * and color smoke from FightConsumeMgr and the terrain name from BattleContext.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    //离线战报
    public abstract class BattleStatus_Offline : BattleStatus
    {
        public int missionID;                               //关卡编号
        public double startTime;                            //开始战斗时间
        public double finishTime;                           //结束战斗时间
        public int gameTime;                                //战斗用时(单位:秒)
        public int criCnt;                                  //暴击次数
        public List<int> premiumList = new List<int>();     //携带Premium
        public List<int> npcPlaneList = new List<int>();    //NPC机ID
        public GameResult gameResult;                       //战斗结果
        public int pkc;                                     //玩家击杀数

        public float totalDamage;                           //总输出
        public float totalLostHp;                           //总玩家损失

        public virtual Dictionary<string, object> ExportStatus()
        {
            var result = new Dictionary<string, object>();
            result["gameMode"] = gameMode;
            result["missionID"] = missionID;
            result["startTime"] = startTime;
            result["finishTime"] = finishTime;
            result["gameTime"] = gameTime;
            result["criCnt"] = criCnt;
            // The stored value is the same dictionary object FightConsumeMgr keeps, so clearing it
            // there also empties this entry.
            result["weapon"] = FightConsumeMgr.GetConsumeWeapon();
            result["premium"] = premiumList;
            result["npcPlaneList"] = npcPlaneList;
            // Damage and lost HP are rounded up to integers, e.g. 120.1 becomes 121.
            result["totalDamage"] = Mathf.CeilToInt(totalDamage);
            result["totalLostHp"] = Mathf.CeilToInt(totalLostHp);
            result["planes"] = planes;
            result["terrain"] = BattleContext.TerrainName.ToString();

            var colorSmoke = FightConsumeMgr.GetConsumeColorSmoke();
            // The colorSmoke key is left out entirely when nothing was consumed.
            if (colorSmoke.Count > 0)
                result["colorSmoke"] = colorSmoke;

            // Win maps to 1; any other GameResult value maps to 0.
            result["#win"] = gameResult == GameResult.Win ? 1 : 0;
            return result;
        }

        public override int GetKillNpcCount()
        {
            // The count equals the number of NPC plane IDs recorded, duplicates included.
            return npcPlaneList.Count;
        }

        public override int GetPlayerKilledCount()
        {
            return pkc;
        }
    }
}

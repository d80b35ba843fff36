/*
 * Debug logging for the plane AI, active only in builds that define LOG_AI. Every logging method
 * carries Conditional("LOG_AI"), so without that symbol the calls to it are removed at the call
 * site. A static table maps each AIPlaneStateType to a readable Chinese label. GetAIPlaneStateName
 * is not conditional and builds the labels that the state-entry and candidate-list logs print.
 * Each logging method returns early on a null entity, so a null entity silences that call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Conditional = System.Diagnostics.ConditionalAttribute;

namespace Dravinix
{
    /// <summary> AI调试用日志 </summary>
    public class AILogger
    {
        #region 各状态与AI -----------------------------------------------------------------------

        /// <summary> AI各状态的名称字典 </summary>
        private static Dictionary<AIPlaneStateType, string> AIPlaneStateNameDic = new Dictionary<AIPlaneStateType, string>(default(AIPlaneStateTypeComparer))
        {
            { AIPlaneStateType.NoTargetFreeFly, "无目标漫飞" },
            { AIPlaneStateType.FarFreeFly, "远距离漫飞" },
            { AIPlaneStateType.FarTrace, "远距离追踪" },
            { AIPlaneStateType.MidFreeFly, "中距离漫飞" },
            { AIPlaneStateType.MidDownSpeedMissileFire, "中距离减速导弹打击" },
            { AIPlaneStateType.MidRegSpeedMissileFire, "中距离普速导弹打击" },
            { AIPlaneStateType.MidUpSpeedMissileFire, "中距离加速导弹打击" },
            { AIPlaneStateType.MidAdjustDir, "中距离方向调整" },
            { AIPlaneStateType.MidMoveAway, "中距离远离" },
            { AIPlaneStateType.MidMoveAwayGround, "中距离远离地面单位" },
            { AIPlaneStateType.NearFreeFly, "近距离漫飞" },
            { AIPlaneStateType.NearFaceRush, "近距离直冲" },
            { AIPlaneStateType.NearSidelingRush, "近距离斜冲" },
            { AIPlaneStateType.NearDownSpeedAttack, "近距离减速攻击" },
            { AIPlaneStateType.NearDownSpeedAttackGround, "近距离减速攻击地面" },
            { AIPlaneStateType.NearDownSpeedRotate, "近距离减速旋转(缠斗)" },
            { AIPlaneStateType.NearRegSpeedRotate, "近距离普速旋转(缠斗)" },
            { AIPlaneStateType.NearUpSpeedRotate, "近距离加速旋转(缠斗)" },
            { AIPlaneStateType.NearMoveAway, "近距离远离" },
            { AIPlaneStateType.NearMoveAwayGround, "近距离远离地面单位" },
            { AIPlaneStateType.UpSpeedThruPreL, "加速穿越(左)准备阶段" },
            { AIPlaneStateType.FitBeCannonHitL2R, "适合被机炮打击飞行(左至右)" },
            { AIPlaneStateType.UpSpeedThruPreR, "加速穿越(右)准备阶段" },
            { AIPlaneStateType.FitBeCannonHitR2L, "适合被机炮打击飞行(右至左)" },
            { AIPlaneStateType.NearSpiralL, "近距离左旋转" },
            { AIPlaneStateType.NearSpiralR, "近距离右旋转" },
            { AIPlaneStateType.NearBacksideAdjustDis, "近距离后方距离调整" },
            { AIPlaneStateType.MoveAwayMeleeCenter, "混战脱离中心" },
            { AIPlaneStateType.Flag_Capturing, "夺取敌旗状态" },
            { AIPlaneStateType.Flag_Holding, "归还敌旗状态" },
            { AIPlaneStateType.Flag_Protect, "护旗状态(护卫)" },
            { AIPlaneStateType.Flag_Recapture, "归还己方旗帜状态" },
            { AIPlaneStateType.Init, "初始状态" },
            { AIPlaneStateType.FallBack, "应急状态(!!!请检查状态系统.)" },
            { AIPlaneStateType.Null, "空状态" },
            { AIPlaneStateType.Temporary, "开发临时占位状态" },
            { AIPlaneStateType.Sample, "全局状态 - 示例状态" },
            { AIPlaneStateType.GlobalFirst, "全局状态 - 首状态" },
            { AIPlaneStateType.GlobalAerobatic, "全局状态 - 特技动作" },
            { AIPlaneStateType.GlobalFlagTrigger, "全局状态 - 战旗触发器" },
            { AIPlaneStateType.SpeedAdjust, "全局状态 - 速度调整" },
            { AIPlaneStateType.AvoidObstacle, "全局状态 - 障碍物探测与躲避状态" },
            { AIPlaneStateType.AvoidObstacleV5, "全局状态 - 障碍物探测与躲避状态(新版)" },
            { AIPlaneStateType.AvoidOutRange, "全局状态 - 移动边缘探测" },
            { AIPlaneStateType.AvoidTerrianByHeight, "全局状态 - 低空飞行探测" },
        };

        /// <summary> 各具体状态刷新状态名称,部分状态要刷自己的具体参数 </summary>
        [Conditional("LOG_AI")]
        public static void UpdateAIPlaneStateName(AIPlaneStateType stateType, ref string name)
        {
            // When LOG_AI is undefined this call is removed, so the caller's name keeps whatever
            // value it had before.
            name = GetAIPlaneStateName(stateType);
        }

        [Conditional("LOG_AI")]
        public static void LogAIPlaneStateEnter(AIPlaneEntity entity, IAIPlaneState state)
        {
            // The entity is checked but state is not, so state must be non-null when LOG_AI is
            // defined.
            if (entity == null) { return; }
            Debugger.LogWarningFormat("AI = {0}, 进入状态 = {1}", entity.AITrans.gameObject.name, GetAIPlaneStateName(state.StateType));
        }

        /// <summary>
        /// Logs the states the AI could move into, each with its weight, plus the total weight and
        /// the random roll that will pick one.
        /// </summary>
        [Conditional("LOG_AI")]
        public static void LogCanEnterStateList(AIPlaneEntity entity, List<AIPlaneStateType> canEnterStateList, List<float> probList, float totalProb, float randomVal)
        {
            if (entity == null) { return; }
            string strCanEnterList = string.Empty;
            // probList is read at the same index as canEnterStateList, so it must have at least as
            // many entries or the indexer throws.
            for (int i = 0; i < canEnterStateList.Count; i++)
            {
                // For states A and B with weights 0.3 and 0.7 this builds "labelA [A]_0.3 #labelB
                // [B]_0.7 #".
                strCanEnterList += GetAIPlaneStateName(canEnterStateList[i]) + "_" + probList[i] + " #";
            }
            //用去掉换行符的方式，是为了方便全部输出
            strCanEnterList = "[" + strCanEnterList.TrimEnd('#') + " 总概率 = " + totalProb + " 随机概率 = " + randomVal + "]";
            // The trimmed list is wrapped with the totals, for example "[labelA [A]_0.3 #labelB
            // [B]_0.7  总概率 = 1 随机概率 = 0.42]".
            Debugger.LogWarningFormat("AI = {0}, 可选状态 = {1}", entity.AITrans.gameObject.name, strCanEnterList);
        }

        [Conditional("LOG_AI")]
        public static void LogAITargetCondition(AIPlaneEntity entity, AIAttackTargetStatus targetStatus)
        {
            if (entity == null) { return; }
            Debugger.LogWarningFormat("AI = {0}, 目标状态: {1}]", entity.AITrans.gameObject.name, targetStatus);
        }

        /// <summary>
        /// Always returns text, with the enum value in brackets, so states missing from the table
        /// still show up in logs.
        /// </summary>
        public static string GetAIPlaneStateName(AIPlaneStateType stateType)
        {
            string name = string.Empty;
            // On a miss, TryGetValue overwrites name with null, and the else branch replaces it.
            if (AIPlaneStateNameDic.TryGetValue(stateType, out name))
            {
                // A mapped state reads as label plus raw value, for example "无目标漫飞
                // [NoTargetFreeFly]".
                name += " [" + stateType + "]";
            }
            else
            {
                // An unmapped state is shown only by its enum text, which is the member name, or
                // the number if the value has no named member.
                name = "[" + stateType + "]";
            }
            return name;
        }

        #endregion

        #region 调试信息打印 ---------------------------------------------------------------------

        /// <summary> 普通日志信息 </summary>
        [Conditional("LOG_AI")]
        public static void Log(AIPlaneEntity entity, string msg)
        {
            // In the plain Log, LogWarning and LogError overloads, entity serves only as this null
            // gate and is not printed, so the message must name the AI itself.
            if (entity == null) { return; }
            Debugger.Log(msg);
        }

        /// <summary> 普通日志信息(格式化) </summary>
        [Conditional("LOG_AI")]
        public static void Log(AIPlaneEntity entity, string format, params object[] args)
        {
            if (entity == null) { return; }
            // args goes straight to the formatter, so the placeholders in format must match the
            // number of arguments.
            Debugger.LogFormat(format, args);
        }

        /// <summary> 警告信息 </summary>
        [Conditional("LOG_AI")]
        public static void LogWarning(AIPlaneEntity entity, string msg)
        {
            if (entity == null) { return; }
            Debugger.LogWarning(msg);
        }

        /// <summary> 错误信息 </summary>
        [Conditional("LOG_AI")]
        public static void LogError(AIPlaneEntity entity, string msg)
        {
            if (entity == null) { return; }
            Debugger.LogError(msg);
        }

        #endregion

    }
}

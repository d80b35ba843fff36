/*
 * Parses a JSON object keyed by AI id into AIActionPara records held in a dictionary, which
 * GetAIActionPara then looks up by id. Each JSON value is one comma-separated string holding six
 * fields in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;

namespace Dravinix
{
    public class AIActionParaCfgData : TextCfgData, IAIActionParaCfgData
    {
        /// <summary>
        /// 数据缓存字典
        /// </summary>
        private Dictionary<int, AIActionPara> dataDic;

        public AIActionParaCfgData()
            : base()
        {
            dataDic = new Dictionary<int, AIActionPara>();
        }

        /// <summary>
        /// 配置文件名
        /// </summary>
        /// <value>The name of the configuration file.</value>
        public override string ConfigFileName
        {
            get { return ("aiActionPara"); }
        }

        /// <summary>
        /// 重载加载数据方法
        /// </summary>
        /// <param name="cfgDataContent">文本类配置数据内容</param>
        protected override void Load(string cfgDataContent)
        {
            // If the content is not a JSON object, the as-cast yields null and the foreach below
            // throws. The dictionary is not cleared first, so ids missing from a reload keep their
            // old entries.
            var jdata = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            foreach (var kvpair in jdata)
            {
                int aiId = int.Parse(kvpair.Key);
                //WarSceneActionItemPools,SceneTrigger,Interval
                string[] ActionItemPools_SceneTrigger_Interval = kvpair.Value.ToString().Split(',');

                // Field order is pools, trigger, a pipe-separated speed list, interval, active
                // time, then deactive time; e.g. "3,0.5,1|2.5,2,1.5,4" gives pools 3, trigger 0.5,
                // speeds {1, 2.5}, interval 2, active 1.5 and deactive 4.
                int ActionItemPools = int.Parse(ActionItemPools_SceneTrigger_Interval[0]);
                // Invariant culture keeps the dot as the decimal separator whatever the device
                // locale is.
                float SceneTrigger = float.Parse(ActionItemPools_SceneTrigger_Interval[1], CultureInfo.InvariantCulture);
                string[] SpeedValue = ActionItemPools_SceneTrigger_Interval[2].Split('|');
                float[] fSpeedValue = new float[SpeedValue.Length];
                for (int i = 0; i < SpeedValue.Length; i++)
                {
                    fSpeedValue[i] = float.Parse(SpeedValue[i], CultureInfo.InvariantCulture);
                }
                float Interval = float.Parse(ActionItemPools_SceneTrigger_Interval[3], CultureInfo.InvariantCulture);
                float activeTime = float.Parse(ActionItemPools_SceneTrigger_Interval[4], CultureInfo.InvariantCulture);
                float deactiveTime = float.Parse(ActionItemPools_SceneTrigger_Interval[5], CultureInfo.InvariantCulture);


                var aiActionPara = new AIActionPara(ActionItemPools, SceneTrigger, fSpeedValue, Interval, activeTime, deactiveTime);
                // Indexer assignment, so a repeated id overwrites the earlier entry rather than
                // throwing.
                dataDic[aiId] = aiActionPara;
            }
        }
        public AIActionPara GetAIActionPara(int aiId)
        {
            // Returns null for an unknown id, so callers must check the result.
            AIActionPara actionPara = null;
            if (dataDic.TryGetValue(aiId, out actionPara))
            {
                return actionPara;
            }
            else
                return null;


        }
    }
}

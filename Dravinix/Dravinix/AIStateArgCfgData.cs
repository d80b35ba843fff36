/*
 * Reads the state picker's tuning tables from a JSON file into dictionaries keyed by
 * AIPlaneStateType. The dictionaries and head lists are created once in the constructor and only
 * cleared and refilled by Load, so callers holding them see each reload. Every table is optional,
 * and a missing one leaves its dictionary empty.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// Arguments of the AI plane state picker from the "aiStateArg" file; each table maps an
    /// AIPlaneStateType name to comma-separated numbers:
    /// "fixed" (sustain and cooldown seconds), "prob" (weight per behaviour level),
    /// "enemyType" and "enemyLockWho" (factors per column of "enemyTypeHead" and
    /// "enemyLockWhoHead"), "melee" (one factor in melee battles).
    /// </summary>
    public class AIStateArgCfgData : TextCfgData, IAIStateArgCfgData
    {
        public AIStateArgCfgData()
        {
            // Each dictionary compares its enum keys with AIPlaneStateTypeComparer.
            AiStateFixedParam = NewDic<AIStateFixedParam>();
            StateProbDic = NewDic<List<float>>();
            EnemyTypeArgsDic = NewDic<List<float>>();
            EnemyLockWhoArgsDic = NewDic<List<float>>();
            MeleeModeArgsDic = NewDic<float>();
            EnemyTypeArgsHead = new List<int>();
            EnemyLockWhoArgsHead = new List<int>();
        }

        public override string ConfigFileName { get { return "aiStateArg"; } }

        public Dictionary<AIPlaneStateType, AIStateFixedParam> AiStateFixedParam { get; private set; }
        public Dictionary<AIPlaneStateType, List<float>> StateProbDic { get; private set; }
        public List<int> EnemyTypeArgsHead { get; private set; }
        public Dictionary<AIPlaneStateType, List<float>> EnemyTypeArgsDic { get; private set; }
        public List<int> EnemyLockWhoArgsHead { get; private set; }
        public Dictionary<AIPlaneStateType, List<float>> EnemyLockWhoArgsDic { get; private set; }
        public Dictionary<AIPlaneStateType, float> MeleeModeArgsDic { get; private set; }

        protected override void Load(string cfgDataContent)
        {
            var json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            AiStateFixedParam.Clear();
            foreach (var pair in Rows(json, "fixed"))
            {
                var values = ParseFloats(pair.Value);
                // "4,10" gives Sustain 4 and Cooldown 10; "4" alone gives Cooldown 0.
                AiStateFixedParam[pair.Key] = new AIStateFixedParam { Sustain = values[0], Cooldown = values.Count > 1 ? values[1] : 0f };
            }
            FillLists(StateProbDic, Rows(json, "prob"));
            FillLists(EnemyTypeArgsDic, Rows(json, "enemyType"));
            FillLists(EnemyLockWhoArgsDic, Rows(json, "enemyLockWho"));
            MeleeModeArgsDic.Clear();
            foreach (var pair in Rows(json, "melee"))
                MeleeModeArgsDic[pair.Key] = Convert.ToSingle(pair.Value, System.Globalization.CultureInfo.InvariantCulture);
            // A missing head reads as empty and leaves an empty list.
            FillHead(EnemyTypeArgsHead, DataUtil.TryGetString(json, "enemyTypeHead", string.Empty));
            FillHead(EnemyLockWhoArgsHead, DataUtil.TryGetString(json, "enemyLockWhoHead", string.Empty));
        }

        private static Dictionary<AIPlaneStateType, T> NewDic<T>()
        {
            return new Dictionary<AIPlaneStateType, T>(new AIPlaneStateTypeComparer());
        }

        private static IEnumerable<KeyValuePair<AIPlaneStateType, object>> Rows(Dictionary<string, object> json, string table)
        {
            var rows = DataUtil.TryGetDictionary(json, table);
            // A missing table yields no rows, so after the caller's Clear its dictionary stays
            // empty.
            if (rows == null)
                yield break;
            foreach (var pair in rows)
                yield return new KeyValuePair<AIPlaneStateType, object>((AIPlaneStateType)Enum.Parse(typeof(AIPlaneStateType), pair.Key), pair.Value);
        }

        private static List<float> ParseFloats(object value)
        {
            return DataUtil.ParseFloatList(value.ToString(), ',');
        }

        private static void FillHead(List<int> head, string text)
        {
            head.Clear();
            if (text.Length > 0)
                head.AddRange(DataUtil.ParseIntList(text, ','));
        }

        private static void FillLists(Dictionary<AIPlaneStateType, List<float>> dic, IEnumerable<KeyValuePair<AIPlaneStateType, object>> rows)
        {
            // Cleared first, so a state left out of the new file loses its old row.
            dic.Clear();
            foreach (var pair in rows)
                dic[pair.Key] = ParseFloats(pair.Value);
        }
    }
}

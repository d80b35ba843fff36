/*
 * Loads AI manoeuvre parameters from a JSON file and picks a manoeuvre for an AI by weighted
 * chance. Load fills a parameter list, a per-state list of weights by grade, and two level tables.
 * The GetParam overloads narrow the list by state type or by include and exclude lists. Pick then
 * filters by squared distance, area and height before drawing. LoadConfig or Load must run before
 * any lookup.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// AI manoeuvre settings of the "aiMoveStateParam" file. "states" maps each AIMoveStateType
    /// name to its AIMoveStateParam fields plus "prob", its weight per AI grade; "keepDirProb"
    /// and "sustainScale" map AI levels to values.
    /// </summary>
    public class AIMoveStateParamCfgData : IAIMoveStateParamCfgData
    {
        private readonly List<AIMoveStateParam> paramList = new List<AIMoveStateParam>();
        /// <summary>
        /// One weight per AI grade for each state; a state with no "prob" has no entry and weighs
        /// 0.
        /// </summary>
        private readonly Dictionary<AIMoveStateType, List<float>> probDic = new Dictionary<AIMoveStateType, List<float>>(new AIMoveStateTypeComparer());
        private Dictionary<string, object> keepDirProb;
        private Dictionary<string, object> sustainScale;

        public void LoadConfig()
        {
            Load(ConfigDataHelper.ReadFileContent("aiMoveStateParam"));
        }

        public void Load(string content)
        {
            // Both collections are cleared, so a reload replaces the data; the two level tables
            // are replaced at the end.
            paramList.Clear();
            probDic.Clear();
            var json = Json.Deserialize(content) as Dictionary<string, object>;
            foreach (var pair in DataUtil.TryGetDictionary(json, "states"))
            {
                // A state entry that is not a JSON object makes this cast throw.
                var data = (Dictionary<string, object>)pair.Value;
                var param = new AIMoveStateParam();
                // Sets by reflection every public non-const field of AIMoveStateParam whose name
                // is a key, converted to the field's type. Fields without a key keep their
                // defaults.
                foreach (var field in typeof(AIMoveStateParam).GetFields())
                {
                    if (!field.IsLiteral && data.ContainsKey(field.Name))
                        field.SetValue(param, global::Utils.ReadType(data[field.Name], field.FieldType));
                }
                // msType comes from the state's key and overrides any "msType" value read above;
                // an unknown name makes Enum.Parse throw.
                param.msType = (AIMoveStateType)Enum.Parse(typeof(AIMoveStateType), pair.Key);
                paramList.Add(param);
                if (data.ContainsKey("prob"))
                    probDic[param.msType] = DataUtil.ParseFloatList(data["prob"].ToString(), ',');
            }
            keepDirProb = DataUtil.TryGetDictionary(json, "keepDirProb") ?? new Dictionary<string, object>();
            sustainScale = DataUtil.TryGetDictionary(json, "sustainScale") ?? new Dictionary<string, object>();
        }

        public AIMoveStateParam GetParam(AIMoveStateType stateType)
        {
            // Null when no entry has that type.
            return paramList.Find(param => param.msType == stateType);
        }

        public AIMoveStateParam GetParam(int grade, float sqrtDis, int area, float height)
        {
            return Pick(paramList, grade, sqrtDis, area, height);
        }

        public AIMoveStateParam GetParamWithin(List<AIMoveStateType> fromList, int grade, float sqrtDis, int area, float height)
        {
            return Pick(paramList.FindAll(param => fromList.Contains(param.msType)), grade, sqrtDis, area, height);
        }

        public AIMoveStateParam GetParamWithout(List<AIMoveStateType> ignoreList, int grade, float sqrtDis, int area, float height)
        {
            return Pick(paramList.FindAll(param => !ignoreList.Contains(param.msType)), grade, sqrtDis, area, height);
        }

        public float GetAiKeepDirProb(int aiLevel)
        {
            // Levels are looked up by their decimal text, so level 3 reads key "3".
            return DataUtil.TryGetFloat(keepDirProb, aiLevel.ToString());
        }

        public float GetAiSustainScale(int aiLevel)
        {
            // A level missing from the table gives 1.
            return DataUtil.TryGetFloat(sustainScale, aiLevel.ToString(), 1f);
        }

        /// <summary>
        /// Draws among the manoeuvres allowed at this squared distance, area and height, by their
        /// weight for the grade (grades past the list use its last weight). With none allowed the
        /// first candidate is taken, so a manoeuvre is always found while any is configured.
        /// </summary>
        private AIMoveStateParam Pick(List<AIMoveStateParam> candidates, int grade, float sqrtDis, int area, float height)
        {
            var valid = candidates.FindAll(param => param.IsInValidDis(sqrtDis) && param.IsInValidArea(area) && param.IsInValidHeight(height));
            float total = 0f;
            var weights = new List<float>(valid.Count);
            foreach (var param in valid)
            {
                List<float> probs;
                float weight = probDic.TryGetValue(param.msType, out probs) && probs.Count > 0
                    ? probs[Math.Min(Math.Max(grade, 1), probs.Count) - 1] : 0f;
                weights.Add(weight);
                total += weight;
            }
            // Example: weights 2, 0 and 3 give a total of 5. A roll of 4 passes the first (4 > 2,
            // leaving 2), skips the zero one and lands on the third (2 <= 3).
            float roll = UnityEngine.Random.Range(0f, total);
            for (int i = 0; i < valid.Count; i++)
            {
                if (weights[i] > 0f && roll <= weights[i])
                    return valid[i];
                roll -= weights[i];
            }
            // Reached when nothing is allowed, or when all weights are 0 (the roll is then 0 and
            // no weight passes the > 0 test). The fallback is the first unfiltered candidate,
            // which may lie outside the distance, area or height rules; with no candidates it is
            // null.
            return candidates.Count > 0 ? candidates[0] : null;
        }
    }
}

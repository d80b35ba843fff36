/*
 * Parses the "techAttr" JSON text into one TechnologyAttr per tech id, each holding a list of
 * parameters with their float values. The base class calls Load only when the text differs from
 * the last text loaded. The JSON nests three levels: tech id, then parameter type id, then an
 * object whose values become the parameter's value list in enumeration order, with their keys
 * ignored. GetTechnologyAttr then searches the resulting list by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;

namespace Dravinix
{
    public class TechAttrCfgData : TextCfgData
    {
        private readonly List<TechnologyAttr> attrDataList;

        public override string ConfigFileName
        {
            get
            {
                return "techAttr";
            }
        }

        protected override void Load(string cfgDataContent)
        {
            Dictionary<string, object> json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;

            // Clear is inside this check, so text that does not parse to a JSON object leaves the
            // previous attributes in place.
            if (json != null)
            {
                attrDataList.Clear();

                foreach (KeyValuePair<string, object> data in json)
                {
                    List<TechnologyPara> techParaList = new List<TechnologyPara>();
                    var techID = int.Parse(data.Key);
                    Dictionary<string, object> dict1 = data.Value as Dictionary<string, object>;
                    // A tech whose value is not an object is skipped entirely rather than added
                    // with no parameters.
                    if (dict1 != null)
                    {
                        foreach (KeyValuePair<string, object> paraData in dict1)
                        {
                            int paraType = int.Parse(paraData.Key);
                            // The numeric key is cast to ParameterType without checking that the
                            // enum defines that value.
                            ParameterType pa = (ParameterType) paraType;
                            List<float> pValues = new List<float>();

                            Dictionary<string, object> dict2 = paraData.Value as Dictionary<string, object>;
                            // A parameter whose value is not an object is dropped, but its tech is
                            // still added with its other parameters.
                            if (dict2 != null)
                            {
                                foreach (KeyValuePair<string, object> data1 in dict2)
                                {
                                    // Convert.ToSingle accepts whatever numeric type the parser
                                    // produced: {"1":{"a":0.5,"b":2}} under a parameter gives the
                                    // values [0.5, 2].
                                    float vf = System.Convert.ToSingle(data1.Value);
                                    pValues.Add(vf);
                                }

                                TechnologyPara paraData1 = new TechnologyPara(pa, pValues);
                                techParaList.Add(paraData1);
                            }
                        }

                        TechnologyAttr newAttr = new TechnologyAttr(techID, techParaList);

                        attrDataList.Add(newAttr);
                    }
                }
            }
        }

        public TechnologyAttr GetTechnologyAttr(int techId)
        {
            // Returns the first attribute with the given id, or null when none matches.
            return this.attrDataList.FirstOrDefault(item => item.Id == techId);
        }

        public TechAttrCfgData()
        {
            attrDataList = new List<TechnologyAttr>();
        }
    }
}

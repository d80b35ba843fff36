/*
 * Loads weighted revive points from a JSON list and picks a revive position away from enemies. The
 * distance from each point to its nearest enemy scales that point's weight, and points that end
 * with no positive weight are dropped. One of the five highest-weighted points left is chosen at
 * random. If no point is left, or no config has been loaded, a random position at height 2000 is
 * returned instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace Dravinix
{
    public class RevivePointData
    {
        public Vector3 Point;
        public int Weight;
    }

    [Hotfix]
    public class RevivePointCfgData : TextCfgData
    {
        private List<RevivePointData> _revivePointDatas;

        public override string ConfigFileName
        {
            get { return "revivePointData"; }
        }

        /// <summary>
        /// A list of points with "Point" written "(x,y,z)" and "Weight".
        /// </summary>
        protected override void Load(string cfgDataContent)
        {
            // Each load builds a new list, replacing the earlier points.
            _revivePointDatas = new List<RevivePointData>();
            foreach (Dictionary<string, object> data in (List<object>)MiniJSON.Json.Deserialize(cfgDataContent))
                _revivePointDatas.Add(new RevivePointData { Point = DataUtil.ParseVector3(DataUtil.TryGetString(data, "Point")), Weight = DataUtil.TryGetInt(data, "Weight") });
        }

        public Vector3 GetRevivePoint(List<Vector3> enemyPoints)
        {
            if (_revivePointDatas != null)
            {
                List<RevivePointData> randomPointDatas = new List<RevivePointData>();
                for (int i = 0; i < _revivePointDatas.Count; i++)
                {
                    Vector3 point = _revivePointDatas[i].Point;
                    // With no enemies, miniDis stays at float.MaxValue, so every point keeps its
                    // base weight.
                    float miniDis = float.MaxValue;
                    foreach (var otherPoint in enemyPoints)
                    {
                        float dis = Vector3.SqrMagnitude(point - otherPoint);
                        if (dis < miniDis)
                        {
                            miniDis = dis;
                        }
                    }

                    int weight = _revivePointDatas[i].Weight;
                    // The thresholds are squared distances, so no square root is needed. A nearest
                    // enemy within 3300 makes the weight negative. Within 3800 doubles it, within
                    // 4800 quadruples it, within 6000 doubles it, and beyond that the base weight
                    // is kept. For example, base 5 at distance 4000 gives 20.
                    if (miniDis < 10.89e6F) // 3300 * 3300
                    {
                        weight *= -1;
                    }
                    else if (miniDis < 14.44e6F) // 3800 * 3800
                    {
                        weight *= 2;
                    }
                    else if (miniDis < 23.04e6F) // 4800 * 4800
                    {
                        weight *= 4;
                    }
                    else if (miniDis < 36e6F) // 6000 * 6000
                    {
                        weight *= 2;
                    }

                    // Only points whose scaled weight is above zero become candidates.
                    if (weight > 0)
                    {
                        randomPointDatas.Add(new RevivePointData
                        {
                            Point = point,
                            Weight = weight
                        });
                    }
                }

                if (randomPointDatas.Count > 0)
                {
                    randomPointDatas.Sort((x, y) => { return y.Weight.CompareTo(x.Weight); });
                    // The int overload of Random.Range excludes its maximum, so the index picks
                    // among the top min(5, count) candidates. For example, 3 candidates give an
                    // index of 0 to 2.
                    int randomIndex = UnityEngine.Random.Range(0, Mathf.Min(5, randomPointDatas.Count));
                    return randomPointDatas[randomIndex].Point;
                }
                else
                {
                    Debugger.LogError("复活位置没有找到 : " + MiniJSON.Json.Serialize(enemyPoints));
                    // The fallback x and z each fall between -2500 and 2499.
                    return new Vector3(UnityEngine.Random.Range(-2500, 2500), 2000, UnityEngine.Random.Range(-2500, 2500));
                }
            }
            else
            {
                return new Vector3(UnityEngine.Random.Range(-2500, 2500), 2000, UnityEngine.Random.Range(-2500, 2500));
            }
        }
    }
}

/*
 * Loads birth points from JSON keyed by game mode, then map, into a nested dictionary, and answers
 * lookups by mode and terrain. Load rebuilds the whole table, and GetBirthPoints then returns the
 * stored list for a mode and terrain pair, or null.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
    {
        public class BirthPointCfgData : TextCfgData
        {
            /// <summary>
            /// Keyed first by GameMode, then by TerrainName; each list keeps its points in the
            /// file's order.
            /// </summary>
            private readonly Dictionary<GameMode, Dictionary<TerrainName, List<Coord>>> _data = new Dictionary<GameMode, Dictionary<TerrainName, List<Coord>>>();

            public override string ConfigFileName
            {
                get
                {
                    return "birthPointData";
                }
            }

            /// <summary>
            /// Game mode name, then map name, then a list of points with "Position" and "Angle"
            /// written "(x,y,z)".
            /// </summary>
            protected override void Load(string cfgDataContent)
            {
                // Clearing first means a reload drops modes and maps that are absent from the new
                // content instead of keeping stale ones.
                _data.Clear();
                var json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
                foreach (var modePair in json)
                {
                    var maps = new Dictionary<TerrainName, List<Coord>>();
                    foreach (var mapPair in (Dictionary<string, object>)modePair.Value)
                    {
                        var coords = new List<Coord>();
                        foreach (Dictionary<string, object> point in (List<object>)mapPair.Value)
                            coords.Add(new Coord { Position = DataUtil.ParseVector3(DataUtil.TryGetString(point, "Position")), Angle = DataUtil.ParseVector3(DataUtil.TryGetString(point, "Angle")) });
                        // Enum.Parse throws on a map key that names no TerrainName member, which
                        // stops the load partway.
                        maps[(TerrainName)Enum.Parse(typeof(TerrainName), mapPair.Key)] = coords;
                    }
                    _data[(GameMode)Enum.Parse(typeof(GameMode), modePair.Key)] = maps;
                }
            }

            public List<Coord> GetBirthPoints(GameMode gameMode, TerrainName terrainName)
            {
                if (_data.ContainsKey(gameMode) && _data[gameMode].ContainsKey(terrainName))
                {
                    // Returns the cached list itself, so changes a caller makes to it show up in
                    // later lookups.
                    return _data[gameMode][terrainName];
                }
                return null;
            }
        }
    }

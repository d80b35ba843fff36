using System.Collections.Generic;

namespace Dravinix
    {
        /// <summary>
        /// Holds spawn coordinates per game mode and then per map. Lookups return the stored list
        /// itself, not a copy.
        /// </summary>
        public class BirthPointCfgData : TextCfgData
        {
            private readonly Dictionary<GameMode, Dictionary<TerrainName, List<Coord>>> _data = new Dictionary<GameMode, Dictionary<TerrainName, List<Coord>>>();

            public override string ConfigFileName
            {
                get
                {
                    return "birthPointData";
                }
            }

            /// <summary>
            /// Returns null when either the mode or the map has no entry, so callers must check for
            /// null before using the list.
            /// </summary>
            public List<Coord> GetBirthPoints(GameMode gameMode, TerrainName terrainName)
            {
                if (_data.ContainsKey(gameMode) && _data[gameMode].ContainsKey(terrainName))
                {
                    return _data[gameMode][terrainName];
                }
                return null;
            }
        }
    }

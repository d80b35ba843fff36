/*
 * Loads the list of robot names from the "robotName" JSON array and exposes it through
 * AllRobotNames.
 */
using System.Collections.Generic;
using System.Diagnostics;
using XLua;

namespace Dravinix
{
    [Hotfix]
    public class RobotNameCfgData : TextCfgData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _allRobotNames;

        public override string ConfigFileName
        {
            get { return "robotName"; }
        }

        public List<string> AllRobotNames
        {
            get => _allRobotNames;
            private set => _allRobotNames = value;
        }

        protected override void Load(string cfgDataContent)
        {
            var root = MiniJSON.Json.Deserialize(cfgDataContent) as List<object>;
            // If the content is not a JSON array, the previous list is kept, and it stays null if
            // nothing was loaded before.
            if (root != null)
            {
                AllRobotNames = new List<string>(root.Count);
                foreach (var item in root)
                {
                    // Each element is cast to string, and a non-string element throws
                    // InvalidCastException.
                    AllRobotNames.Add((string)item);
                }
            }
        }
    }
}

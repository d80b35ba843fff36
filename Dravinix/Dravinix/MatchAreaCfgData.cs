namespace Dravinix
{
    /// <summary>
    /// Match areas, from the "matchArea" file; the collection loads it, and no code reads it yet.
    /// </summary>
    public class MatchAreaCfgData : TextCfgData
    {
        public override string ConfigFileName { get { return "matchArea"; } }

        protected override void Load(string cfgDataContent)
        {
        }
    }
}

namespace Dravinix
{
    /// <summary>
    /// Unit places of the base defence battle, from the "baseGuardBattleCoord" file; the collection loads it, and no code reads it yet.
    /// </summary>
    public class BaseGuardBattleCoordCfgData : TextCfgData
    {
        public override string ConfigFileName { get { return "baseGuardBattleCoord"; } }

        protected override void Load(string cfgDataContent)
        {
        }
    }
}

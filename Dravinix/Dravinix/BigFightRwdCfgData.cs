namespace Dravinix
{
    /// <summary>
    /// Big fight reward campaigns read from the "bigFightRwd" file.
    /// </summary>
    public class BigFightRwdCfgData : OAFightRwdCfgData
    {
        public override string ConfigFileName
        {
            get { return "bigFightRwd"; }
        }
    }
}

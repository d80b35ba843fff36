/// <summary>
/// The debug reload entry of the AI manoeuvre settings, which CfgDataCollection holds.
/// </summary>
public class AIMoveStateParamMgr : DataMgrSingleton<AIMoveStateParamMgr>
{
    protected override void LoadConfig()
    {
        Dravinix.CfgDataCollection.GetAIMoveStateParamCfgData().LoadConfig();
    }
}

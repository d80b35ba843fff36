using Dravinix;

/// <summary>
/// The AI plane setups by the AI id that the wave tables give; they are read from the aiPlaneAttr
/// table of CfgDataCollection.
/// </summary>
public class AIPlaneAttrMgr : DataMgrSingleton<AIPlaneAttrMgr>
{
    protected override void LoadConfig()
    {
        CfgDataCollection.GetAIPlaneAttrCfgData(true);
    }

    public AIPlaneAttr GetSurvivalAIAttr(int aiId)
    {
        return CfgDataCollection.GetAIPlaneAttrCfgData(true).GetAIPlaneAttr(aiId);
    }
}

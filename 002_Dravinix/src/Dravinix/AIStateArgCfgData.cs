namespace Dravinix
{
    public class AIStateArgCfgData : ITextCfgData, IAIStateArgCfgData
    {
    }
}

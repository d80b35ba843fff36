/// <summary>
/// Pairs an aerobatic command with a float parameter. The one-argument constructor sets that
/// parameter to 0, and ToString prints both values for logging.
/// </summary>
public class AIAerobaticCmd
{
    public AIAerobaticType command;
    public float prop;

    public AIAerobaticCmd(AIAerobaticType command)
    {
        this.command = command;
        this.prop = 0f;
    }

    public AIAerobaticCmd(AIAerobaticType command, float prop)
    {
        this.command = command;
        this.prop = prop;
    }

    public override string ToString()
    {
        return string.Format("[AIAerobaticType: command={0}, prop={1}]", command, prop);
    }
}

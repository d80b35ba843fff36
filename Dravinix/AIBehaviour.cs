/// <summary>
/// Holds one AI behaviour entry: a command string with a duration, a proportion value and an
/// optional direction. The constructors fill different subsets of these, and
/// cloneDirectionBehaviour derives a copy without a direction.
/// </summary>
public class AIBehaviour
{
    public float time;

    public string command;

    public float prop;

    public string direction;

    public AIBehaviour()
    {
        command = string.Empty;
        time = 1f;
        prop = 1f;
    }

    /// <summary>
    /// prop keeps the float default of 0 here, unlike the parameterless constructor, which sets it
    /// to 1.
    /// </summary>
    public AIBehaviour(string command, float time)
    {
        this.command = command;
        this.time = time;
    }

    public AIBehaviour(string command, float prop, float time)
    {
        this.command = command;
        this.prop = prop;
        this.time = time;
    }

    public AIBehaviour(string direction, string command, float prop, float time)
    {
        this.command = command;
        this.time = time;
        this.prop = prop;
        this.direction = direction;
    }

    /// <summary>
    /// The copy never carries direction. If this entry has one, prop is doubled (0.25 becomes 0.5);
    /// command and time are copied unchanged.
    /// </summary>
    public AIBehaviour cloneDirectionBehaviour()
    {
        AIBehaviour aIBehaviour = new AIBehaviour();
        aIBehaviour.command = command;
        aIBehaviour.time = time;
        if (direction != null)
        {
            aIBehaviour.prop = prop * 2f;
        }
        else
        {
            aIBehaviour.prop = prop;
        }
        return aIBehaviour;
    }
}

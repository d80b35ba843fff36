/// <summary>
/// A special move of the AI and its chance to be picked.
/// </summary>
public class AISpecialBehaviour
{
    public string command;
    public float prop;

    public AISpecialBehaviour(string command, float prop = 0f)
    {
        this.command = command;
        this.prop = prop;
    }
}

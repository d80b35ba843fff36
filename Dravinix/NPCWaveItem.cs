/// <summary>
/// One entry of an NPC wave: which AI and how many of it.
/// </summary>
public class NPCWaveItem
{
    public NPCWaveItem(int aiID, int amount)
    {
        AiID = aiID;
        Amount = amount;
    }

    public int AiID { get; private set; }
    public int Amount { get; private set; }
}

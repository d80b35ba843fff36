/// <summary>
/// One reward of the daily and purchase bonus configs: its kind and amount, its weight in a random
/// draw and the category that keeps like rewards apart.
/// </summary>
public class BonusItem
{
    public string id;
    public BonusType dbType;
    public int amount;
    public int prob;
    public string cat;
    public string etc;

    public BonusItem Clone()
    {
        return (BonusItem)MemberwiseClone();
    }
}

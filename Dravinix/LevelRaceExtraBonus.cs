/// <summary>
/// Holds one extra-bonus option: the cost type it boosts, the ratio that LevelRaceDataMgr.CalcBonus
/// adds on top of that cost's base amount, and a weight Prob used by LevelRaceExtraBonusMgr's
/// seeded draw. ToString lists all four fields.
/// </summary>
public class LevelRaceExtraBonus
{
    private int id;
    private CostType costType;
    private float ratio;
    private int prob;

    public LevelRaceExtraBonus(int id, CostType costType, float ratio, int prob)
    {
        this.id = id;
        this.costType = costType;
        this.ratio = ratio;
        this.prob = prob;
    }

    public int Id
    {
        get { return id; }
    }

    public CostType CostType
    {
        get { return costType; }
    }

    public float Ratio
    {
        get { return ratio; }
    }

    public int Prob
    {
        get { return prob; }
    }

    public override string ToString()
    {
        return string.Format("[LevelRaceExtraBonus: id={0}, costType={1}, ratio={2}, prob={3}]", id, costType, ratio, prob);
    }
}

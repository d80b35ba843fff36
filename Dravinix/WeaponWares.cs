/// <summary>
/// A weapon which can be assembled.
/// </summary>
public class WeaponWares {
    //装配时间
    private int time;
    //装配代价
    private Cost cost;

    /// <summary>
    /// Time and cost are fixed at construction; the class exposes them read-only.
    /// </summary>
    public WeaponWares(int time, Cost cost) {
        this.time = time;
        this.cost = cost;
    }

    public int Time {
        get { return time; }
    }

    public Cost Cost {
        get { return cost; }
    }

    /// <summary>
    /// Cost is formatted with its own ToString, so the output depends on that type.
    /// </summary>
    public override string ToString() {
        return string.Format("[WeaponWares: time={0}, cost={1}]", time, cost);
    }
}

using UnityEngine;

[System.Serializable]
public class Price
{
    // gold and silver is minimal representation of some one, such as 1 gold-coin 
    // forexample, 1g 10s, 10g, 50s, they cannot be divided

    public int gold = 0;

    public int silver = 0;

    public int gear = 0;

    public Price(int gold, int silver)
    {
        this.gold = gold;
        this.silver = silver;
    }

    public Price(int gold, int silver, int gear)
    {
        this.gold = gold;
        this.silver = silver;
        this.gear = gear;
    }

    /// <summary>
    /// Adds gold and silver only, leaving gear unchanged. It mutates this instance and returns it,
    /// so (1g,10s).Add(0g,50s) turns the caller into 1g 60s.
    /// </summary>
    public Price Add(Price price)
    {
        this.gold += price.gold;
        this.silver += price.silver;

        return this;
    }
}

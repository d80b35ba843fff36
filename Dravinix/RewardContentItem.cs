/*
 * A serializable reward entry holding two string keys and an amount.
 */
using System;

[Serializable]
public class RewardContentItem
{
    public string k1;
    public string k2;
    public int amount;

    public override string ToString()
    {
        return string.Format("[ChestContentItem: k1={0}, k2={1}, amount={2}]", k1, k2, amount);
    }
}

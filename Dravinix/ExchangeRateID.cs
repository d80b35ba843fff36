/// <summary>
/// Six exchange rate identifiers valued 0 to 5, so e1 is 0 and the default and e6 is 5.
/// </summary>
public enum ExchangeRateID
{
    e1 = 0,
    e2,
    e3,
    e4,
    e5,
    e6
}

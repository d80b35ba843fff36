using ObscuredTypes;

/// <summary>
/// A plane's decoys as the battle uses them; PropertyCfg fills it from config.
/// </summary>
public class DecoyProperty
{
    public ObscuredInt Id;
    public ObscuredInt Count;
    public ObscuredFloat ColdTime;
    public ObscuredFloat Sustain;
    public ObscuredFloat Effect;

    /// <summary>
    /// Renews the keys of the obscured values, so that their memory keeps changing.
    /// </summary>
    public void ObscuredUpdate()
    {
        Id.RandomizeCryptoKey();
        Count.RandomizeCryptoKey();
        ColdTime.RandomizeCryptoKey();
        Sustain.RandomizeCryptoKey();
        Effect.RandomizeCryptoKey();
    }
}

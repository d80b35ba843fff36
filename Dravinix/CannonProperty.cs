using ObscuredTypes;

/// <summary>
/// A unit's cannon as the battle uses it; PropertyCfg fills it from config.
/// </summary>
public class CannonProperty
{
    public ObscuredInt Id;
    public ObscuredFloat Damage;
    public ObscuredFloat Distance;
    public ObscuredFloat ColliderSize;
    public ObscuredFloat Speed;
    public ObscuredFloat CannonPierceDamage;
    public ObscuredInt Count;
    /// <summary>
    /// Seconds of fire until the cannon overheats.
    /// </summary>
    public ObscuredFloat HotTime;
    public ObscuredFloat ColdTime;
    /// <summary>
    /// Seconds between two shots.
    /// </summary>
    public ObscuredFloat SparkInterval;

    /// <summary>
    /// Renews the keys of the obscured values, so that their memory keeps changing.
    /// </summary>
    public void ObscuredUpdate()
    {
        Id.RandomizeCryptoKey();
        Damage.RandomizeCryptoKey();
        Distance.RandomizeCryptoKey();
        ColliderSize.RandomizeCryptoKey();
        Speed.RandomizeCryptoKey();
        CannonPierceDamage.RandomizeCryptoKey();
        Count.RandomizeCryptoKey();
        HotTime.RandomizeCryptoKey();
        ColdTime.RandomizeCryptoKey();
        SparkInterval.RandomizeCryptoKey();
    }
}

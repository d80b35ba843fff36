using ObscuredTypes;

namespace Dravinix
{
    /// <summary>
    /// A unit's missile as the battle uses it; PropertyCfg fills it from config.
    /// </summary>
    public class MissileProperty
    {
        public ObscuredInt Id;
        public ObscuredFloat Damage;
        public ObscuredFloat ColliderSize;
        public ObscuredFloat Speed;
        public ObscuredFloat SpeedUp;
        public ObscuredFloat LockTime;
        public ObscuredFloat LockDistance;
        public ObscuredFloat LiveTime;
        public ObscuredFloat MaxRotateAngle;
        public ObscuredFloat TraceAbility;
        public ObscuredFloat X2DamageProbability;
        public ObscuredInt Count;
        public ObscuredFloat MissileBurnDamage;
        public ObscuredFloat ReloadTime;
        public TargetType TargetType;

        /// <summary>
        /// Renews the keys of the obscured values, so that their memory keeps changing.
        /// </summary>
        public void ObscuredUpdate()
        {
            Id.RandomizeCryptoKey();
            Damage.RandomizeCryptoKey();
            ColliderSize.RandomizeCryptoKey();
            Speed.RandomizeCryptoKey();
            SpeedUp.RandomizeCryptoKey();
            LockTime.RandomizeCryptoKey();
            LockDistance.RandomizeCryptoKey();
            LiveTime.RandomizeCryptoKey();
            MaxRotateAngle.RandomizeCryptoKey();
            TraceAbility.RandomizeCryptoKey();
            X2DamageProbability.RandomizeCryptoKey();
            Count.RandomizeCryptoKey();
            MissileBurnDamage.RandomizeCryptoKey();
            ReloadTime.RandomizeCryptoKey();
        }
    }
}

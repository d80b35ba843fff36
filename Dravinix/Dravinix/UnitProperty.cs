using ObscuredTypes;

namespace Dravinix
{
    /// <summary>
    /// What every battle unit has: armour and its resistance to missiles and locks.
    /// </summary>
    public class UnitProperty
    {
        public ObscuredInt Id;
        public ObscuredFloat HP;
        public ObscuredFloat AntiInterference;
        public ObscuredFloat InterferMissileAngle;
        public ObscuredFloat InterferLockSpeed;
        public ObscuredFloat InterferLockDistance;
        public ObscuredFloat ArmorRecoverPerSec;

        /// <summary>
        /// Renews the keys of the obscured values, so that their memory keeps changing.
        /// </summary>
        public virtual void ObscuredUpdate()
        {
            Id.RandomizeCryptoKey();
            HP.RandomizeCryptoKey();
            AntiInterference.RandomizeCryptoKey();
            InterferMissileAngle.RandomizeCryptoKey();
            InterferLockSpeed.RandomizeCryptoKey();
            InterferLockDistance.RandomizeCryptoKey();
            ArmorRecoverPerSec.RandomizeCryptoKey();
        }
    }
}

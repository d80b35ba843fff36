/*
 * Holds a plane's speed, energy, damage, DFM and coat values as obscured numbers, on top of what
 * UnitProperty carries. ObscuredUpdate runs the base update first, then calls RandomizeCryptoKey
 * on each of the twelve fields in turn. A field added to this class is left out of that pass
 * unless it also gets its own call there.
 */
using ObscuredTypes;

namespace Dravinix
{
    /// <summary>
    /// A plane's flight values on top of the unit values.
    /// </summary>
    public class PlaneProperty : UnitProperty
    {
        public ObscuredFloat MaxSpeed;
        public ObscuredFloat NormalSpeed;
        public ObscuredFloat MinSpeed;
        public ObscuredFloat RotateSpeed;
        public ObscuredFloat MaxEnergy;
        public ObscuredFloat EnergyAddPerSec;
        public ObscuredFloat MotionConsumeReduce;
        public ObscuredFloat DamageReduce;
        public ObscuredFloat DFMFollowTime;
        public ObscuredFloat DFMFollowAngle;
        public ObscuredFloat DFMMissileAngleAdd;
        public ObscuredInt CoatId;

        public override void ObscuredUpdate()
        {
            base.ObscuredUpdate();
            MaxSpeed.RandomizeCryptoKey();
            NormalSpeed.RandomizeCryptoKey();
            MinSpeed.RandomizeCryptoKey();
            RotateSpeed.RandomizeCryptoKey();
            MaxEnergy.RandomizeCryptoKey();
            EnergyAddPerSec.RandomizeCryptoKey();
            MotionConsumeReduce.RandomizeCryptoKey();
            DamageReduce.RandomizeCryptoKey();
            DFMFollowTime.RandomizeCryptoKey();
            DFMFollowAngle.RandomizeCryptoKey();
            DFMMissileAngleAdd.RandomizeCryptoKey();
            CoatId.RandomizeCryptoKey();
        }
    }
}

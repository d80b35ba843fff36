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
    }
}

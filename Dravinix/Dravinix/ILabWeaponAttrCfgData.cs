/*
 * Lab weapon config: cannon and missile battery data by level, and battery counts per warship
 * code.
 */
using System;

namespace Dravinix
{
    public interface ILabWeaponAttrCfgData : ICfgData
    {
        CannonBatteryData GetCannonBattery(Int32 level);
        MissileBatteryData GetMissileBattery(Int32 level);

        Int32 GetCannonAmount(String warshipCode);

        Int32 GetMissileAmount(String warshipCode);
    }
}

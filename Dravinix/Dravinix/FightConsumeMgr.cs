/*
 * Counts the weapons and color smoke consumed in a battle, in two static dictionaries keyed by
 * item ID. Each change is also forwarded to the matching stock in the player's profile. Stored
 * counts are clamped at zero, and the getters report zero for unknown IDs. Clear resets both
 * tallies.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Dravinix
{
    //消耗统计
    public static class FightConsumeMgr
    {
        private static Dictionary<int, int> consumeWeaponAmount = new Dictionary<int, int>();
        private static Dictionary<int, int> consumeColorSmokeAmount = new Dictionary<int, int>();

        //增/减消耗武器
        public static int GetConsumeWeaponAmount(int weaponId)
        {
            var amount = 0;
            consumeWeaponAmount.TryGetValue(weaponId, out amount);
            // A missing ID leaves amount at 0, and stored values are never negative because every
            // write is clamped.
            return amount > 0 ? amount : 0;
        }

        public static void ConsumeWeapon(int weaponId, int cnt)
        {
            int result = GetConsumeWeaponAmount(weaponId) + cnt;

            // Non-positive IDs are ignored: nothing is tallied and the profile is not touched.
            if (weaponId <= 0)
                return;

            // A negative cnt gives items back; e.g. stored 3 with cnt -5 sums to -2 and is clamped
            // to 0, while the profile still receives the full -5.
            consumeWeaponAmount[weaponId] = result > 0 ? result : 0;
            ProfileMgr.WeaponProfile.SubWeaponAmount(weaponId, cnt);
        }

        public static Dictionary<int, int> GetConsumeWeapon()
        {
            return consumeWeaponAmount;
        }

        //增/减消耗染料
        public static int GetConsumeColorSmokeAmount(int colorSmokeId)
        {
            var amount = 0;
            consumeColorSmokeAmount.TryGetValue(colorSmokeId, out amount);
            return amount > 0 ? amount : 0;
        }

        public static void ConsumeColorSmoke(int colorSmokeId, int cnt)
        {
            int result = GetConsumeColorSmokeAmount(colorSmokeId) + cnt;
            // Unlike ConsumeWeapon, every ID is tallied here, and the profile key is the ID with
            // the YG_ prefix.
            consumeColorSmokeAmount[colorSmokeId] = result > 0 ? result : 0;
            ProfileMgr.RepositoryProfile.SubAmount("YG_" + colorSmokeId, cnt);
        }

        public static Dictionary<int, int> GetConsumeColorSmoke()
        {
            return consumeColorSmokeAmount;
        }

        public static void Clear()
        {
            consumeWeaponAmount.Clear();
            consumeColorSmokeAmount.Clear();
        }

        [Conditional("UNITY_EDITOR")]
        public static void Log()
        {
        }
    }
}

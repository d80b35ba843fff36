/*
 * Converts string plane codes and weapon names into numeric ids through two static lookup tables.
 * PlaneCode2Id falls back to 101 for missing or unknown codes, and WeaponName2Id falls back to 0.
 */
using System.Collections.Generic;

namespace Dravinix {
	public static class CompatibleHelper {
        /// <summary>
        /// Keys match case-sensitively under the default string comparer, so "j7" is unknown. Ids
        /// are not listed in key order (J8 is 209). The collection initializer calls Add, so a
        /// duplicate key would throw the first time the class is used.
        /// </summary>
        static Dictionary<string, int> planeCode2PlaneId = new Dictionary<string, int>{
            {"J7", 101},
            {"A10", 102},
            {"F4", 103},
            {"MIRAGE", 104},
            {"J10", 105},
            {"F16", 106},
            {"J5", 107},
            {"MIG19", 108},
            {"HARRIER", 109},
            {"Q5", 110},
            {"IAI", 111},
            {"BUCCANEER", 112},
            {"EL", 113},
            {"EA6B", 114},
            {"F4A", 115},
            {"MiG25A", 116},
            {"SAAB35B", 117},
            {"J7A", 118},
            {"A10A", 119},
            {"J8", 209},
            {"F35", 201},
            {"F14", 202},
            {"SU27", 203},
            {"TYPHOON", 204},
            {"RAFALE", 205},
            {"IDF", 206},
            {"SU37", 207},
            {"F14-2", 208},
            {"TORNADO", 210},
            {"JH7", 211},
            {"X29", 212},
            {"F117", 213},
            {"B2A", 214},
            {"F14D", 215},
            {"J10B", 216},
            {"Mig-29A", 217},
            {"SAB39", 218},
            {"F16D", 219},
            {"F15-2", 308},
            {"F22", 301},
            {"F15", 302},
            {"FA18", 303},
            {"F16XL", 304},
            {"SU47", 305},
            {"KFX", 306},
            {"T50", 307},
            {"X31", 309},
            {"SR71", 310},
            {"JF17", 311},
            {"F15S", 312},
            {"J10C", 313},
            {"ATD-X", 314},
            {"Su-35A", 315},
            {"J16", 316},
            {"TU22M", 317},
            {"J31S", 404},
            {"J15-2", 406},
            {"J20", 407},
            {"YF-23", 401},
            {"J15", 402},
            {"J31", 403},
            {"MIG144", 405},
            {"J20S", 408},
            {"F2201", 409},
            {"F20X", 410},
            {"SR72", 411},
            {"FA-Y37", 412},
            {"F22-2", 413},
            {"J20-2", 414},
            {"F35-K", 415},
            {"F22-K", 416},
            {"H20", 417}
        };

        /// <summary>
        /// Ids fall into three runs, 11–15, 21–25 and 31–35. Lookups are case-sensitive, as in the
        /// plane table.
        /// </summary>
        static Dictionary<string, int> weaponName2WeaponId = new Dictionary<string, int> {
            {"STDM", 11},
            {"HACM", 12},
            {"HVWM", 13},
            {"QAAM", 14},
            {"XMAA", 15},

            {"AGUN", 21},
            {"BGUN", 22},
            {"CGUN", 23},
            {"DGUN", 24},
            {"EGUN", 25},

            {"MG1", 31},
            {"MG2", 32},{
                "MG3", 33},
            {"MG4", 34},
            {"MG5", 35}
        };

        /// <summary>
        /// Null, empty or unknown codes return 101, the same id as "J7", so a caller cannot tell a
        /// real J7 from the fallback.
        /// </summary>
        public static int PlaneCode2Id(string planeCode)
        {
            int id = 0;
            if (string.IsNullOrEmpty (planeCode) || !planeCode2PlaneId.TryGetValue (planeCode, out id)) {
                id = 101;
            }

            return id;
        }

        /// <summary>
        /// Null or empty names return 0 early. Unknown names also give 0, because TryGetValue sets
        /// id to its default on a miss, so 0 is the result for any name not in the table.
        /// </summary>
        public static int WeaponName2Id(string weaponName)
        {
            int id = 0;

            if (string.IsNullOrEmpty (weaponName))
                return 0;

            weaponName2WeaponId.TryGetValue (weaponName, out id);

            return id;
        }
	}
}

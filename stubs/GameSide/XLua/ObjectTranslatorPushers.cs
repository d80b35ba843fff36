// Stand-in for the type pushers that xLua generates into ObjectTranslator for the game's own types: each hands the value on to PushAny.
using System;

namespace XLua
{
    /// <summary>
    /// Every value is boxed and handed to PushAny, whereas the pushers xLua generates copy structs
    /// such as Vector3 into Lua userdata by value, without boxing.
    /// </summary>
    public static class ObjectTranslatorPushers
    {
        public static void PushCostType(this ObjectTranslator translator, IntPtr L, CostType val) { translator.PushAny(L, val); }

        public static void PushDamageSource(this ObjectTranslator translator, IntPtr L, DamageSource val) { translator.PushAny(L, val); }

        public static void PushDravinixDamageSource(this ObjectTranslator translator, IntPtr L, Dravinix.DamageSource val) { translator.PushAny(L, val); }

        public static void PushDravinixTerrainName(this ObjectTranslator translator, IntPtr L, Dravinix.TerrainName val) { translator.PushAny(L, val); }

        public static void PushEquipmentType(this ObjectTranslator translator, IntPtr L, EquipmentType val) { translator.PushAny(L, val); }

        public static void PushGameModes(this ObjectTranslator translator, IntPtr L, GameModes val) { translator.PushAny(L, val); }

        public static void PushPlaneNature(this ObjectTranslator translator, IntPtr L, PlaneNature val) { translator.PushAny(L, val); }

        public static void PushPvpResult(this ObjectTranslator translator, IntPtr L, PvpResult val) { translator.PushAny(L, val); }

        public static void PushSupportedLanguage(this ObjectTranslator translator, IntPtr L, SupportedLanguage val) { translator.PushAny(L, val); }

        public static void PushTerrainNames(this ObjectTranslator translator, IntPtr L, TerrainNames val) { translator.PushAny(L, val); }

        public static void PushTimeFormatterTimeUnitType(this ObjectTranslator translator, IntPtr L, TimeFormatter.TimeUnitType val) { translator.PushAny(L, val); }

        public static void PushUnityEngineVector3(this ObjectTranslator translator, IntPtr L, UnityEngine.Vector3 val) { translator.PushAny(L, val); }
    }
}

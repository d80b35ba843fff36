
/*
 * Looks up Unity layer indices by name once and turns them into single-bit layer masks for physics
 * and raycast filtering. Every value is filled in by the static constructor, which runs before any
 * member is first read, so callers just read the properties. Layer names must match the project's
 * layer settings.
 */
namespace Dravinix
{
    public static class LayerMgr
    {
        public static int Layer_Water
		{
			get;
			private set;
		}

		public static int Layer_UI
		{
			get;
			private set;
		}

		public static int Layer_Weapon
		{
			get;
			private set;
		}

		public static int Layer_FightUnit
		{
			get;
			private set;
		}

		public static int Layer_Terrain
		{
			get;
			private set;
		}

        public static int Layer_FlameTracer
        {
            get;
            private set;
        }

        public static int Layer_Hangar
        {
            get;
            private set;
        }

        public static int Layer_Flag
        {
            get;
            private set;
        }

        public static int Layer_VirtualTrigger
        {
            get;
            private set;
        }

        public const string Tag_Building = "Building";

        public static int LayerMask_Terrain
        {
            get;
            private set;
        }

        public static int LayerMask_Water
        {
            get;
            private set;
        }

        public static int LayerMask_UI
        {
            get;
            private set;
        }

        public static int LayerMask_LuckyChest
        {
            get;
            private set;
        }

        public static int LayerMask_Hangar
        {
            get;
            private set;
        }

        public static int LayerMask_FightUnit
        {
            get;
            private set;
        }

        /// <summary>
        /// Each layer is resolved before its mask is built, so the mask lines must stay below the
        /// lookups they shift by. A missing name makes NameToLayer return -1, and since C# uses
        /// only the low five bits of an int shift count, 1 &lt;&lt; -1 yields int.MinValue.
        /// </summary>
        static LayerMgr()
		{
			LayerMgr.Layer_Water = UnityEngine.LayerMask.NameToLayer("Water");
			LayerMgr.Layer_UI = UnityEngine.LayerMask.NameToLayer("UI");
			LayerMgr.Layer_Weapon = UnityEngine.LayerMask.NameToLayer("Weapon");
			LayerMgr.Layer_FightUnit = UnityEngine.LayerMask.NameToLayer("FightUnit");
			LayerMgr.Layer_Terrain = UnityEngine.LayerMask.NameToLayer("Terrain");
			LayerMgr.Layer_FlameTracer = UnityEngine.LayerMask.NameToLayer("FlameTracer");
            LayerMgr.Layer_Hangar = UnityEngine.LayerMask.NameToLayer("Hangar");
            LayerMgr.Layer_Flag = UnityEngine.LayerMask.NameToLayer("Flag");
            LayerMgr.Layer_VirtualTrigger = UnityEngine.LayerMask.NameToLayer("VirtualTrigger");
			// Each mask sets only the bit at the layer's index; for example, a Terrain layer at
			// index 8 gives 1 << 8 = 256.
			LayerMgr.LayerMask_Terrain = 1 << LayerMgr.Layer_Terrain;
			LayerMgr.LayerMask_Water = 1 << LayerMgr.Layer_Water;
			LayerMgr.LayerMask_UI = 1 << LayerMgr.Layer_UI;
			LayerMgr.LayerMask_Hangar = 1 << LayerMgr.Layer_Hangar;
			LayerMgr.LayerMask_FightUnit = 1 << LayerMgr.Layer_FightUnit;
			// Shift binds tighter than |, so the LuckyChest and ReflectTerrain bits are each built
			// first and then merged with the Hangar mask. For example, layers 10 and 11 plus a
			// Hangar mask of 4096 give 1024 + 2048 + 4096 = 7168.
			LayerMgr.LayerMask_LuckyChest = 1 << UnityEngine.LayerMask.NameToLayer("LuckyChest") | 1 << UnityEngine.LayerMask.NameToLayer("ReflectTerrain") | LayerMgr.LayerMask_Hangar;
		}
    }
}

namespace Dravinix
{
    /// <summary>
    /// When the picker may choose a state: whether a target is needed (-1 none, 1 one, 0 either),
    /// the areas allowed for the plane seen from the target (A) and the target seen from the
    /// plane (B), and the distance range to the target. Areas 1..8 become bits 1..8 of a mask;
    /// AREA_ALL is the wildcard mask 0, which also passes without a target.
    /// </summary>
    public class AIStateEnterCond
    {
        public static readonly int[] AREA_ALL = { 1, 2, 3, 4, 5, 6, 7, 8 };

        public AIStateEnterCond(int needTarget, int[] areaA, int[] areaB, float minDistance, float maxDistance)
        {
            NeedTarget = needTarget;
            AreaMask_A = ToMask(areaA);
            AreaMask_B = ToMask(areaB);
            MinDistance = minDistance;
            MaxDistance = maxDistance;
        }

        public int NeedTarget { get; private set; }
        public int AreaMask_A { get; private set; }
        public int AreaMask_B { get; private set; }
        public float MinDistance { get; private set; }
        public float MaxDistance { get; private set; }

        private static int ToMask(int[] areas)
        {
            int mask = 0;
            if (areas == AREA_ALL)
                return mask;
            foreach (int area in areas)
                mask |= 1 << area;
            return mask;
        }
    }
}

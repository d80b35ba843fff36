/*
 * Static conversion helpers: the Pass methods return their argument unchanged, Int2Float and
 * Int2Double widen implicitly, and Float2Int and Double2Int use a C# cast that truncates toward
 * zero, so 2.9 gives 2 and -2.9 gives -2.
 */
using UnityEngine;

namespace CYBEVIO
{
    public static class CastHelper
    {
        public static float PassFloat(float val)
        {
            return val;
        }

        public static int PassInt(int val)
        {
            return val;
        }

        public static double PassDouble(double val)
        {
            return val;
        }

        public static int Float2Int(float val)
        {
            return (int)val;
        }

        public static int Double2Int(double val)
        {
            return (int)val;
        }
        public static float Int2Float(int val)
        {
            return val;
        }
        public static double Int2Double(int val)
        {
            return val;
        }
    }
}

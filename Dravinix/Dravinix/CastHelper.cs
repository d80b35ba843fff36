/*
 * Provides small numeric conversion helpers. The three Pass methods return their argument
 * unchanged. The others convert between int, float and double using plain C# casts.
 */
using UnityEngine;

namespace Dravinix
{
    public static class CastHelper
    {
        /// <summary>
        /// 临时解决float2double报错问题
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static float PassFloat(float val)
        {
            return val;
        }

        /// <summary>
        /// 临时解决int2double报错问题
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int PassInt(int val)
        {
            return val;
        }

        /// <summary>
        /// 临时解决double2float报错问题
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static double PassDouble(double val)
        {
            return val;
        }

        /// <summary>
        /// The cast truncates toward zero, so 2.7f gives 2 and -2.7f gives -2.
        /// </summary>
        public static int Float2Int(float val)
        {
            return (int)val;
        }

        public static int Double2Int(double val)
        {
            return (int)val;
        }


        /// <summary>
        /// A float holds integers exactly only up to 2^24, so 16777217 comes back as 16777216.
        /// </summary>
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

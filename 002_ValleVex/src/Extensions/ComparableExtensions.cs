/*
 * Limits a comparable value to a min..max range using only CompareTo.
 */
using System;

namespace ValleVex.Extensions
{
    public static class ComparableExtensions
    {
        /// <summary>
        /// Example: 5.Clamp(1, 3) passes the min test, fails the max test and returns 3; min is
        /// checked first, so it wins when min exceeds max.
        /// </summary>
        public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T>
        {
            if (val.CompareTo(min) < 0) return min;
            if (val.CompareTo(max) > 0) return max;
            return val;
        }
    }
}

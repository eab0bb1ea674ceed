/*
 * Extends Random with scaled doubles: one method gives values from zero up to a maximum, the other
 * gives values between a minimum and a maximum.
 */
using System;

namespace ValleVex.Testing
{
    public static class RandomExtensions
    {
        public static double NextDouble(this Random random, double maxValue)
        {
            if (maxValue < 0)
            {
                throw new ArgumentOutOfRangeException("maxValue", "Max value less than zero not supported");
            }
            // Random.NextDouble lies in [0, 1), so with maxValue 10 and a draw of 0.25 the result
            // is 2.5.
            return maxValue * random.NextDouble();
        }

        public static double NextDouble(this Random random, double minValue, double maxValue)
        {
            if (maxValue < minValue)
            {
                throw new ArgumentException("Max value cannot be less than min value");
            }
            // With min 5, max 15 and a draw of 0.5, the result is 5 + 0.5·10 = 10. Equal bounds
            // always return the minimum.
            return minValue + random.NextDouble() * (maxValue - minValue);
        }
    }
}

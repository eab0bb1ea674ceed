/*
 * Int32 and unsigned integer helpers for invariant-culture formatting, parity tests, clamping to a
 * range, and hyphen display of null. MinMax throws when the bounds are reversed and otherwise
 * clamps against max and then min.
 */
using System;
using System.Globalization;

namespace System
{
    public static class Int32Extensions
    {
        public static string ToStringInvariant(this int i)
        {
            return i.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToStringInvariant(this int i, string format)
        {
            return i.ToString(format, CultureInfo.InvariantCulture);
        }

        public static string ToStringInvariant(this ushort i)
        {
            return i.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToStringInvariant(this uint i)
        {
            return i.ToString(CultureInfo.InvariantCulture);
        }       

        public static bool IsEven(this int i)
        {
            // The % operator keeps the sign, so -3 % 2 is -1. IsEven(-3) is therefore false and
            // IsOdd(-3) true, as expected.
            return i % 2 == 0;
        }

        public static bool IsOdd(this int i)
        {
            return !IsEven(i);
        }


        /// <summary>
        /// For example, 15 clamped to 0..10 gives 10, -3 gives 0, and 7 is unchanged.
        /// </summary>
        public static int MinMax(this int value, int min, int max)
        {
            if (min > max)
            {
                throw new ArgumentException("Minimum value is larger that maximum.", "min");
            }

            value = Math.Min(value, max);
            value = Math.Max(value, min);
            return value;
        }

        public static string GetValueOrHyphen(this int? value)
        {
            if (value == null)
            {
                return "-";
            }

            // Formats with the current culture.
            return value.ToString();
        }
    }
}

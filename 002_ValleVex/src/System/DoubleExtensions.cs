/*
 * Double helpers for invariant-culture formatting, angle conversion, tolerance comparisons,
 * clamping and rounding. The four comparison methods share a fixed tolerance of 1e-06: the
 * WithinEpsilon forms widen the bound by it, and the OutsideEpsilon forms require the gap to
 * exceed it.
 */
using System;
using System.Globalization;
using ValleVex.AcMath;
using ValleVex.Extensions;

namespace System
{
    public static class DoubleExtensions
    {
        const double Epsilon = 1e-06;

        public static string ToStringInvariant(this double d)
        {
            return d.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToStringInvariant(this double d, string format)
        {
            return d.ToString(format, CultureInfo.InvariantCulture);
        }

        public static double ToRadians(this double degrees)
        {
            return AcCalculations2D.ConvertToRadians(degrees);
        }

        public static double ToDegrees(this double radians)
        {
            return AcCalculations2D.ConvertToDegrees(radians);
        }

        public static bool IsLessThanOrEqualWithinEpsilon(this double d1, double d2)
        {
            // For example, 1.0000005 counts as less than or equal to 1.0, because 1.0000005 <=
            // 1.000001.
            return d1 <= d2 + Epsilon;
        }

        public static bool IsGreaterThanOrEqualWithinEpsilon(this double d1, double d2)
        {
            return d1 >= d2 - Epsilon;
        }

        public static bool IsLessThanOutsideEpsilon(this double d1, double d2)
        {
            // For example, 0.9999995 is not less than 1.0 here, because it does not fall below
            // 0.999999.
            return d1 < d2 - Epsilon;
        }

        public static bool IsGreaterThanOutsideEpsilon(this double d1, double d2)
        {
            return d1 > d2 + Epsilon;
        }

        public static bool IsWithinEpsilonOf(this double d1, double d2)
        {
            return IsWithinEpsilonOf(d1, d2, Epsilon);
        }

        public static bool IsWithinEpsilonOf(this double d1, double d2, double epsilon)
        {
            // The comparison is strict, so a difference exactly equal to epsilon is not within it.
            return Math.Abs(d1 - d2) < epsilon;
        }

        public static double MinMax(this double value, double min, double max)
        {
            // Throws when min > max. Clamping applies max first and then min, e.g. 15 with 0..10
            // gives 10 and -3 gives 0.
            if (min > max)
            {
                throw new ArgumentException("Minimum value is larger that maximum.", "min");
            }

            value = Math.Min(value, max);
            value = Math.Max(value, min);
            return value;
        }

        public static TimeSpan HoursToTimeSpan(this double hours)
        {
            return TimeSpan.FromHours(hours);
        }

        public static string GetValueOrHyphen(this double? value)
        {
            if (value == null)
            {
                return "-";
            }

            // Formats with the current culture, unlike ToStringInvariant.
            return value.ToString();
        }

        public static double Round(this double value, int digits = 0,
            MidpointRounding mode = MidpointRounding.AwayFromZero)
        {
            // Midpoints round away from zero by default, so 2.5 becomes 3 rather than the banker's
            // 2.
            return Math.Round(value, digits, mode);
        }

        public static double? Round(this double? value, int digits = 0,
            MidpointRounding mode = MidpointRounding.AwayFromZero)
        {
            return value.ConvertNullable(x => x.Round(digits, mode));
        }

        public static string RoundToString(this double value, int nrOfDecimals)
        {
            // Rounds first, then formats with F and the same digit count in the current culture,
            // e.g. 2.5 with 0 decimals gives "3".
            return Round(value, nrOfDecimals, MidpointRounding.AwayFromZero)
                .ToString($"F{nrOfDecimals}", CultureInfo.CurrentCulture);
        }

        public static string RoundToString(this double? value, int nrOfDecimals)
        {
            // A null value gives an empty string, not a hyphen.
            return value?.RoundToString(nrOfDecimals) ?? string.Empty;
        }
    }
}

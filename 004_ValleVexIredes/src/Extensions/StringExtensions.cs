/*
 * Turns log text into time values: clock-style strings into TimeSpans, and hour values into
 * seconds.
 */
using System;

namespace ValleVex.Iredes.Extensions
{
    public static class StringExtensions
    {
        public static TimeSpan ParseTimeFromLogFormat(this string value)
        {
            // Blank input gives zero instead of an error.
            if (string.IsNullOrWhiteSpace(value))
                return TimeSpan.Zero;

            var splitted = value.Split(':');
            // Hours and minutes come from the first two parts, and seconds from the third if there
            // is one. Hours above 23 roll over into days, so "30:15" gives 1 day, 6 hours and 15
            // minutes.
            return new TimeSpan(splitted[0].ParseIntInvariant(), splitted[1].ParseIntInvariant(), splitted.Length > 2 ? splitted[2].ParseIntInvariant() : 0);
        }

        public static double ParseSecondsFromLogHours(this string value)
        {
            // Hours times 3600: a value of 2 gives 7200 seconds.
            return value.ParseInvariantDouble() * 3600;
        }

        public static double? ParseSecondsFromLogHoursOrDefault(this string value)
        {
            // Blank input gives null, so a missing reading stays distinct from zero.
            return value.IsNullOrWhiteSpace() ? (double?)null : value.ParseSecondsFromLogHours();
        }
    }
}

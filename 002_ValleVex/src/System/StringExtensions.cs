/*
 * String helpers for invariant-culture parsing, case-insensitive matching and replacement, line
 * splitting, whitespace handling, enum and bool parsing, and hex decoding. Several parsers
 * normalise the input before calling the framework parser, and they differ: the defaultValue
 * overloads strip spaces, while the out-double and ParseDoubleInvariant forms turn commas into
 * dots. Null and blank input is handled per method. Some return a default or null, and others
 * throw from the underlying Parse call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace System
{
    public static class StringExtensions
    {
        private static readonly string[] _newLineSeparators = new string[] { "\r\n", "\r", "\n" };

        public static int ParseIntInvariant(this string s)
        {
            return int.Parse(s, CultureInfo.InvariantCulture);
        }

        public static bool EqualsInvariantIgnoreCase(this string s, string compareString)
        {
            return s.Equals(compareString, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool ContainsInvariantIgnoreCase(this string source, string toCheck)
        {
            return source.IndexOf(toCheck, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        public static bool ContainsInvariantWithCase(this string source, string toCheck)
        {
            return source.IndexOf(toCheck, StringComparison.InvariantCulture) >= 0;
        }

        /// <summary>
        /// Matches case-insensitively; like string.Replace, an empty oldValue is refused.
        /// </summary>
        public static string ReplaceInvariantIgnoreCase(this string source, string oldValue, string newValue)
        {
            // Without this guard, IndexOf of an empty string returns 0 on every pass, and the loop
            // would never advance.
            if (oldValue.Length == 0)
            {
                throw new ArgumentException("String cannot be of zero length.", nameof(oldValue));
            }

            var str = source;
            var stringBuilder = new StringBuilder();
            int oldValueIndex;

            // For example, source "aXbx" with oldValue "x" and newValue "-" appends "a-", then
            // "b-", then the empty rest, giving "a-b-".
            while ((oldValueIndex = str.IndexOf(oldValue, StringComparison.InvariantCultureIgnoreCase)) >= 0)
            {
                stringBuilder.Append(str.Substring(0, oldValueIndex));
                stringBuilder.Append(newValue);
                // Only the text after the match is searched next, so the inserted newValue is
                // never rescanned.
                str = str.Substring(oldValueIndex + oldValue.Length);
            }

            stringBuilder.Append(str);
            return stringBuilder.ToString();
        }

        public static int TryParseIntInvariant(this string s, int defaultValue)
        {
            if (s == null)
            {
                return defaultValue;
            }

            // Spaces are removed first, so "1 000" parses as 1000 under NumberStyles.Any.
            s = s.Replace(" ", "");

            int result;
            if (int.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            return defaultValue;
        }

        public static double TryParseDoubleInvariant(this string s, double defaultValue = 0d)
        {
            if (s == null)
            {
                return defaultValue;
            }

            s = s.Replace(" ", "");

            double result;
            if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            return defaultValue;
        }

        public static bool TryParseIntInvariant(this string s, out int result)
        {
            if (s == null)
            {
                result = 0;
                return false;
            }

            s = s.Replace(" ", "");

            return int.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParseDoubleInvariant(this string s, out double result)
        {
            if (s == null)
            {
                result = 0;
                return false;
            }

            // Commas become dots, so "3,5" parses as 3.5. Spaces are kept here, unlike the
            // overload with a default value.
            s = s.Replace(",", ".");

            return double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
        }

        public static double ParseDoubleInvariant(this string s, bool allowNaN = true)
        {
            // A null s throws at Replace. Unparsable text throws from double.Parse, and NaN throws
            // only when allowNaN is false.
            s = s.Replace(",", ".");

            var result = double.Parse(s, CultureInfo.InvariantCulture);
            if (!allowNaN && double.IsNaN(result))
            {
                throw new ArgumentException("Input string was not in a correct format (NaN).");
            }

            return result;
        }

        public static DateTime ParseInvariantDate(this string value)
        {
            return DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        public static DateTime? ParseInvariantNullableDate(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            var result = DateTime.Parse(value, CultureInfo.InvariantCulture);
            // A parsed value equal to this fixed date is treated as an empty value and returns
            // null.
            if (result == new DateTime(1899, 12, 30))
            {
                return null;
            }

            return result;
        }

        public static bool TryParseDateTimeInvariant(this string value, out DateTime result)
        {
            return DateTime.TryParse(
                value,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces,
                out result);
        }

        /// <summary>
        /// Blank input gives the default. Any other text that is not a number throws, because
        /// double.Parse is used with the default style.
        /// </summary>
        public static double ParseInvariantDouble(this string value, double defaultValue = 0d)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return defaultValue;
            }

            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        public static IEnumerable<string> Rows(this string text)
        {
            // Empty entries are kept, so "a\r\n\r\nb" gives "a", "", "b". "\r\n" is listed before
            // its single-character parts so that a CRLF pair counts as one break.
            return text.Split(_newLineSeparators, StringSplitOptions.None);
        }

        public static string[] SeparateSingleLine(this string text, params char[] separator)
        {
            return text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
        }

        public static List<string> SplitIntoSingleLines(this string text)
        {
            // Blank lines are dropped, so the same "a\r\n\r\nb" gives just "a" and "b".
            return text.Split(_newLineSeparators, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static string StripWhitespace(this string text)
        {
            return string.Join("", text.Where(x => !char.IsWhiteSpace(x)));
        }

        public static bool ParseBool(this string value, bool defaultValue = false)
        {
            // Unknown text returns defaultValue instead of throwing, so "yes" gives false by
            // default.
            var result = value.ParseNullableBool(defaultValue);
            if (result == null)
            {
                throw new ApplicationException(
                    "ParseNullableBool method failed when called from ParseBool. This should never happen! value= " +
                    value);
            }

            return result.Value;
        }

        public static bool ParseIredesBool(this string value)
        {
            // The text is uppercased and trimmed, so " true " is accepted. Anything other than
            // 0/1/true/false throws.
            var val = value.ToUpperInvariant().Trim();
            if (val == "0" || val == "FALSE")
            {
                return false;
            }

            if (val == "1" || val == "TRUE")
            {
                return true;
            }

            throw new ApplicationException("Unable to parse as boolean: " + value);
        }

        public static bool? ParseNullableBool(this string value, bool? defaultValue = null)
        {
            if (value == null)
            {
                return defaultValue;
            }

            // There is no trimming here, so " true" does not match and falls through to
            // defaultValue.
            var tmp = value.ToLower();
            if (tmp == "0" || tmp == "false")
            {
                return false;
            }

            if (tmp == "1" || tmp == "true")
            {
                return true;
            }

            return defaultValue;
        }

        public static ushort? ParseUInt16(this string elementValue)
        {
            return elementValue == null
                ? (ushort?) null
                : ushort.Parse(elementValue, CultureInfo.InvariantCulture);
        }

        public static TEnum ParseEnum<TEnum>(this string value, TEnum defaultValue = default(TEnum))
        {
            if (value == null)
            {
                return defaultValue;
            }

            // Enum.Parse is case-sensitive, also accepts numeric strings, and throws on unknown
            // names. Only null falls back to defaultValue.
            return (TEnum) Enum.Parse(typeof(TEnum), value);
        }

        public static TEnum TryParseEnum<TEnum>(this string value, TEnum defaultValue = default(TEnum))
            where TEnum : struct
        {
            if (value == null)
            {
                return defaultValue;
            }

            TEnum result;
            // ignoreCase is false, so "red" does not match a member named Red and returns the
            // default.
            if (!Enum.TryParse(value, false, out result))
            {
                return defaultValue;
            }
            return result;

        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static string NullSafeTrim(this string value)
        {
            // Null or whitespace-only input gives an empty string, never null.
            if (value.IsNullOrWhiteSpace())
            {
                return string.Empty;
            }

            return value.Trim();
        }

        public static int? ParseInvariantNullableInt(this string value)
        {
            if (value.IsNullOrWhiteSpace())
            {
                return null;
            }

            // Non-blank input that is not an integer throws from int.Parse rather than returning
            // null.
            return value.ParseIntInvariant();
        }

        public static double? ParseInvariantNullableDouble(this string value)
        {
            if (value.IsNullOrWhiteSpace())
            {
                return null;
            }

            return value.ParseInvariantDouble();
        }

        public static TimeSpan ParseInvariantTimeSpan(this string time)
        {
            if (string.IsNullOrWhiteSpace(time))
            {
                return default(TimeSpan);
            }

            // "1:30" gives 1 h 30 min 0 s, and "1:30:15" adds 15 s. Input without a colon has no
            // split[1] and throws.
            var split = time.Split(':');
            return new TimeSpan(
                split[0].ParseIntInvariant(),
                split[1].ParseIntInvariant(),
                split.Length > 2 ? split[2].ParseIntInvariant() : 0);
        }

        public static bool IsTruncatedCompactGuid(this string value)
        {
            // The value is padded with zeros and parsed as the 32-hex-digit "n" format. It passes
            // only if it supplies exactly the leading hex digits that the padding leaves missing.
            return Guid.TryParseExact($"{value}0000000000000000000000", "n", out _);
        }

        public static string DefaultIfNullOrWhiteSpace(this string originalValue, string defaultValue)
        {
            if (!originalValue.IsNullOrWhiteSpace())
            {
                return originalValue;
            }

            return defaultValue;
        }

        public static bool IsInteger(this string value)
        {
            int result;
            // Uses the current culture and the default integer style, unlike the invariant parsers
            // above.
            return int.TryParse(value, out result);
        }

        public static byte[] ToByteArray(this string hexadecimalValues)
        {
            // Each pair of characters becomes one byte, so "0AFF" gives {0x0A, 0xFF}. Odd lengths
            // throw, and a pair that is not hex throws from byte.Parse.
            if (hexadecimalValues.Length%2 == 1)
            {
                throw new ArgumentException("hexadecimalValues length must be even", "hexadecimalValues");
            }

            List<byte> result = new List<byte>();

            for (int i = 0; i < hexadecimalValues.Length; i += 2)
            {
                byte b = byte.Parse(hexadecimalValues.Substring(i, 2), NumberStyles.HexNumber);
                result.Add(b);
            }

            return result.ToArray();
        }

        public static string GetStringOrHyphen(this string value)
        {
            return value ?? "-";
        }

        public static bool ContainsSymbol(this string value)
        {
            return value.Any(c => !char.IsLetterOrDigit(c));
        }

        public static int IndexOf(this string value, Func<char, bool> expression)
        {
            // Finds the first character matching the expression, then returns the index of that
            // character's first occurrence.
            return value.IndexOf(value.FirstOrDefault(expression));
        }
    }
}

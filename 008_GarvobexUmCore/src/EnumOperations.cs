/*
 * Converts numbers and names to enum values, returning Nothing for values or names the enum does
 * not declare instead of throwing or accepting undefined numbers.
 */
using System;
using ValleVex;
using static ValleVex.CommonExtensions;
using static ValleVex.MaybeExtensions;

namespace Garvobex.Um.Core
{
    public static class EnumOperations
    {
        public static Maybe<TEnum> TryGetEnumValue<TEnum>(int value) where TEnum : Enum
        {
            // Enum.IsDefined with an int matches only when TEnum's underlying type is int and
            // throws otherwise; a flags combination that has no member name of its own gives
            // Nothing.
            if (!Enum.IsDefined(typeof(TEnum), value))
                return Maybe<TEnum>.Nothing;

            return Maybe<TEnum>.Just((TEnum)Enum.ToObject(typeof(TEnum), value));
        }

        /// <summary>
        /// Matches a member name, ignoring case; numbers and unknown or missing names give Nothing.
        /// </summary>
        public static Maybe<T> GetTypeFromName<T>(this string name) where T : struct
        {
            // The input is trimmed and compared with each declared name, so " red " matches Red; a
            // null name stays null and matches nothing.
            var member = Enum.GetNames(typeof(T)).FirstOrDefault(n => string.Equals(n, name?.Trim(), StringComparison.OrdinalIgnoreCase));
            // Parse receives the declared name in its own casing, so the case-insensitive match
            // carries over.
            return member == null ? Maybe<T>.Nothing : Maybe<T>.Just((T)Enum.Parse(typeof(T), member));
        }
    }
}

/*
 * Bridges sequences, dictionaries, nullable structs and tasks to the ValleVex Maybe type, so that
 * "no result" comes back as Nothing rather than as a default value, null or an exception.
 * FirstOrNothing, MinOrNothing, MaxOrNothing and TryGetValue all wrap their hits through ToJust.
 * TryGetValue lets callers query tables such as IdMappings without a missing key throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;

namespace Garvobex.Um.Server
{
    public static class MaybeExtensions
    {
        /// <summary>
        /// Stops at the first match, so later items are never enumerated; a matching 0 still gives
        /// Just(0), not Nothing.
        /// </summary>
        public static Maybe<T> FirstOrNothing<T>(this IEnumerable<T> list, Func<T, bool> predicate)
        {
            foreach (var c in list)
            {
                if (predicate(c))
                {
                    return c.ToJust();
                }
            }
            return Maybe<T>.Nothing;
        }

        /// <summary>
        /// Scans the whole sequence; with no match LastOrDefault yields default(T), which ToMaybe
        /// then converts.
        /// </summary>
        public static Maybe<T> LastOrNothing<T>(this IEnumerable<T> list, Func<T, bool> predicate) => list.LastOrDefault(predicate).ToMaybe();

        public static Maybe<T> ToJust<T>(this T x) => Maybe<T>.Just(x);

        public static Maybe<U> MinOrNothing<T, U>(this IEnumerable<T> enumerable, Func<T, U> selector)
        {
            // Materialised once so Any and Min/Max don't enumerate the source twice; the empty
            // check avoids Min throwing for a value-type selector.
            var list = enumerable.ToList();

            return list.Any() ? list.Min(selector).ToJust() : Maybe<U>.Nothing;
        }

        public static Maybe<U> MaxOrNothing<T, U>(this IEnumerable<T> enumerable, Func<T, U> selector)
        {
            var list = enumerable.ToList();

            return list.Any() ? list.Max(selector).ToJust() : Maybe<U>.Nothing;
        }

        public static T? ToNullable<T>(this Maybe<T> maybe) where T : struct =>
            maybe.Fold<T?>(t => t, () => null);

        public static Task<Maybe<TResult>> MapAsync<T, TResult>(this Task<Maybe<T>> maybe, Func<T, TResult> mapper) =>
            maybe.FoldAsync(t => Maybe<TResult>.Just(mapper(t)), () => Maybe<TResult>.Nothing);

        public static Maybe<TValue> TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) =>
            dictionary.TryGetValue(key, out var value) ? value.ToJust() : Maybe<TValue>.Nothing;
    }
}

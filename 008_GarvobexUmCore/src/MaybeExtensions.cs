/*
 * Adds Maybe helpers: FirstOrNothing with a predicate, and ToNullable for value types.
 */
using System;
using System.Collections.Generic;
using ValleVex;

namespace Garvobex.Um.Core
{
    public static class MaybeExtensions
    {
        public static Maybe<T> FirstOrNothing<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
        {
            // The loop stops at the first match, so the rest of the sequence is never enumerated.
            foreach (var item in enumerable)
            {
                if (predicate(item))
                {
                    return Maybe<T>.Just(item);
                }
            }

            return Maybe<T>.Nothing;
        }

        public static T? ToNullable<T>(this Maybe<T> maybe) where T : struct
        {
            // A Just holding a default value, such as Just(0), gives 0 rather than null; only
            // Nothing gives null.
            return maybe.Fold(x => new T?(x), () => new T?());
        }
    }
}

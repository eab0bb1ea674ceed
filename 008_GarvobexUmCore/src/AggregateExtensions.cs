/*
 * Produces running accumulations of a sequence, where each output element is the accumulator
 * applied to the previous output and the next input. The list overload uses its own first element
 * as the seed and hands the rest to the seeded overload. The seeded overload is a lazy iterator
 * that emits the seed before any combined value.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Core
{
    public static class AggregateExtensions
    {
        public static IEnumerable<T> CumulativeAggregate<T>(this IList<T> items, System.Func<T, T, T> accumulate)
        {
            // With items [1, 2, 3] and addition, 1 is the seed and [2, 3] follow, giving 1, 3, 6;
            // an empty list gives an empty list instead of throwing.
            if (items.Any())
            {
                return items
                    .Skip(1)
                    .CumulativeAggregate(accumulate, items.Take(1).Single());
            }

            return new List<T>();
        }

        /// <summary>
        /// The output is one element longer than items because the seed comes first: seed 1, items
        /// [2, 3] and addition give 1, 3, 6. Nothing runs until the result is enumerated.
        /// </summary>
        public static IEnumerable<T> CumulativeAggregate<T>(this IEnumerable<T> items, System.Func<T, T, T> accumulate, T initialValue)
        {
            T result = initialValue;

            yield return initialValue;

            foreach (var item in items)
            {
                result = accumulate(result, item);
                yield return result;
            }
        }
    }
}

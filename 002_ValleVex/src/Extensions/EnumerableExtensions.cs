using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleVex.Extensions
{
    public static class EnumerableExtensions
    {
        public static List<T> AsList<T>(this T item) => new List<T> { item };

        public static bool IsEmpty<T>(this IEnumerable<T> source) => !source.Any();

        public static bool IsIn<T>(this T item, IEnumerable<T> collection) => collection.Contains(item);

        public static T Second<T>(this IEnumerable<T> source) => source.Skip(1).First();

        /// <summary>
        /// Sliding windows of size consecutive items: [1,2,3].Windowed(2) gives [1,2], [2,3].
        /// A source shorter than size gives none.
        /// </summary>
        public static IEnumerable<IList<T>> Windowed<T>(this IEnumerable<T> source, int size)
        {
            var window = new Queue<T>(size);
            foreach (var item in source)
            {
                window.Enqueue(item);
                if (window.Count > size)
                {
                    window.Dequeue();
                }
                if (window.Count == size)
                {
                    yield return window.ToList();
                }
            }
        }

        /// <summary>
        /// Consecutive chunks of size items; the last one may be shorter.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Partition<T>(this IEnumerable<T> source, int size) => source.Chunk(size);

        /// <summary>
        /// The groups between separators, without the separators: n separators give n + 1
        /// groups, and an empty source gives one empty group.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> source, Func<T, bool> isSeparator)
        {
            var group = new List<T>();
            foreach (var item in source)
            {
                if (isSeparator(item))
                {
                    yield return group;
                    group = new List<T>();
                }
                else
                {
                    group.Add(item);
                }
            }
            yield return group;
        }

        /// <summary>
        /// Drops the items that match.
        /// </summary>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> source, Func<T, bool> predicate) => source.Where(x => !predicate(x));

        /// <summary>
        /// Keeps the first item of each key.
        /// </summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector) => source.DistinctBy(keySelector);

        /// <summary>
        /// Like Aggregate, but default(T) for an empty source.
        /// </summary>
        public static T AggregateOrDefault<T>(this IEnumerable<T> source, Func<T, T, T> func)
        {
            var list = source.ToList();
            return list.Count == 0 ? default : list.Aggregate(func);
        }

        public static TimeSpan Sum(this IEnumerable<TimeSpan> source) =>
            source.Aggregate(TimeSpan.Zero, (sum, x) => sum + x);

        /// <summary>
        /// Null stays null; a value is converted.
        /// </summary>
        public static TOut? ConvertNullable<TIn, TOut>(this TIn? value, Func<TIn, TOut> convert)
            where TIn : struct
            where TOut : struct =>
            value.HasValue ? convert(value.Value) : (TOut?)null;
    }
}

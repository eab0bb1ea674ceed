/*
 * Adds items to any ICollection one Add call at a time, or clears it and refills it.
 */
using System.Collections.Generic;

namespace ValleVex.Extensions
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> destination, IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                destination.Add(item);
            }
        }

        /// <summary>
        /// Clears before enumerating newItems, so a lazy query over this same collection, or the
        /// collection itself, adds nothing back.
        /// </summary>
        public static void ResetTo<T>(this ICollection<T> collection, IEnumerable<T> newItems)
        {
            collection.Clear();
            collection.AddRange(newItems);
        }
    }
}

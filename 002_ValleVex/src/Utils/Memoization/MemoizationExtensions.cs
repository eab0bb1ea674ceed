/*
 * Wraps functions so that repeated calls reuse earlier results. Each returned delegate captures
 * its own cache, so results are not shared between two wrappers of the same function.
 */
using System;
using System.Collections.Generic;

namespace ValleVex.Utils.Memoization
{
    public static class MemoizationExtensions
    {
        public static Func<TResult> Memoize<TResult>(this Func<TResult> function)
        {
            var returnValue = default(TResult);
            return () =>
                       {
                           // Only a result different from default is remembered, so a function
                           // returning null, or 0 for an int, runs again on every call.
                           if (Equals(returnValue, default(TResult)))
                           {
                               returnValue = function();
                           }
                           return returnValue;
                       };
        }

        public static Func<T, TResult> Memoize<T, TResult>(this Func<T, TResult> function)
        {
            var dic = new Dictionary<T, TResult>();
            return (x) =>
                       {
                           // The cache is keyed by the argument's equality, so calling with 3
                           // twice runs the function once. Entries are never removed.
                           if (dic.ContainsKey(x)) return dic[x];
                           var result = function(x);
                           dic[x] = result;
                           return result;
                       };
        }

        public static Func<T1, T2, TResult> Memoize<T1, T2, TResult>(this Func<T1, T2, TResult> function)
        {
            var dic = new Dictionary<Tuple<T1, T2>, TResult>();
            return (x,y) =>
                       {
                           // Tuple compares its items by value, so a second call with (1, 2) finds
                           // the cached entry made by the first one.
                           var tuple = Tuple.Create(x, y);
                           if (dic.ContainsKey(tuple)) return dic[tuple];
                           var result = function(x, y);
                           dic[tuple] = result;
                           return result;
                       };
        }
    }
}

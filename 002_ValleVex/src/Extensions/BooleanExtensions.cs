/*
 * Returns the result of exactly one of two delegates, chosen by the bool; the other delegate is
 * never invoked.
 */
using System;

namespace ValleVex.Extensions
{
    public static class BooleanExtensions
    {
        public static TOut Fold<TOut>(this bool result, Func<TOut> onTrue, Func<TOut> onFalse)
        {
            return result ? onTrue() : onFalse();
        }
    }
}

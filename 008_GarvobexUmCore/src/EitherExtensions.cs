/*
 * Helpers for Either: MapLeft transforms only the left value, and End runs one of two actions
 * depending on which side is present.
 */
using System;
using ValleVex.Utils;

namespace Garvobex.Um.Core
{
    public static class EitherExtensions
    {
        public static Either<TLOut, TR> MapLeft<TLIn, TLOut, TR>(this Either<TLIn, TR> either, Func<TLIn, TLOut> func)
        {
            // A right value is rebuilt unchanged in the new Either type, because the left type
            // differs.
            return either.Fold(
                left => Either<TLOut, TR>.Left(func(left)),
                Either<TLOut, TR>.Right);
        }

        public static void End<TL, TR>(this Either<TL, TR> either, Action<TL> onLeft, Action<TR> onRight)
        {
            // Fold needs a result, so each branch returns a null that is discarded.
            either.Fold(x =>
            {
                onLeft(x);
                return (object)null;
            }, r =>
            {
                onRight(r);
                return (object)null;
            });
        }
    }
}

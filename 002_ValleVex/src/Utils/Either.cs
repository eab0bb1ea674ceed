/*
 * Left and Right each wrap a value in a private subclass that remembers which case it is. Fold
 * calls the function matching that case and returns its result, so a caller reaches the value by
 * supplying a function for both cases.
 */
using System;

namespace ValleVex.Utils
{
    /// <summary>
    /// Holds either a Left or a Right value; by convention Left is the result and Right the error.
    /// </summary>
    public abstract class Either<TL, TR>
    {
        public static Either<TL, TR> Left(TL value) => new LeftImpl(value);

        public static Either<TL, TR> Right(TR value) => new RightImpl(value);

        public abstract TResult Fold<TResult>(Func<TL, TResult> left, Func<TR, TResult> right);

        private class LeftImpl : Either<TL, TR>
        {
            private readonly TL _value;

            public LeftImpl(TL value)
            {
                _value = value;
            }

            /// <summary>
            /// A Left value never calls the right function.
            /// </summary>
            public override TResult Fold<TResult>(Func<TL, TResult> left, Func<TR, TResult> right) => left(_value);
        }

        private class RightImpl : Either<TL, TR>
        {
            private readonly TR _value;

            public RightImpl(TR value)
            {
                _value = value;
            }

            public override TResult Fold<TResult>(Func<TL, TResult> left, Func<TR, TResult> right) => right(_value);
        }
    }
}

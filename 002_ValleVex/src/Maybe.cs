/*
 * Maybe<T> holds an optional value as either one shared Nothing instance or a Just wrapper around
 * a value. Callers can only reach the value through Fold, which runs the just branch for Just and
 * the nothing branch for Nothing. Equality and hashing are defined by content, so two Just
 * wrappers holding equal values compare equal.
 */
using System;

#pragma warning disable 660
#pragma warning disable 661

namespace ValleVex
{
    public abstract class Maybe<T>
    {
        public static readonly Maybe<T> Nothing = new NothingImpl();

        public static Maybe<T> Just(T value) => new JustImpl(value);

        public abstract TResult Fold<TResult>(Func<T, TResult> just, Func<TResult> nothing);
        public abstract void Fold(Action<T> just, Action nothing);
        public abstract override int GetHashCode();

        /// <summary>
        /// Both operands are folded. Two Nothings are equal, two Justs compare their values with
        /// x.Equals(y), and a Just never equals a Nothing. Anything that is not a Maybe&lt;T&gt; is
        /// unequal.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is Maybe<T> other &&
            Fold(
                x => other.Fold(y => x.Equals(y),     () => false),
                ()  => other.Fold(     _ => false,    () => true));

        private class NothingImpl : Maybe<T>
        {
            public override TResult Fold<TResult>(Func<T, TResult> just, Func<TResult> nothing) => nothing();

            public override void Fold(Action<T> just, Action nothing) => nothing();

            public override string ToString() => "Nothing";

            public override int GetHashCode() => 0;
        }

        private class JustImpl : Maybe<T>
        {
            private readonly T _value;

            public JustImpl(T value)
            {
                // Only for class types and Nullable<> is a default (null) value rejected. For
                // other value types, Just(0) is accepted.
                if (_wrappedTypeCanBeNull && Equals(value, default(T)))
                {
                    throw new ArgumentNullException(nameof(value));
                }
                _value = value;
            }

            public override TResult Fold<TResult>(Func<T, TResult> just, Func<TResult> nothing) => just(_value);

            public override void Fold(Action<T> just, Action nothing) => just(_value);

            public override string ToString() => $"Just ({_value})";

            public override int GetHashCode() => _value.GetHashCode();

            /// <summary>
            /// This flag is computed once for each closed T and is shared by every JustImpl of that
            /// T.
            /// </summary>
            private static readonly bool _wrappedTypeCanBeNull =
                typeof(T).IsClass || (typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(Nullable<>));
        }
    }
}

#pragma warning restore

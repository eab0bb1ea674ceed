/*
 * Extension methods build, transform, combine and unwrap Maybe<T> values, and bridge them to LINQ
 * sequences, Either and Tasks. Nearly every method routes through Fold, so the just branch runs
 * only when a value exists and the nothing branch otherwise. Null handling depends on the entry
 * point: ToMaybe turns null into Nothing, while anything that goes through Maybe<T>.Just throws
 * for a null reference. The async variants await the incoming task first and then apply the same
 * Fold logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValleVex.Utils;

namespace ValleVex
{
    public static class MaybeExtensions
    {
        /// <summary>
        /// This goes through Just, so a null reference throws ArgumentNullException, whereas
        /// ToMaybe returns Nothing for null.
        /// </summary>
        public static Maybe<T> ToJust<T>(this T t) => Maybe<T>.Just(t);

        /// <summary>True if a value has been set.</summary>
        public static bool HasValue<T>(this Maybe<T> maybe) => !Equals(maybe, Maybe<T>.Nothing);

        /// <summary>The default value of T if no value has been set. Otherwise, returns the value.</summary>
        /// <returns>The default value of T if no value has been set. Otherwise, returns the value.</returns>
        public static T ValueOrDefault<T>(this Maybe<T> maybe)
        {
            return maybe.ValueOrDefault<T>(default(T));
        }
       
        /// <summary>The given default value if no value has been set. Otherwise, returns the value.</summary>
        /// <returns>The given default value if no value has been set. Otherwise, returns the value.</returns>
        public static T ValueOrDefault<T>(this Maybe<T> maybe, T defaultValue)
        {
            return maybe.Fold(t => t, () => defaultValue);
        }

   
        /// <summary>
        /// The factory runs only for Nothing, so an expensive default is never built when a value
        /// exists. The overload at 264 evaluates its default eagerly.
        /// </summary>
        public static T ValueOrDefault<T>(this Maybe<T> maybe, Func<T> defaultValue)
        {
            return maybe.Fold(t => t, defaultValue);
        }

        public static Maybe<T> ToMaybe<T>(this T value) =>
            value == null
                ? Maybe<T>.Nothing
                : Maybe<T>.Just(value);

        /// <summary>
        /// A Nullable&lt;T&gt; is unwrapped into Maybe&lt;T&gt;, not Maybe&lt;T?&gt;. For example,
        /// (int?)5 becomes Just 5 and (int?)null becomes Nothing.
        /// </summary>
        public static Maybe<T> ToMaybe<T>(this T? value) where T : struct =>
            value == null
                ? Maybe<T>.Nothing
                : Maybe<T>.Just(value.Value);

        /// <summary>
        /// A Maybe with a value is returned as the same instance, and func is called only for
        /// Nothing. HasValue decides this through Maybe.Equals against the shared Nothing.
        /// </summary>
        public static Maybe<T> IfNoValueThen<T>(this Maybe<T> maybe, Func<Maybe<T>> func)
        {
            if (!maybe.HasValue())
            {
                return func();
            }

            return maybe;
        }

        /// <summary>If 'test' is true, returns the value as a Maybe-wrapped value. Otherwise, returns Nothing.</summary>
        public static Maybe<T> ToMaybeWhen<T>(this T value, bool test) =>
            test
                ? value.ToMaybe()
                : Maybe<T>.Nothing;

        /// <summary>
        /// The mapper's result is wrapped with Just, so a null result throws for reference types.
        /// Bind with ToMaybe is the path that turns a null result into Nothing.
        /// </summary>
        public static Maybe<TResult> Map<T, TResult>(this Maybe<T> maybe, Func<T, TResult> mapper) => 
            maybe.Fold(t => Maybe<TResult>.Just(mapper(t)), () => Maybe<TResult>.Nothing);

        /// <summary>
        /// Each element goes through chooser, Nothing results are dropped and Just values are
        /// unwrapped, in source order. For example, with x =&gt; x &gt; 1 ? Just(x) : Nothing, the
        /// input [1, 2, 3] gives [2, 3].
        /// </summary>
        public static IEnumerable<TResult> Choose<T, TResult>(this IEnumerable<T> source, Func<T, Maybe<TResult>> chooser) =>
            source
                .Select(chooser)
                .Select(ToEnumerable)
                .SelectMany(x => x);

        /// <summary>For removing nothings</summary>
        public static IEnumerable<T> FilterJust<T>(this IEnumerable<Maybe<T>> source) =>
            source.SelectMany(ToEnumerable);

        /// <summary>For Linq</summary>
        /// <returns>Zero items if maybe has no value, otherwise the wrapped value</returns>
        public static IEnumerable<T> ToEnumerable<T>(this Maybe<T> maybe) =>
            maybe.Fold(
                t => Enumerable.Repeat(t, 1),
                Enumerable.Empty<T>);

        /// <summary>
        /// The seed starts as seed.ToMaybe(), so a null seed gives Nothing. Once any Nothing is
        /// met, the running result stays Nothing. For example, seed 0 with + over [Just 1, Just 2]
        /// gives Just 3, [Just 1, Nothing] gives Nothing, and an empty source gives the seed.
        /// </summary>
        public static Maybe<T> Aggregate<T>(this IEnumerable<Maybe<T>> source, T seed, Func<T, T, T> aggregator) =>
            source
                .Aggregate(
                    seed.ToMaybe(), 
                    (maybeSum, maybeValue) =>
                        maybeSum.Bind(sum =>
                            maybeValue.Bind<T, T>(value =>
                                Maybe<T>.Just(aggregator(sum, value))))); 


        /// <summary>
        /// Convert.ChangeType does the conversion, so a value it cannot convert throws. For
        /// example, Just 3.7 (double) cast to int gives Just 4.
        /// </summary>
        public static Maybe<TResult> Cast<T, TResult>(this Maybe<T> maybe) =>
            maybe.Map(t => (TResult) Convert.ChangeType(t, typeof(TResult)));

        public static Maybe<TOut> Bind<TIn, TOut>(this Maybe<TIn> maybe, Func<TIn, Maybe<TOut>> func) => 
            maybe.Fold(func, () => Maybe<TOut>.Nothing);
        
        public static void OnJust<T>(this Maybe<T> maybe, Action<T> onJust) => 
            maybe.Fold(onJust, () => { });

        /// <summary>
        /// The action runs only when both are Just. If either is Nothing, nothing happens.
        /// </summary>
        public static void OnJust<T1, T2>(this (Maybe<T1> First, Maybe<T2> Second) maybes, Action<T1, T2> action) =>
            maybes.First.OnJust(x => maybes.Second.OnJust(y => action(x, y)));

        /// <summary>Useful for adding more information to an error.</summary>
        public static Either<TL, TR> ToEither<TL, TR>(this Maybe<TL> maybe, TR right) =>
            maybe.Fold(
                Either<TL, TR>.Left,
                () => Either<TL, TR>.Right(right));

        public static Maybe<T> FirstOrNothing<T>(
            this IEnumerable<T> enumerable)
        {
            using (var e = enumerable.GetEnumerator())
            {
                // Reads at most one element. An empty sequence gives Nothing, and a null first
                // element also gives Nothing through ToMaybe. The using block disposes the
                // enumerator either way.
                return e.MoveNext() ? e.Current.ToMaybe() : Maybe<T>.Nothing;
            }
        }

        /// <summary>
        /// When the predicate passes, the original instance is returned unchanged.
        /// </summary>
        public static Maybe<T> Filter<T>(this Maybe<T> maybe, Func<T, bool> predicate) =>
            maybe.Fold(
                t => predicate(t) ? maybe : Maybe<T>.Nothing,
                () => Maybe<T>.Nothing);

        public static Maybe<T> MapTrueToMaybe<T>(this bool b, T t) => b ? Maybe<T>.Just(t) : Maybe<T>.Nothing;

        /// <summary>
        /// This goes through Just, so a null t throws when b is false.
        /// </summary>
        public static Maybe<T> MapFalseToMaybe<T>(this bool b, T t) => b ? Maybe<T>.Nothing : Maybe<T>.Just(t);

        /// <summary>
        /// The action runs only for Nothing. Either way, the result equals the input.
        /// </summary>
        public static Maybe<T> OnNothing<T>(
            this Maybe<T> maybe,
            Action action) => 
            maybe.Fold(
                _ => maybe,
                () =>
                {
                    action();
                    return Maybe<T>.Nothing;
                });
        
        // Async
        public static async Task<Maybe<TOut>> BindAsync<TIn, TOut>(
            this Task<Maybe<TIn>> maybeTask,
            Func<TIn, Task<Maybe<TOut>>> func) => 
            await (await maybeTask).Fold(
                async x => await func(x),
                () => Task.FromResult(Maybe<TOut>.Nothing));

        public static async Task OnJustAsync<TIn>(
            this Task<Maybe<TIn>> maybeTask,
            Action<TIn> func) =>
            (await maybeTask).OnJust(func);

        /// <summary>
        /// func is awaited only for a Just; for Nothing the returned task is already complete.
        /// </summary>
        public static async Task ExecuteAsync<TIn>(
            this Task<Maybe<TIn>> maybeTask,
            Func<TIn, Task> func) =>
            await (await maybeTask).Fold(
                async x => await func(x),
                () => Task.CompletedTask);

        public static async Task OnJustAsync<T>(
            this Maybe<T> maybe,
            Func<T, Task> f) => 
            await maybe.Fold(
                async x => await f(x),
                () => Task.CompletedTask);


        public static async Task<TOut> FoldAsync<TIn, TOut>(
            this Task<Maybe<TIn>> task,
            Func<TIn, TOut> just,
            Func<TOut> nothing) => 
            (await task).Fold(just, nothing);

        /// <summary>
        /// For Nothing, f is never called and Nothing is returned.
        /// </summary>
        public static async Task<Maybe<TOut>> BindAsync<TIn, TOut>(
            this Maybe<TIn> maybe,
            Func<TIn, Task<Maybe<TOut>>> f) => 
            await maybe.Fold(
                async x => await f(x),
                () => Task.FromResult(Maybe<TOut>.Nothing));

        public static async Task<T> ValueOrDefaultAsync<T>(this Task<Maybe<T>> task, Func<T> defaultValue) => 
            (await task).Fold(
                x => x,
                defaultValue);

        /// <summary>
        /// The default is evaluated before awaiting, unlike the Func overload at 259.
        /// </summary>
        public static async Task<T> ValueOrDefaultAsync<T>(
            this Task<Maybe<T>> task,
            T defaultValue) =>
            (await task).Fold(
                x => x,
                () => defaultValue);
    }
}

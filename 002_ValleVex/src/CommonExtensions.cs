using System;

namespace ValleVex
{
    public static class CommonExtensions
    {
        /// <summary>
        /// Lets a value flow left to right into a function, e.g. x.Pipe(f) is f(x).
        /// </summary>
        public static TOut Pipe<TIn, TOut>(this TIn t, Func<TIn, TOut> f) => f(t);

        /// <summary>
        /// Runs an action on a value, e.g. button?.Let(x => x.IsDefault = true).
        /// </summary>
        public static void Let<T>(this T t, Action<T> action) => action(t);
    }
}

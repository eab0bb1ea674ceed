using System;

namespace ValleVex
{
    public static class CommonExtensions
    {
        /// <summary>
        /// Lets a value flow left to right into a function, e.g. x.Pipe(f) is f(x).
        /// </summary>
        public static TOut Pipe<TIn, TOut>(this TIn t, Func<TIn, TOut> f) => f(t);
    }
}

/*
 * Blocks the calling thread while polling a condition on an instance every 50 ms, and throws
 * TimeoutException if the condition is still false after the timeout.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace ValleVex.Testing
{
    public static class WaitExtensions
    {
        private const int TimeoutMilliseconds = 2000;

        public static void WaitFor<T>(this T instance, Func<T, bool> evaluator, int timeOutMilliseconds = TimeoutMilliseconds)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            while (!evaluator(instance))
            {
                // The condition is always checked before the time, so a wait can run past the
                // timeout by about one sleep.
                if (stopwatch.ElapsedMilliseconds > timeOutMilliseconds)
                {
                    throw new TimeoutException();
                }

                Thread.Sleep(50);
            }
        }
    }
}

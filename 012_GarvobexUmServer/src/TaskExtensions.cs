/*
 * Helpers for chaining async code: ToTask wraps a value in a completed task, and Then awaits a
 * task and maps its result.
 */
using System;
using System.Threading.Tasks;

namespace Garvobex.Um.Server
{
    public static class TaskExtensions
    {
        public static Task<T> ToTask<T>(this T t) => Task.FromResult(t);

        public static async Task<TOut> Then<TIn, TOut>(this Task<TIn> task, Func<TIn, Task<TOut>> map)
            => await map(await task);

        public static async Task<TOut> Then<TIn, TOut>(this Task<TIn> task, Func<TIn, TOut> map)
            => await Task.FromResult(map(await task));
    }
}

/*
 * Holds either a value or an Error, with helpers that chain steps which can fail and turn the
 * outcome into an ASP.NET Core action result. Result<T> offers Fold variants that run exactly one
 * of two callbacks, and the two nested cases decide which one. The extension methods build on
 * Fold. Bind and Map chain steps and pass an error through unchanged, Combine and ChooseOk work on
 * sequences, and ToStatusAsync is the final step that maps Ok to HTTP 200 and each known error to
 * 404 or 400.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValleVex.Extensions;
using Microsoft.AspNetCore.Mvc;

namespace Garvobex.Um.Server.Analysis
{
    public abstract class Result<T>
    {
        public static Result<T> Error(Error error) => new ErrorResult(error);

        public static Result<T> Ok(T result) => new OkResult(result);

        public abstract TResult Fold<TResult>(Func<T, TResult> onOk, Func<Error, TResult> onError);

        public abstract void Fold(Action<T> onOk, Action<Error> onError);

        /// <summary>
        /// onError is synchronous, so the error case produces its value without awaiting anything.
        /// </summary>
        public abstract Task<U> FoldAsync<U>(Func<T, Task<U>> onOk, Func<Error, U> onError);

        protected Result()
        {
        }

        /// <summary>
        /// Holds the error; every Fold overload calls only onError and ignores onOk.
        /// </summary>
        private class ErrorResult : Result<T>
        {
            private readonly Error _error;

            public ErrorResult(Error error)
            {
                _error = error;
            }

            public override TResult Fold<TResult>(Func<T, TResult> onOk, Func<Error, TResult> onError) =>
                onError(_error);

            public override void Fold(Action<T> onOk, Action<Error> onError) =>
                onError(_error);

            /// <summary>
            /// Task.FromResult wraps the synchronous onError value so that both cases return a
            /// Task.
            /// </summary>
            public override  Task<U> FoldAsync<U>(Func<T, Task<U>> onOk, Func<Error, U> onError) =>
                Task.FromResult(onError(_error));
        }

        private class OkResult : Result<T>
        {
            private readonly T _result;

            public OkResult(T result)
            {
                _result = result;
            }

            public override TResult Fold<TResult>(Func<T, TResult> onOk, Func<Error, TResult> onError) =>
                onOk(_result);

            public override void Fold(Action<T> onOk, Action<Error> onError) =>
                onOk(_result);

            public override async Task<U> FoldAsync<U>(Func<T, Task<U>> onOk, Func<Error, U> onError) =>
                await onOk(_result);
        }
    }

    public static class Result
    {
        public static Result<T> Ok<T>(T value) => Result<T>.Ok(value);
    }

    public static class ResultExtensions
    {
        public static Result<T> ToOk<T>(this T value) => Result<T>.Ok(value);

        public static Result<T> ToError<T>(this Error error) => Result<T>.Error(error);

        /// <summary>
        /// An error short-circuits: bind is never called, and the same Error is rewrapped as
        /// Result&lt;U&gt; because the result type changes.
        /// </summary>
        public static Result<U> Bind<T, U>(this Result<T> result, 
            Func<T, Result<U>> bind) => 
            result.Fold(bind, Result<U>.Error);

         public static async Task<Result<U>> BindAsync<T, U>(this Result<T> result,
            Func<T, Task<Result<U>>> bind) =>
            await result.FoldAsync(bind, Result<U>.Error);

        public static async Task<Result<T>> OnOkAsync<T>(this Task<Result<T>> result, Func<T, Task> onOk) =>
            await (await result).OnOkAsync(onOk);

        /// <summary>
        /// Runs onOk only for its side effect and, on success, returns this same result instance.
        /// On error, onOk is skipped and the error comes back in a new Result&lt;T&gt;.
        /// </summary>
        public static async Task<Result<T>> OnOkAsync<T>(this Result<T> result, Func<T, Task> onOk) =>
            await result.MapAsync(async x => { await onOk(x); return result; });

        /// <summary>
        /// Unlike Bind, map returns a plain value that ToOk wraps, so map itself cannot turn the
        /// result into an Error.
        /// </summary>
        public static Result<U> Map<T, U>(this Result<T> result,
          Func<T, U> map) =>
          result.Fold(value => map(value).ToOk(), Result<U>.Error);

        public static async Task<Result<U>> MapAsync<T, U>(this Result<T> result,
            Func<T, Task<Result<U>>> map) =>
            await result.FoldAsync(map, Result<U>.Error);

        public static async Task<IActionResult> ToStatusAsync<T>(this Task<Result<T>> result) =>
               (await result).Fold<IActionResult>(
                   r => new OkObjectResult(r),
                   TranslateError);

        /// <summary>
        /// A FileStreamResult is returned as is rather than wrapped in OkObjectResult. The compiler
        /// picks this overload over the generic one for Task&lt;Result&lt;FileStreamResult&gt;&gt;
        /// because it is more specific.
        /// </summary>
        public static async Task<IActionResult> ToStatusAsync(this Task<Result<FileStreamResult>> result) =>
           (await result).Fold<IActionResult>(
               r => r,
               TranslateError);

        /// <summary>
        /// Errors are dropped without a trace. Each Ok becomes a one-item sequence and each Error
        /// an empty one, and SelectMany flattens them in input order, deferred until enumeration.
        /// Example: chooser results Ok(1), Error, Ok(3) yield 1, 3.
        /// </summary>
        public static IEnumerable<TOut> ChooseOk<T, TOut>(this IEnumerable<T> results, Func<T, Result<TOut>> chooser) =>
            results.Select(chooser)
                .Select(r => r.Fold<IEnumerable<TOut>>(
                    result => Enumerable.Repeat(result, 1),
                    _ => Enumerable.Empty<TOut>()))
                .SelectMany(t => t);

        /// <summary>
        /// Every result is visited even after an error, but only the first collected error is
        /// returned. Ok values keep input order, and empty input gives Ok with an empty sequence.
        /// Example: Ok(a), Error X, Error Y gives Error X.
        /// </summary>
        public static Result<IEnumerable<T>> Combine<T>(this IEnumerable<Result<T>> results)
        {
            var errorList = new List<Error>();
            var valueList = new List<T>();
            foreach (var result in results)
            {
                result.Fold(x => valueList.Add(x),
                    error => errorList.Add(error));
            }
            return errorList.IsEmpty()
                ? Result.Ok((IEnumerable<T>)valueList)
                : Result<IEnumerable<T>>.Error(errorList[0]);
        }

        /// <summary>
        /// Not-found errors map to 404 and the other listed errors to 400, each with the Error as
        /// the response body. Any Error without a case falls out of the switch and throws, so
        /// ToStatusAsync throws for it.
        /// </summary>
        private static IActionResult TranslateError(Error error)
        {
            switch (error)
            {
                 case Error.TunnelNotFound:
                case Error.SiteNotFound:
                case Error.ProfileScanNotFound:
                case Error.NoMatchingTunnelFound:
                    return new NotFoundObjectResult(error);

                case Error.NoSuchMwdParameterIndex:
                case Error.SectionOutOfTunnelBounds:
                case Error.InvalidLineEnding:
                case Error.InvalidCsvRowDefinition:
                case Error.MissingEndQuote:
                case Error.InvalidCharacter:
                case Error.ProfileScanAlreadyExists:
                case Error.NoPointsFound:
                case Error.InvalidFile:
                case Error.FileTypeNotSupported:
                case Error.RoundAlreadyExists:
                    return new BadRequestObjectResult(error);
           }
            throw new ArgumentOutOfRangeException(nameof(error), error, "Error has no corresponding status code");
        }
    }
}

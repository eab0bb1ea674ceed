/*
 * A two-case result type: a value is either Ok, holding a T, or Error, holding an Error. Callers
 * never inspect the case directly. They pass one function per case to Fold or FoldAsync, and the
 * hidden subclass runs the matching one. The extensions chain async steps that stop at the first
 * error. They also turn the final result into an MVC action result: 200 with the value, or 400 or
 * 404 with the error.
 */
using System;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Planning;

public abstract class Result<T>
{
    public abstract TResult Fold<TResult>(Func<T, TResult> onOk, Func<Error, TResult> onError);
    /// <summary>
    /// The error handler is synchronous; only the Ok branch may await.
    /// </summary>
    public abstract Task<U> FoldAsync<U>(Func<T, Task<U>> onOk, Func<Error, U> onError);
    public static Result<T> Error(Error error) => new ErrorResult(error);
    public static Result<T> Ok(T result) => new OkResult(result);

    private class ErrorResult : Result<T>
    {
        private readonly Error _error;

        public ErrorResult(Error error)
        {
            _error = error;
        }

        public override TResult Fold<TResult>(Func<T, TResult> onOk, Func<Error, TResult> onError)
        {
            return onError(_error);
        }

        public override Task<U> FoldAsync<U>(Func<T, Task<U>> onOk, Func<Error, U> onError)
        {
            // Nothing needs awaiting here, so the handler's value is wrapped in a completed task.
            return Task.FromResult(onError(_error));
        }
    }

    private class OkResult : Result<T>
    {
        private readonly T _result;

        public OkResult(T result)
        {
            _result = result;
        }

        public override TResult Fold<TResult>(Func<T, TResult> onOk, Func<Error, TResult> onError)
        {
            return onOk(_result);
        }

        public override async Task<U> FoldAsync<U>(Func<T, Task<U>> onOk, Func<Error, U> onError)
        {
            return await onOk(_result);
        }
    }
}

public static class ResultExtensions
{
    public static Result<T> ToOk<T>(this T t) => Result<T>.Ok(t);

    public static async Task<Result<U>> OnOkAsync<T, U>(this Result<T> result, Func<T, Task<Result<U>>> onOk)
    {
        // Result<U>.Error serves as the error handler, so an error passes through unchanged under
        // the new type and onOk never runs.
        return await result.FoldAsync(onOk, Result<U>.Error);
    }

    public static async Task<Microsoft.AspNetCore.Mvc.IActionResult> ToStatusAsync<T>(this Task<Result<T>> result)
    {
        var actionResult = await result;

        // Ok maps to a 200 response whose body is the value.
        return actionResult.Fold<Microsoft.AspNetCore.Mvc.IActionResult>(r => new Microsoft.AspNetCore.Mvc.OkObjectResult(r), TranslateError);
    }

    /// <summary>
    /// Errors not listed here throw an exception rather than map to a status code.
    /// </summary>
    private static Microsoft.AspNetCore.Mvc.IActionResult TranslateError(Error error)
    {
        // For example, SiteNotFound becomes a 404 with the error as its body.
        return error switch {
            Error.TunnelLineMustHaveTwoCoordinates => new Microsoft.AspNetCore.Mvc.BadRequestObjectResult(error),
            Error.SiteNotFound or Error.TunnelNotFound or Error.NoTunnelsFound or Error.FixPointNotFound => new Microsoft.AspNetCore.Mvc.NotFoundObjectResult(error),
            _ => throw new System.ArgumentOutOfRangeException(nameof(error), error, "Error has no corresponding status code")
        };
    }
}

/*
 * Helpers that wrap handler results in an Either, where Left carries a successful result and Right
 * an error message, with a ready-made message for an unknown tunnel id.
 */
using ValleVex.Utils;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public static class HandlerResults
    {
        public static Either<TResult, string> Success<TResult>(TResult result) => Either<TResult, string>.Left(result);
        public static Either<TResult, string> TunnelNotFound<TResult>() =>
            Error<TResult>("Could not find a tunnel with the specified id");

        public static Either<TResult, string> Error<TResult>(string message) =>
            Either<TResult, string>.Right(message);
    }
}

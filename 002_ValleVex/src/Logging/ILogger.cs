/*
 * Declares leveled logging. Fatal and Error always take an exception, Warning and Debug optionally
 * take one, and Information and Trace never do.
 */
using System;

namespace ValleVex.Logging
{

    public interface ILogger
    {
        void Fatal(string message, Exception exception);
        void Error(string message, Exception exception);
        void Warning(string message, Exception exception);
        void Warning(string message);
        void Information(string message);
        void Trace(string message);
        void Debug(string message, Exception exception);
        void Debug(string message);

    }
}

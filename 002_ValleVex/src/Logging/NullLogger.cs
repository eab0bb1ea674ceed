/*
 * Implements ILogger with empty methods, so code that needs a logger can run while every message
 * and exception, Fatal included, is discarded.
 */
using System;

namespace ValleVex.Logging
{
    public class NullLogger : ILogger
    {
        public void Fatal(string message, Exception exception)
        {
        }

        public void Error(string message, Exception exception)
        {
        }

        public void Warning(string message, Exception exception)
        {
        }

        public void Warning(string message)
        {
        }

        public void Information(string message)
        {
        }

        public void Trace(string message)
        {
        }

        public void Debug(string message, Exception exception)
        {
        }

        public void Debug(string message)
        {
        }
    }
}

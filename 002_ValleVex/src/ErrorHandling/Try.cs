using System;
using ValleVex.Logging;

namespace ValleVex.ErrorHandling
{
    /// <summary>
    /// Runs an action or function and reports an exception through the result instead of
    /// throwing it; with a logger the exception is logged as an error.
    /// </summary>
    public static class Try
    {
        public static bool Run(Action action)
        {
            return Run(action, new NullLogger(), null);
        }

        public static bool Run(Action action, ILogger logger, string errorMessage)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                logger.Error(errorMessage ?? e.Message, e);
                return false;
            }
        }

        public static Maybe<T> Run<T>(Func<T> func)
        {
            return Run(func, new NullLogger());
        }

        public static Maybe<T> Run<T>(Func<T> func, ILogger logger)
        {
            try
            {
                return func().ToMaybe();
            }
            catch (Exception e)
            {
                logger.Error(e.Message, e);
                return Maybe<T>.Nothing;
            }
        }
    }
}

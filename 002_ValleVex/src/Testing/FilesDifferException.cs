/*
 * A plain exception type whose three constructors pass any message and inner exception straight to
 * the base Exception.
 */
using System;

namespace ValleVex.Testing
{
    public class FilesDifferException : Exception
    {
        public FilesDifferException()
        {
        }

        public FilesDifferException(string message) : base(message)
        {
        }

        /// <summary>
        /// The wrapped exception is kept as InnerException, so the original cause and its stack
        /// trace stay available to callers.
        /// </summary>
        public FilesDifferException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}

using System;

namespace ValleVex.Database.Upgrading
{
    /// <summary>
    /// Raised when an upgrade fails; the cause is kept as the inner exception.
    /// </summary>
    public class DatabaseUpdateException : Exception
    {
        public DatabaseUpdateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

/*
 * Exception for licensing failures that can carry a numeric error code; the message-only
 * constructor leaves `ErrorCode` at 0, and the code stays settable afterward.
 */
using System;

namespace ValleVex.Licensing
{
    public class LicenseException : Exception
    {
        public LicenseException(string message, uint errorCode, Exception innerException) : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public LicenseException(string message) : base(message)
        {
        }

        public LicenseException(string message, uint errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        public uint ErrorCode { get; set; }
    }
}

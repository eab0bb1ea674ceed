/*
 * Exception with a fixed "Invalid mac address" message and no constructor arguments.
 */
using System;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class InvalidMacAddressException : Exception
    {
        public InvalidMacAddressException()
            : base("Invalid mac address") {}
    }
}

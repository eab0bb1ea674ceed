/*
 * Raised when a sample line doesn't split into exactly ten fields.
 */
using System;

namespace Garvobex.Um.Core.Parsers.Mwd.Boomer
{
    public class InvalidMwdSampleException : Exception
    {
        public override string Message => "Unable to match datasample.";
    }
}

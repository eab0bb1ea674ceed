/*
 * Raised when sample depths fail the increasing, positive depth check.
 */
using System;

namespace Garvobex.Um.Core.Parsers.Mwd.Boomer
{
    public class InvalidHoleDepthException : Exception
    {
        public override string Message => "The file has an invalid hole depth supplied.";
    }
}

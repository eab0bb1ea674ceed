/*
 * Signals that an XML type check was run without a root node name.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    using System;

    public class InvalidXmlRootNodeNameException : Exception
    {
    }
}

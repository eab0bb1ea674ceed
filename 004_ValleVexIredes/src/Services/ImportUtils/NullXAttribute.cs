/*
 * An XAttribute subclass marked obsolete; Instance is one shared attribute named null with an
 * empty value, created once when the type loads.
 */
using System;
using System.Xml.Linq;

namespace ValleVex.Iredes.Services.ImportUtils
{
    [Obsolete("Use the one in ValleVex instead.")]
    public class NullXAttribute : XAttribute
    {
        public NullXAttribute(XName name, object value) : base(name, value)
        { }

        public NullXAttribute(XAttribute other) : base(other)
        { }

        public static readonly NullXAttribute Instance = new NullXAttribute("null", "");
    }
}

/*
 * Holds the two XML namespaces used for IREDES documents as shared static XNamespace values for
 * LINQ to XML.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    using System.Runtime.CompilerServices;
    using System.Xml.Linq;

    public static class IredesNamespaces
    {
        public static readonly XNamespace Iredes = (XNamespace)"http://www.iredes.org/xml";
        public static readonly XNamespace DrillRig = (XNamespace)"http://www.iredes.org/xml/DrillRig";
    }
}

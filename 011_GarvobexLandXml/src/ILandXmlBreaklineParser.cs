/*
 * Contract for reading the breaklines of one Surface element, in the given namespace.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Garvobex.LandXml
{
    public interface ILandXmlBreaklineParser
    {
        IEnumerable<BreaklineAlignment> Parse(string namespaceName, XElement surfaceElement);
    }
}

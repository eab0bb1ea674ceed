/*
 * Reads one Surface element, in the given namespace, into a Surface.
 */
using System.Xml.Linq;

namespace Garvobex.LandXml
{
    public interface ILandXmlSurfaceParser
    {
        Surface Parse(string namespaceName, XElement surfaceElement);
    }
}

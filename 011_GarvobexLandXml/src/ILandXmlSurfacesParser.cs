/*
 * Reads every Surface element of a document into surface models.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Garvobex.LandXml
{
    public interface ILandXmlSurfacesParser
    {
        IEnumerable<LandXmlSurfaceModel> Parse(XDocument doc, string namespaceName);
    }
}

/*
 * Turns each Surface element into a model that pairs its name, its triangulated surface and its
 * breaklines. The geometry comes from the surface parser and the breaklines from the breakline
 * parser. Both parsers get the same namespace and element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValleVex;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Reads every Surfaces/Surface under the root into its surface and its breaklines.
    /// </summary>
    public class LandXmlSurfacesParser : ILandXmlSurfacesParser
    {
        private readonly ILandXmlSurfaceParser _landXmlSurfaceParser;
        private readonly ILandXmlBreaklineParser _landXmlBreaklineParser;

        public LandXmlSurfacesParser(ILandXmlSurfaceParser landXmlSurfaceParser, ILandXmlBreaklineParser landXmlBreaklineParser)
        {
            _landXmlSurfaceParser = landXmlSurfaceParser;
            _landXmlBreaklineParser = landXmlBreaklineParser;
        }

        public IEnumerable<LandXmlSurfaceModel> Parse(XDocument doc, string namespaceName)
        {
            // A document with no root, or with no Surfaces element, gives an empty sequence.
            var surfaceElements = doc.Root?.Elements(XName.Get("Surfaces", namespaceName)).Elements(XName.Get("Surface", namespaceName)) ?? Enumerable.Empty<XElement>();

            // The sequence is lazy, so both parsers run only when it is enumerated, and they run
            // again on each enumeration.
            return surfaceElements.Select(surface => new LandXmlSurfaceModel(
                (surface.Attribute("name")?.Value).ToMaybe(),
                _landXmlSurfaceParser.Parse(namespaceName, surface),
                _landXmlBreaklineParser.Parse(namespaceName, surface).ToList()));
        }
    }
}

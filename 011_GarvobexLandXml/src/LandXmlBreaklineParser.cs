/*
 * Reads the breaklines of a LandXML surface and groups them into named alignments. Breakline
 * elements are found under SourceData and Breaklines in the given namespace and grouped by their
 * name attribute. Each PntList3D inside a group becomes one Breakline of that group's alignment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValleVex.AcMath;
using ValleVex.Extensions;

namespace Garvobex.LandXml
{
    public class LandXmlBreaklineParser : ILandXmlBreaklineParser
    {
        public IEnumerable<BreaklineAlignment> Parse(string namespaceName, XElement surfaceElement)
        {
            var elements = GetBreaklineElementsFromSurfaceElement(namespaceName, surfaceElement);

            // Breakline elements with the same name merge into one alignment, in order of first
            // appearance.
            var breaklines = elements.GroupBy(x => x.GetAttributeValue("name"))
                .Select(xElements => ConvertToBreaklineAlignment(namespaceName, xElements));

            // The result is a deferred LINQ query, so the XML is read again each time it is
            // enumerated.
            return breaklines;
        }

        private static IEnumerable<XElement> GetBreaklineElementsFromSurfaceElement(string namespaceName, XElement surfaceElement)
        {
            // A missing SourceData gives null, turned into an empty sequence below; a missing
            // Breaklines element yields no elements.
            var breaklinesElements = surfaceElement.Element(XName.Get("SourceData", namespaceName))?.Elements(XName.Get("Breaklines", namespaceName)).Elements(XName.Get("Breakline", namespaceName));

            return breaklinesElements ?? Enumerable.Empty<XElement>();
        }

        private BreaklineAlignment ConvertToBreaklineAlignment(string namespaceName, IGrouping<string, XElement> xElements)
        {
            var name = xElements.Key;
            var breaklines = xElements.Elements(XName.Get("PntList3D", namespaceName)).Select(CreateBreakline);

            return new BreaklineAlignment(name, breaklines.ToList());
        }

        private static Breakline CreateBreakline(XElement element)
        {
            return new Breakline(GetCoordinates(element).ToList());
        }

        private static IEnumerable<AcPoint> GetCoordinates(XElement breaklineElement)
        {
            // Splits the text on any whitespace (a null separator array) and drops empty entries.
            // The numbers are then taken three at a time as one coordinate for
            // ParseLandXmlCoordinate.
            return breaklineElement.Value.Trim().Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries).Partition(3).Select(x => LandXmlParserHelper.ParseLandXmlCoordinate(x.ToArray()));
        }
    }
}

/*
 * Reads alignments and plan features from a LandXML document into named groups of breakline
 * alignments. Both entry points share one Parse routine and differ only in the container and child
 * element names. For each child it walks the CoordGeom segments in order, hands each one to the
 * first segment parser that accepts its element name, and carries the running station from one
 * segment to the next. When a vertical profile is present, its heights are passed to every segment
 * parser of that line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValleVex;
using ValleVex.ErrorHandling;

namespace Garvobex.LandXml
{
    public class LandXmlLinesParser : ILandXmlLinesParser
    {
        private readonly ILandXmlGeometryParser _landXmlGeometryParser;
        private readonly ILandXmlElementParsersFactory _landXmlElementParsersFactory;
        private readonly ILandXmlVerticalProfileParser _landXmlVerticalProfileParser;

        public LandXmlLinesParser(ILandXmlGeometryParser landXmlGeometryParser, ILandXmlElementParsersFactory landXmlElementParsersFactory, ILandXmlVerticalProfileParser landXmlVerticalProfileParser)
        {
            _landXmlGeometryParser = landXmlGeometryParser;
            _landXmlElementParsersFactory = landXmlElementParsersFactory;
            _landXmlVerticalProfileParser = landXmlVerticalProfileParser;
        }

        public IEnumerable<LandXmlLinesModel> ParsePlanFeatures(XDocument doc, string namespaceName, double unitTranslationFactor)
        {
            return Parse(doc, namespaceName, GetPlanFeaturesElementsTop, GetPlanFeatureElements, unitTranslationFactor);
        }

        public IEnumerable<LandXmlLinesModel> ParseAlignment(XDocument doc, string namespaceName, double unitTranslationFactor)
        {
            return Parse(doc, namespaceName, GetAlignmentElementsTop, GetAlignmentElements, unitTranslationFactor);
        }

        private IEnumerable<LandXmlLinesModel> Parse(XDocument doc, string namespaceName, Func<XDocument, string, IEnumerable<XElement>> getElementsTop, Func<XElement, string, IEnumerable<XElement>> getElements, double unitTranslationFactor)
        {
            // Step length is the reciprocal of the unit factor: a factor of 1000 gives 0.001, a
            // factor of 1 gives 1, and a factor of zero gives positive infinity.
            var stepLength = 1 / unitTranslationFactor;
            // One parser list is built per call and shared by every line of every group.
            var parsers = _landXmlElementParsersFactory.Create(namespaceName, stepLength);

            // Select is lazy, so groups are only produced when the caller enumerates them.
            return getElementsTop
                .Invoke(doc, namespaceName)
                .Select(featureType => new LandXmlLinesModel(GetName(featureType), GetLines(featureType)));

            IEnumerable<BreaklineAlignment> GetLines(XElement featureType)
            {
                // TryParseLine turns each line into a Maybe, and Choose gathers these results into
                // the group's lines.
                return getElements(featureType, namespaceName)
                    .Choose(element => TryParseLine(element, namespaceName, parsers));
            }
        }

        private string GetName(XElement featureType)
        {
            return featureType.Attribute("name")?.Value;
        }

        private Maybe<BreaklineAlignment> TryParseLine(XElement lineElement, string namespaceName, List<ILandXmlAlignmentElementParser> parsers)
        {
            return Try.Run(() => ParseLine(lineElement, namespaceName, parsers));
        }

        private BreaklineAlignment ParseLine(XElement lineElement, string namespaceName, List<ILandXmlAlignmentElementParser> parsers)
        {
            string name = GetName(lineElement);

            return CreateBreaklineAlignment(GetLineSegmentElements(lineElement, namespaceName).ToList());

            BreaklineAlignment CreateBreaklineAlignment(IEnumerable<XElement> lineSegmentElements)
            {
                var builder = new BreaklinesBuilder();
                // Stations start at the line's staStart, or at 0 when that attribute is missing or
                // unparseable.
                var accumulatedLength = GetStartLength(lineElement);
                // When there is no vertical profile, the segment parsers receive an empty height
                // list rather than Nothing.
                var heights = _landXmlVerticalProfileParser.Parse(lineElement, namespaceName).ValueOrDefault(() => new List<ValleVex.AcMath.AcLine>());

                foreach (var lineSegmentElement in lineSegmentElements)
                {
                    // Segments are parsed in document order, and the station each parser returns
                    // becomes the starting station of the next segment, so the order of these two
                    // steps matters.
                    var (breakline, lengthAfter) = ParseLineSegment(lineSegmentElement, heights, accumulatedLength, parsers);
                    accumulatedLength = lengthAfter;

                    builder.Add(breakline);
                }

                return new BreaklineAlignment(name, builder.Build());
            }
        }

        private double GetStartLength(XElement xElement)
        {
            return _landXmlGeometryParser.ParseAccumulatedLengthAtStart(xElement).ValueOrDefault(0);
        }

        private (Breakline breakline, double lengthAfter) ParseLineSegment(XElement lineSegmentElement, List<ValleVex.AcMath.AcLine> heights ,double accumulatedLength, List<ILandXmlAlignmentElementParser> parsers)
        {
            // Only the local name is matched, so the element's namespace plays no part in choosing
            // a parser.
            var lineSegmentType = lineSegmentElement.Name.LocalName;

            foreach (var parser in parsers)
            {
                if (parser.CanParse(lineSegmentType))
                {
                    return parser.Parse(accumulatedLength, heights, lineSegmentElement);
                }
            }

            // No parser accepted the element, and the exception carries the element's local name.
            throw new LandXmlParseUnsupportedLineTypeException(lineSegmentType);
        }

        private IEnumerable<XElement> GetAlignmentElements(XElement xElement, string namespaceName)
        {
            return xElement.Elements(XName.Get("Alignment", namespaceName));
        }

        private IEnumerable<XElement> GetAlignmentElementsTop(XDocument doc, string namespaceName)
        {
            var alignmentsElement = doc.Root?.Elements(XName.Get("Alignments", namespaceName));
            // A null root makes the ?. chain yield null, which becomes an empty sequence; if the
            // root has several Alignments containers, all of them are read.
            return alignmentsElement ?? Enumerable.Empty<XElement>();
        }

        private IEnumerable<XElement> GetPlanFeatureElements(XElement xElement, string namespaceName)
        {
            return xElement.Elements(XName.Get("PlanFeature", namespaceName));
        }

        private static IEnumerable<XElement> GetPlanFeaturesElementsTop(XDocument doc, string namespaceName)
        {
            var planFeaturesElement = doc.Root?.Elements(XName.Get("PlanFeatures", namespaceName));
            return planFeaturesElement ?? Enumerable.Empty<XElement>();
        }

        private static IEnumerable<XElement> GetLineSegmentElements(XElement alignment, string namespaceName)
        {
            // Every child of CoordGeom is treated as a segment whatever its name, and a line
            // without CoordGeom yields an alignment with no breaklines.
            var lineSegmentsElement = alignment.Element(XName.Get("CoordGeom", namespaceName))?.Elements();
            return lineSegmentsElement ?? Enumerable.Empty<XElement>();
        }
    }
}

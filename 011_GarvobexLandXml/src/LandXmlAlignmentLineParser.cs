/*
 * Parses a Line element into a breakline and the station after it. With a profile the line is
 * sampled at the fixed step like other elements. Without a profile, its own 3D end points are used
 * as they are.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public class LandXmlAlignmentLineParser : ILandXmlAlignmentLineParser
    {
        private readonly ILandXml2DGeometriesToBreaklineConverter _landXml2DGeometriesToBreaklineConverter;
        private readonly ILandXmlGeometryParser _landXmlGeometryParser;
        private readonly string _namespaceName;
        private readonly double _stepLength;
        public LandXmlAlignmentLineParser(ILandXml2DGeometriesToBreaklineConverter landXml2DGeometriesToBreaklineConverter, ILandXmlGeometryParser landXmlGeometryParser, string namespaceName, double stepLength)
        {
            _landXml2DGeometriesToBreaklineConverter = landXml2DGeometriesToBreaklineConverter;
            _landXmlGeometryParser = landXmlGeometryParser;
            _namespaceName = namespaceName;
            _stepLength = stepLength;
        }

        public bool CanParse(string elementName)
        {
            return elementName == "Line";
        }

        public (Breakline breakline, double accumulatedLength) Parse(double accumulatedLength, List<AcLine> heights, XElement lineSegmentElement)
        {
            var lineGeometry = _landXmlGeometryParser.ParseLine(lineSegmentElement, _namespaceName);
            // A station on the element overrides the running one, and the returned total counts
            // from it.
            var startLength = lineGeometry.AccumulatedLengthAtStart.ValueOrDefault(accumulatedLength);
            var newTotalLength = startLength + lineGeometry.Length;

            if (!heights.Any())
            {
                // Without a profile the line's Z values are its only heights, so a line lacking Z
                // throws LandXmlParseMissingZCoordinateException.
                if (!lineGeometry.HasZComponent)
                {
                    throw new LandXmlParseMissingZCoordinateException();
                }

                // A straight 3D line needs only its two ends here; no points between them are
                // sampled.
                return (new Breakline(new List<AcPoint>{lineGeometry.Start, lineGeometry.End}), newTotalLength);
            }

            return (_landXml2DGeometriesToBreaklineConverter.Convert(lineGeometry, heights, startLength, _stepLength), newTotalLength);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Parses a Spiral element into a breakline sampled at the fixed step, plus the station after
    /// it, via the injected geometry parser and converter.
    /// </summary>
    public class LandXmlAlignmentSpiralParser : LandXmlAlignmentElementParserBase, ILandXmlAlignmentSpiralParser
    {
        private readonly ILandXml2DGeometriesToBreaklineConverter _landXml2DGeometriesToBreaklineConverter;
        private readonly ILandXmlGeometryParser _landXmlGeometryParser;
        private readonly string _namespaceName;
        private readonly double _stepLength;

        public LandXmlAlignmentSpiralParser(ILandXml2DGeometriesToBreaklineConverter landXml2DGeometriesToBreaklineConverter, ILandXmlGeometryParser landXmlGeometryParser, string namespaceName, double stepLength)
        {
            _landXml2DGeometriesToBreaklineConverter = landXml2DGeometriesToBreaklineConverter;
            _landXmlGeometryParser = landXmlGeometryParser;
            _namespaceName = namespaceName;
            _stepLength = stepLength;
        }

        public bool CanParse(string elementName)
        {
            return elementName == "Spiral";
        }

        public (Breakline breakline, double accumulatedLength) Parse(double accumulatedLength, List<AcLine> heights, XElement lineSegmentElement)
        {
            var spiralGeometry = _landXmlGeometryParser.ParseSpiral(lineSegmentElement, _namespaceName);
            // Uses the element's own start station when present, otherwise the running station
            // from earlier elements.
            var startLength = spiralGeometry.AccumulatedLengthAtStart.ValueOrDefault(accumulatedLength);
            // An empty profile is replaced by a straight one between the spiral's start and end Z,
            // or height 0 when it has no Z.
            var localHeights = heights.Any() ? heights : CreateLocalHeightCurve(startLength, spiralGeometry);
            var breakline = _landXml2DGeometriesToBreaklineConverter.Convert(spiralGeometry, localHeights, startLength, _stepLength);
            // The next element's running station; it restarts from the stored start station when
            // the element has one.
            var newTotalLength = startLength + spiralGeometry.Length;

            return (breakline, newTotalLength);
        }
    }
}

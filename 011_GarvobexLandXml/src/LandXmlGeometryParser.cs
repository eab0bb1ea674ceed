/*
 * Turns LandXML geometry elements into line, arc and spiral geometry objects. Coordinates come
 * from the space-separated text of child elements such as Start, End, Center and PI, and scalar
 * values come from attributes, all parsed with the invariant culture. A required value that is
 * missing or malformed throws, either one of the LandXmlParse exceptions or a framework exception
 * from parsing null or too-short text. The optional station value becomes Nothing instead.
 */
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public class LandXmlGeometryParser : ILandXmlGeometryParser
    {
        public LandXmlLineGeometry ParseLine(XElement xElement, string namespaceName)
        {
            // Only the Start point decides whether the line carries heights; a missing Start or
            // End element passes null into GetPoint.
            var startNode = GetPoint(xElement.Element(XName.Get("Start", namespaceName))?.Value);
            var endNode = GetPoint(xElement.Element(XName.Get("End", namespaceName))?.Value);
            var accumulatedLengthAtStart = ParseAccumulatedLengthAtStart(xElement);
            return new LandXmlLineGeometry(startNode.point, endNode.point, startNode.hasZComponent, accumulatedLengthAtStart);
        }

        public (AcPoint circularCenter, double radius, double length) ParseCircCurve(XElement element)
        {
            // Uses the element's full text content and keeps only its first two numbers, so any
            // third value is dropped; a missing radius or length attribute makes double.Parse
            // throw.
            var pvi = ParsePvi(element.Value);
            var radius = GetDouble(element.Attribute("radius")?.Value);
            var length = GetDouble(element.Attribute("length")?.Value);
            return (new AcPoint(pvi.X, pvi.Y), radius, length);
        }

        public LandXmlCurveGeometry ParseCurve(XElement xElement, string namespaceName)
        {
            var startNode = GetPoint(xElement.Element(XName.Get("Start", namespaceName))?.Value);
            var endNode = GetPoint(xElement.Element(XName.Get("End", namespaceName))?.Value);
            var centerNode = GetPoint(xElement.Element(XName.Get("Center", namespaceName))?.Value);
            var clockwise = GetClockwise(xElement.Attribute("rot")?.Value);
            var crvType = (xElement.Attribute("crvType")?.Value).ToMaybe();
            var accumulatedLengthAtStart = ParseAccumulatedLengthAtStart(xElement);
            // An absent crvType counts as arc and any other value throws, but only after the
            // points and rot have parsed, so a bad point or a bad rot reports its own exception
            // first.
            if (crvType.ValueOrDefault("arc") != "arc")
            {
                throw new LandXmlParseWrongCurveTypeException();
            }

            return new LandXmlCurveGeometry(startNode.point, endNode.point, centerNode.point, clockwise, startNode.hasZComponent, accumulatedLengthAtStart);
        }

        public LandXmlSpiralGeometry ParseSpiral(XElement xElement, string namespaceName)
        {
            var startNode = GetPoint(xElement.Element(XName.Get("Start", namespaceName))?.Value);
            var endNode = GetPoint(xElement.Element(XName.Get("End", namespaceName))?.Value);
            var pi = GetPoint(xElement.Element(XName.Get("PI", namespaceName))?.Value);
            var length = GetDouble(xElement.Attribute("length")?.Value);
            // INF and -INF map to the matching infinities and any other text is parsed as a
            // number, so a missing radius attribute throws.
            var radiusStart = GetRadius(xElement.Attribute("radiusStart")?.Value);
            var radiusEnd = GetRadius(xElement.Attribute("radiusEnd")?.Value);
            var clockwise = GetClockwise(xElement.Attribute("rot")?.Value);
            var spiralType = GetSpiralType(xElement.Attribute("spiType")?.Value);
            var accumulatedLengthAtStart = ParseAccumulatedLengthAtStart(xElement);

            return new LandXmlSpiralGeometry(startNode.point, endNode.point, pi.point, length, radiusStart, radiusEnd, clockwise, spiralType, startNode.hasZComponent, accumulatedLengthAtStart);
        }

        public Maybe<double> ParseAccumulatedLengthAtStart(XElement xElement)
        {
            // A missing or unparseable staStart gives Nothing instead of throwing;
            // NumberStyles.Any also accepts forms such as "1,000" and reads them as 1000.
            if (double.TryParse(xElement.Attribute("staStart")?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var accumulatedLengthAtStart))
            {
                return Maybe<double>.Just(accumulatedLengthAtStart);
            }

            return Maybe<double>.Nothing;
        }

        private double GetDouble(string value)
        {
            return double.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        public (double X, double Y) ParsePvi(string value)
        {
            // Empty pieces from repeated spaces are dropped; fewer than two numbers makes the
            // index throw, and a null value throws at Split.
            var values = value.Split(' ').Where(x => x.Any()).Select(GetDouble).ToList();

            var x = values[0];
            var y = values[1];
            return (x, y);
        }

        private bool GetClockwise(string value)
        {
            // Matching is exact and case-sensitive, so a missing rot attribute arrives as null and
            // throws like any other unknown value.
            if (value == "cw")
            {
                return true;
            }

            if (value == "ccw")
            {
                return false;
            }

            throw new LandXmlParseWrongClockwiseTypeException();
        }

        private (AcPoint point, bool hasZComponent) GetPoint(string value)
        {
            // "10 20" gives a 2D point with no Z and "10 20 5" gives a 3D one; a count of one or
            // four numbers throws LandXmlParseInvalidPointException.
            var values = value.Split(' ').Where(x => x.Any()).Select(GetDouble).ToList();

            if (values.Count == 2)
            {
                var x = values[0];
                var y = values[1];
                return (new AcPoint(x, y), false);
            }

            if (values.Count == 3)
            {
                var x = values[0];
                var y = values[1];
                var z = values[2];
                return (new AcPoint(x, y, z), true);
            }

            throw new LandXmlParseInvalidPointException();
        }

        private double GetRadius(string value)
        {
            if (value == "INF")
            {
                return double.PositiveInfinity;
            }

            if (value == "-INF")
            {
                return double.NegativeInfinity;
            }

            return GetDouble(value);
        }

        private LandXmlSpiralGeometry.SpiralType GetSpiralType(string value)
        {
            // clothoid is the only accepted spiral type; a missing spiType passes null into the
            // exception.
            if (value == "clothoid")
            {
                return LandXmlSpiralGeometry.SpiralType.Clothoid;
            }

            throw new LandXmlParseUnsupportedSpiralTypeException(value);
        }
    }
}
